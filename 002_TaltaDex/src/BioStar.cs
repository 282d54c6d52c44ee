namespace TaltaDex
{
    /// <summary>
    /// BioStar time clock, reached through the shared line protocol of DeviceConnection.
    /// </summary>
    internal class BioStar : DeviceConnection
    {
        public BioStar(string ip, int port, bool connect) : base(ip, port, connect)
        {
        }
    }
}

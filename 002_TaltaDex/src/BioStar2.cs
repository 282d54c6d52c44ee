namespace TaltaDex
{
    /// <summary>
    /// BioStar2 time clock, reached through the shared line protocol of DeviceConnection.
    /// </summary>
    internal class BioStar2 : DeviceConnection
    {
        public BioStar2(string ip, int port, bool connect) : base(ip, port, connect)
        {
        }
    }
}

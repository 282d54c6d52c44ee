namespace TaltaDex
{
    /// <summary>
    /// Madakto time clock, reached through the shared line protocol of DeviceConnection.
    /// </summary>
    internal class Madakto : DeviceConnection
    {
        public Madakto(string ip, int port, bool connect) : base(ip, port, connect)
        {
        }
    }
}

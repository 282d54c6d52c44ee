namespace TaltaDex
{
    /// <summary>
    /// Tiam time clock, reached through the shared line protocol of DeviceConnection.
    /// </summary>
    internal class Tiam : DeviceConnection
    {
        public Tiam(string ip, int port, int deviceNo, bool connect, bool addListeners, AttendanceDeviceListener listener) : base(ip, port, connect, addListeners, listener)
        {
        }
    }
}

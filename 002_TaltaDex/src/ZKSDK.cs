namespace TaltaDex
{
    /// <summary>
    /// ZKEM (ZK SDK) time clock, reached through the shared line protocol of DeviceConnection.
    /// </summary>
    internal class ZKSDK : DeviceConnection
    {
        public ZKSDK(string ip, int port, bool connect, bool addListeners, Newtonsoft.Json.Linq.JObject config, AttendanceDeviceListener listener) : base(ip, port, connect, addListeners, listener)
        {
        }
    }
}

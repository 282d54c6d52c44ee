namespace TaltaDex
{
    /// <summary>
    /// Elm-o-sanat time clock, reached through the shared line protocol of DeviceConnection.
    /// </summary>
    internal class EOS : DeviceConnection
    {
        public EOS(string ip, int port, bool connect) : base(ip, port, connect)
        {
        }
    }
}

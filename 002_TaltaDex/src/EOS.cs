using System;
using System.Collections.Generic;

namespace TaltaDex
{
    /// <summary>
    /// EOS time clock, reached through the shared line protocol of DeviceConnection; when it can't
    /// connect, readLog returns null.
    /// </summary>
    internal class EOS : AttendanceDeviceInterface
    {
        private readonly DeviceConnection dc;

        public EOS(string ip, int port, bool connect)
        {
            dc = new DeviceConnection(this);
            if (connect) this.connect(ip, port);
        }

        public override System.Collections.ArrayList readLog(int numLog, DateTime? from = null, DateTime? to = null)
        {
            return dc.readLog(from, to);
        }

        public override bool connect(string IP, int port, bool throwExceptionOnFailure = false, bool addListeners = false)
        {
            return dc.connect(IP, port, throwExceptionOnFailure, addListeners);
        }

        public override void disconnect()
        {
            dc.disconnect();
        }
    }
}

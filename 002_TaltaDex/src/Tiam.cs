using System;
using System.Collections.Generic;

namespace TaltaDex
{
    /// <summary>
    /// Tiam time clock, reached through the shared line protocol of DeviceConnection; when it can't
    /// connect, readLog returns null.
    /// </summary>
    internal class Tiam : AttendanceDeviceInterface
    {
        private readonly DeviceConnection dc;

        public Tiam(string ip, int port, int deviceNo, bool connect, bool addListeners, AttendanceDeviceListener listener)
        {
            dc = new DeviceConnection(this);
            setAttendanceDeviceListener(listener);
            // A listening driver that can't connect throws: AttendanceDeviceListener retries on that.
            if (connect) this.connect(ip, port, addListeners, addListeners);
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

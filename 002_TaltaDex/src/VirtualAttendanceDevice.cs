using System;
using System.Collections.Generic;

namespace TaltaDex
{
    internal class VirtualAttendanceDevice : AttendanceDeviceInterface
    {
        public VirtualAttendanceDevice(LauncherProfile lp, string ip, int port, bool connect)
        {
            throw new NotImplementedException("issue 4");
        }

        public override System.Collections.ArrayList readLog(int numLog, DateTime? from = null, DateTime? to = null)
        {
            throw new NotImplementedException("issue 4");
        }

        public override bool connect(string IP, int port, bool throwExceptionOnFailure = false, bool addListeners = false)
        {
            throw new NotImplementedException("issue 4");
        }

        public override void disconnect()
        {
            throw new NotImplementedException("issue 4");
        }
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;

namespace TaltaDex
{
    /// <summary>
    /// The attendance kiosk page of the local web apps: its punches are the rows of the profile's
    /// local table hsas_traffic (userId, datetime in local time, inOutType, verifyMethod).
    /// </summary>
    internal class VirtualAttendanceDevice : AttendanceDeviceInterface
    {
        private LauncherProfile lp;

        public VirtualAttendanceDevice(LauncherProfile lp, string ip, int port, bool connect)
        {
            this.lp = lp;
            if (connect)
                this.connect(ip, port, true);
        }

        /// <summary>
        /// The punches between from and to (numLog &gt; 0: the first numLog of them) as
        /// object[]{ epochSeconds, userId, inOutType, verifyMethod or null }; like the time clocks,
        /// the local time is counted as UTC.
        /// </summary>
        public override ArrayList readLog(int numLog, DateTime? from = null, DateTime? to = null)
        {
            ArrayList log = new ArrayList();
            using (DbConnection con = DBInterface.getDbConnection(lp))
            using (DbCommand cmd = DBInterface.getDbCommand("SELECT userId, datetime, inOutType, verifyMethod FROM `hsas_traffic` WHERE 1=1"
                + (from != null ? " AND datetime >= @from" : "") + (to != null ? " AND datetime <= @to" : "") + " ORDER BY datetime", con))
            {
                DBInterface.addParameter(cmd, "@from", from);
                DBInterface.addParameter(cmd, "@to", to);
                using (DbDataReader reader = cmd.ExecuteReader())
                    while (reader.Read() && (numLog <= 0 || log.Count < numLog))
                        log.Add(new object[] {
                            (long)(reader.GetDateTime(1) - new DateTime(1970, 1, 1)).TotalSeconds,
                            reader.GetValue(0).ToString(),
                            reader.GetValue(2).ToString(),
                            reader.IsDBNull(3) ? null : reader.GetValue(3).ToString()
                        });
            }
            return log;
        }

        /// <summary>
        /// The device is reachable when the local database is.
        /// </summary>
        public override bool connect(string IP, int port, bool throwExceptionOnFailure = false, bool addListeners = false)
        {
            try
            {
                DBInterface.getDbConnection(lp).Close();
                return true;
            }
            catch
            {
                if (throwExceptionOnFailure)
                    throw;
                return false;
            }
        }

        public override void disconnect()
        {
        }
    }
}

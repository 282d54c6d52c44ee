/*
 * Defines the common contract for attendance devices. Subclasses implement connecting,
 * disconnecting and reading logs. The base class keeps the device credentials and forwards
 * connection and record events to an optional AttendanceDeviceListener. testConnection fills the
 * credential fields before it calls the subclass's connect, so implementations can read them
 * there.
 */
using System;
using System.Collections;

namespace TaltaDex
{
    internal abstract class AttendanceDeviceInterface
    {
        /// <summary>
        /// Credentials read by subclass connect logic; testConnection overwrites all three, with
        /// null for any argument that is omitted.
        /// </summary>
        protected string deviceId;
        protected string deviceUsername;
        protected string devicePassword;

        /// <summary>
        /// When this is null, the three event forwarders below drop their events silently.
        /// </summary>
        protected AttendanceDeviceListener adl;

        protected AttendanceDeviceInterface()
        {
        }

        /// <summary>
        /// Used by BioStarDB, which finds its devices by name.
        /// </summary>
        protected AttendanceDeviceInterface(string name, bool forceSearch4Devices = false, bool disconnectDevice = false)
        {
        }

        public abstract ArrayList readLog(int numLog, DateTime? from = null, DateTime? to = null);
        public abstract bool connect(string IP, int port, bool throwExceptionOnFailure = false, bool addListeners = false);
        public abstract void disconnect();
        public bool testConnection(string IP, int port, string deviceId = null, string deviceUsername = null, string devicePassword = null, bool throwExceptionOnFailure = false)
        {
            this.deviceId = deviceId;
            this.deviceUsername = deviceUsername;
            this.devicePassword = devicePassword;
            // addListeners keeps its default of false here, and a successful connection is closed
            // at once, so the call only checks reachability.
            if (connect(IP, port, throwExceptionOnFailure))
            {
                disconnect();
                return true;
            }
            return false;
        }
        public void setAttendanceDeviceListener(AttendanceDeviceListener listener)
        {
            adl = listener;
        }
        public void onDeviceConnected()
        {
            if (adl != null) adl.onDeviceConnected();
        }
        public void onDeviceDisconnected()
        {
            if (adl != null) adl.onDeviceDisconnected();
        }
        public void onNewAttendanceRecord(string enrollNumber, long epochTime, string inoutType, string verifyMethod)
        {
            if (adl != null) adl.onNewAttendanceRecord(enrollNumber, epochTime, inoutType, verifyMethod);
        }
    }
}

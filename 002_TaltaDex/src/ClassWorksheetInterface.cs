using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace TaltaDex
{
    public class ClassWorksheetInterface : ServiceInterface
    {
        private static bool isInitialized = false;

        public static void initialize(LauncherProfile lp = null)
        {
            initializeProfiles("HSMS", lp, ref isInitialized, p => { });
        }

        public static void stopSendInfoTimeThread(LauncherProfile lp, int timeout)
        {
            throw new NotImplementedException("issue 6");
        }

        public static void stopSendFirstClassInfoTimeThread(LauncherProfile lp)
        {
            throw new NotImplementedException("issue 6");
        }

        public static void sendTodayInfoToServer(LauncherProfile lp, bool showUI)
        {
            throw new NotImplementedException("issue 6");
        }

        public static void sendInfoToServer(LauncherProfile lp, bool showUI)
        {
            throw new NotImplementedException("issue 6");
        }

        public static void sendCustomInfoToServer(LauncherProfile lp, bool showUI)
        {
            throw new NotImplementedException("issue 6");
        }

        public static void sendFirstClassInfoToServer(LauncherProfile lp, bool showUI)
        {
            throw new NotImplementedException("issue 6");
        }
    }
}

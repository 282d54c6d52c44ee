using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace TaltaDex
{
    public class FoodAutomationSystemInterface : ServiceInterface
    {
        private static bool isInitialized = false;

        public static void initialize(LauncherProfile lp = null)
        {
            initializeProfiles("HFPS", lp, ref isInitialized, p => { });
        }

        public static void stopSyncInfoTimeThread(LauncherProfile lp, int timeout)
        {
            throw new NotImplementedException("issue 7");
        }

        public static RegistryKey getRegistryKey(LauncherProfile lp, bool writable)
        {
            return openRegistryKey("HFPS", lp, writable);
        }
    }
}

using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace TaltaDex
{
    public class FoodAutomationSystemInterface : ServiceInterface
    {
        public static void initialize(LauncherProfile lp = null)
        {
            throw new NotImplementedException("issue 7");
        }

        public static void stopSyncInfoTimeThread(LauncherProfile lp, int timeout)
        {
            throw new NotImplementedException("issue 7");
        }

        public static RegistryKey getRegistryKey(LauncherProfile lp, bool writable)
        {
            throw new NotImplementedException("issue 7");
        }
    }
}

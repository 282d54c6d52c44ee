using System;
using System.Collections.Generic;

namespace TaltaDex
{
    public class POSInterface : ServiceInterface
    {
        public static void initialize(LauncherProfile lp = null)
        {
            Microsoft.Win32.Registry.CurrentUser.CreateSubKey(getRegistryKeyPath("POS", null)).Close();
        }
    }
}

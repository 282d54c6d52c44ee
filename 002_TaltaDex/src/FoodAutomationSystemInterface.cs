/*
 * Connects the food-automation service to the shared ServiceInterface code under the key "HFPS".
 * One static SyncedListService, built from fixed names, is shared by this class and by the food
 * settings and sync forms through the service field.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace TaltaDex
{
    public class FoodAutomationSystemInterface : ServiceInterface
    {
        /// <summary>
        /// Passed by ref to initializeProfiles, so that call can read and set this class's own
        /// flag.
        /// </summary>
        private static bool isInitialized = false;

        public static readonly SyncedListService service = new SyncedListService("HFPS", "اتوماسیون تغذیه", "سازمان", "food.fsi", "organizations", "hfps_organization", "selectedOrganizationId");

        public static void initialize(LauncherProfile lp = null)
        {
            initializeProfiles("HFPS", lp, ref isInitialized, service.startSyncInfoTimeThread);
        }

        public static void stopSyncInfoTimeThread(LauncherProfile lp, int index)
        {
            service.stopSyncInfoTimeThread(lp);
        }

        public static RegistryKey getRegistryKey(LauncherProfile lp, bool writable)
        {
            return openRegistryKey("HFPS", lp, writable);
        }
    }
}

/*
 * These are static wrappers around one SyncedListService set up for the HBFTS registry subkey. The
 * settings form, the sync form and other callers use them to start a profile's sync timer, stop
 * it, open the profile's registry key and read the selected kiosk id.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace TaltaDex
{
    public class BuffetSystemInterface : ServiceInterface
    {
        /// <summary>
        /// Passed by reference to initializeProfiles, so the flag stays across calls to initialize.
        /// </summary>
        private static bool isInitialized = false;

        /// <summary>
        /// This single instance is also the one that BuffetSystemSettingsForm and
        /// BuffetSystemSyncForm bind to.
        /// </summary>
        public static readonly SyncedListService service = new SyncedListService("HBFTS", "بوفه", "کیوسک", "buffet.bsi", "kiosks", "hbfts_kiosk", "selectedKioskId");

        public static void initialize(LauncherProfile lp = null)
        {
            // service.startSyncInfoTimeThread is handed over as the per-profile setup action.
            initializeProfiles("HBFTS", lp, ref isInitialized, service.startSyncInfoTimeThread);
        }

        /// <summary>
        /// A profile has one sync timer, so any timer index (callers pass -1: all) stops it.
        /// </summary>
        public static void stopSyncInfoTimeThread(LauncherProfile lp, int index)
        {
            service.stopSyncInfoTimeThread(lp);
        }

        public static RegistryKey getRegistryKey(LauncherProfile lp, bool writable)
        {
            // Uses the same subkey name that the service was built with.
            return openRegistryKey("HBFTS", lp, writable);
        }

        public static int getSelectedKioskId(LauncherProfile lp)
        {
            return service.getSelectedId(lp);
        }
    }
}

/*
 * Connects the library service to the shared ServiceInterface code under the key "HLIBS". One
 * static SyncedListService, built from fixed names, is shared by this class and by the library
 * settings and sync forms, and getSelectedPoolId reads through it.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace TaltaDex
{
    public class LibrarySystemInterface : ServiceInterface
    {
        /// <summary>
        /// Passed by ref to initializeProfiles, so that call can read and set this class's own
        /// flag.
        /// </summary>
        private static bool isInitialized = false;

        public static readonly SyncedListService service = new SyncedListService("HLIBS", "کتابخانه", "مخزن", "library.lsi", "pools", "hlibs_pool", "selectedPoolId");

        public static void initialize(LauncherProfile lp = null)
        {
            initializeProfiles("HLIBS", lp, ref isInitialized, service.startSyncInfoTimeThread);
        }

        public static void stopSyncInfoTimeThread(LauncherProfile lp, int index)
        {
            service.stopSyncInfoTimeThread(lp);
        }

        public static RegistryKey getRegistryKey(LauncherProfile lp, bool writable)
        {
            return openRegistryKey("HLIBS", lp, writable);
        }

        public static int getSelectedPoolId(LauncherProfile lp)
        {
            return service.getSelectedId(lp);
        }
    }
}

using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace TaltaDex
{
    public class OMRSystemInterface : ServiceInterface
    {
        private static bool isInitialized = false;

        public static void initialize(LauncherProfile lp = null)
        {
            initializeProfiles("HOMRS", lp, ref isInitialized, p => { });
        }

        public static void stopSendInfoTimeThread(LauncherProfile lp, int timeout)
        {
            throw new NotImplementedException("issue 8");
        }

        public static void sendInfoToServer(LauncherProfile lp)
        {
            throw new NotImplementedException("issue 8");
        }

        public static RegistryKey getRegistryKey(LauncherProfile lp, bool writable)
        {
            return openRegistryKey("HOMRS", lp, writable);
        }

        public static void testSettings(LauncherProfile lp, object settings)
        {
            throw new NotImplementedException("issue 8");
        }

        public static void deleteAllAnswerSheets(LauncherProfile lp)
        {
            throw new NotImplementedException("issue 8");
        }

        public static MelviviaAnswerSheet parseAnswerSheet(string image, string templateName, bool returnNullOnError)
        {
            throw new NotImplementedException("issue 8");
        }

        public static void storeAnswerSheet(LauncherProfile lp, MelviviaAnswerSheet answerSheet, out bool repetitive, string fileName)
        {
            throw new NotImplementedException("issue 8");
        }

        public static void beginSendInfoToServer(LauncherProfile lp)
        {
            throw new NotImplementedException("issue 8");
        }
    }
}

/*
 * Starts the app as a single instance. Main reads command-line flags and checks whether another
 * copy of this executable is running. If one is, it forwards start or sync requests to that copy
 * as small JSON commands and exits. Otherwise it runs a MainForm, which it stores so that
 * getInstance and showBalloonTip can reach it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace TaltaDex
{
    static class Program
    {
        /// <summary>
        /// Stays null until Main creates the form, and always in a second instance that exits
        /// early.
        /// </summary>
        private static MainForm mainForm = null;

        public static MainForm getInstance()
        {
            return mainForm;
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Sets the UI culture to Persian (Iran) for the whole UI thread before any form is
            // built.
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("fa-IR");

            bool showSplash = true;
            bool startAsService = false;
            bool autoStartBuffet = false;
            bool autoSyncBuffet = false;
            bool autoStartLibrary = false;
            bool autoSyncLibrary = false;

            // Flags are matched case-insensitively, so "-HideSplash" works too. Unknown arguments
            // are ignored, and a repeated flag has no further effect.
            foreach (string str in args)
            {
                if (str.ToLower() == "-hidesplash")
                {
                    showSplash = false;
                }
                else if (str.ToLower() == "-autostart")
                {
                    startAsService = true;
                }
                else if (str.ToLower() == "-startbuffet")
                {
                    autoStartBuffet = true;
                }
                else if (str.ToLower() == "-syncbuffet")
                {
                    autoSyncBuffet = true;
                }
                else if (str.ToLower() == "-startlibrary")
                {
                    autoStartLibrary = true;
                }
                else if (str.ToLower() == "-synclibrary")
                {
                    autoSyncLibrary = true;
                }
            }

            // Sync runs suppress the splash even when "-hidesplash" was not given.
            if (autoSyncBuffet || autoSyncLibrary)
            {
                showSplash = false;
            }

            string[] splitted = Process.GetCurrentProcess().MainModule.FileName.Split(Path.DirectorySeparatorChar);

            // Strips the last four characters of the executable's file name, e.g. "TaltaDex.exe"
            // becomes "TaltaDex", and counts processes with that name. A count above one means
            // another instance is running.
            if (Launcher.GetProcessCount(splitted[splitted.Length - 1].Substring(0, splitted[splitted.Length - 1].Length - 4)) > 1)
            {
                if (autoStartBuffet || autoStartLibrary)
                {

                    // The sync flag rides inside the start command. Standalone sync commands are
                    // sent only when neither start flag is set.
                    if (autoStartBuffet)
                        MelviviaServer.passCommandToAnotherRunningApp("{\"action\": \"startBuffet\", \"syncBuffet\": " + (autoSyncBuffet ? "true" : "false") + "}");

                    if (autoStartLibrary)
                        MelviviaServer.passCommandToAnotherRunningApp("{\"action\": \"startLibrary\", \"syncLibrary\": " + (autoSyncLibrary ? "true" : "false") + "}");
                }
                else if (autoSyncBuffet || autoSyncLibrary)
                {
                    if (autoSyncBuffet)
                        MelviviaServer.passCommandToAnotherRunningApp("{\"action\": \"syncBuffet\", \"showUI\": true}");

                    if (autoSyncLibrary)
                        MelviviaServer.passCommandToAnotherRunningApp("{\"action\": \"syncLibrary\", \"showUI\": true}");
                }
                else if (!startAsService)
                    MessageBox.Show("برنامه قبلا در حال اجراست", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);

                // The early return keeps this instance from ever creating or running MainForm.
                Application.Exit();
                return;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The form is assigned before Run blocks, so getInstance and showBalloonTip work while
            // the message loop runs.
            Application.Run(mainForm = new MainForm(
                showSplash,
                false,
                autoStartBuffet,
                autoSyncBuffet,
                autoStartLibrary,
                autoSyncLibrary
            ));

            Application.Exit();
        }

        public static void showBalloonTip(int timeoutSecs, String tipTitle, String tipText, ToolTipIcon tipIcon)
        {
            // Calls made before the form exists are silently dropped.
            if (mainForm != null) mainForm.showBalloonTip(timeoutSecs, tipTitle, tipText, tipIcon);
        }
    }
}

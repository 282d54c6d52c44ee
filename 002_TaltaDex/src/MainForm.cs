/*
 * Runs the tray launcher. The constructor checks for an upgrade, loads settings and builds the
 * tray menu. A background task then restarts the local web server and initializes each subsystem
 * interface in a fixed order, reporting progress to an optional splash form through a shared
 * SplashController. The menu is rebuilt per school profile by cloning the designer's items and
 * suffixing each item name with _<profileId>; click handlers recover the profile from that suffix.
 * Handlers call a subsystem interface, open one settings or sync form per profile, or build a
 * local URL from app.ini and open it in the browser. Closing the form stops the web server and
 * each profile's background threads.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;

using Microsoft.Win32;

using System.Data.SQLite;

using System.Threading.Tasks;

using Newtonsoft.Json;

namespace TaltaDex
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Set from the constructor argument before anything else, so the default of true is
        /// replaced on every construction.
        /// </summary>
        private bool autoLaunchWebBrowser = true;
        /// <summary>
        /// Created only after Launcher.loadSettings succeeds; every web server and browser call in
        /// this form goes through this instance.
        /// </summary>
        private Launcher launcher;
        /// <summary>
        /// Shared between the startup task that writes progress and the splash form that reads it;
        /// it stays null when no splash is requested, which turns updateSPC into a no-op.
        /// </summary>
        private SplashController spc;

        #region SplashForm
        /// <summary>
        /// Must run before showSplashForm starts, because the splash form is constructed around
        /// this controller.
        /// </summary>
        private void initSPC()
        {
            spc = new SplashController();
        }

        /// <summary>
        /// Writes progress only when the message text changes, so the percentage is never updated
        /// on its own. For example, calling it twice with "DBInterface initialized" keeps the first
        /// percentage.
        /// </summary>
        private void updateSPC(String message, int donePercent)
        {
            if (spc != null && spc.message != message)
            {
                spc.message = message;
                spc.donePercent = donePercent;
            }
        }
        #endregion
        
        /// <summary>
        /// The flags come from the caller: showSplash opens the progress window,
        /// autoLaunchWebBrowser opens the first profile's page, and the buffet and library pairs
        /// sync and/or open those pages once initialization finishes.
        /// </summary>
        public MainForm(bool showSplash, bool autoLaunchWebBrowser,
            bool startBuffet, bool syncBuffet,
            bool startLibrary, bool syncLibrary)
        {
            this.autoLaunchWebBrowser = autoLaunchWebBrowser;

            // A true result from check4NewVersion ends construction here, before settings are
            // loaded or the menu is built.
            if (check4NewVersion(false))
                return;

            // Without loaded settings there are no profiles to build the menu from, so the
            // application exits instead of continuing.
            if (!Launcher.loadSettings())
            {
                Exit();
                return;
            }

            launcher = new Launcher();
            // InitializeComponent must precede the rebuild, which reads and rearranges the
            // designer's contextMenuStrip items.
            this.InitializeComponent();
            dynamicallyRebuildContextMenu();

            // Startup work runs on a background task so the constructor returns and the form's
            // message loop can start; errors and message boxes from here are raised on that task's
            // thread.
            Task.Run(() =>
            {
                try
                {
                    if (showSplash)
                    {
                        // The controller is created before the splash task starts, so the splash
                        // form always receives a non-null controller.
                        initSPC();
                        Task.Run(new Action(this.showSplashForm));   
                    }
                    try
                    {
                        // Any running instances of the three named servers are stopped before a
                        // new launch; a failure to stop is ignored so the launch is still
                        // attempted.
                        launcher.TerminateWebServer("apache24", "php-cgi", "mysqlde");
                    }
                    catch { }
                    try
                    {
                        launcher.LaunchWebServer(true, true);
                    }
                    catch { }
                    if (autoLaunchWebBrowser)
                    {
                        try
                        {
                            // Opens the page for the first profile in the list; an empty list or a
                            // browser failure throws and is ignored.
                            launcher.LaunchWebBrowser(Launcher.getProfiles()[0].id, null);
                        }
                        catch { }
                    }
                    // j selects the next initialization step (0 to 10) and i counts failed
                    // attempts of the current step. A successful step increments j and resets i,
                    // so each step gets its own retry budget. A throwing step leaves j unchanged
                    // and is tried again on the next iteration.
                    for (int i = 0, j = 0; i < 10; i++)
                    {
                        try
                        {
                            if (j == 0)
                            {
                                // Each step reports a random percentage from a fixed band;
                                // Random.Next has an exclusive upper bound, so Next(0, 5) gives 0
                                // to 4 and Next(30, 31) always gives 30.
                                updateSPC("Initializing HTTPHandler...", new Random().Next(0, 5));
                                HTTPHandler.initialize();
                                updateSPC("HTTPHandler initialized", new Random().Next(5, 7));
                            }
                            else if (j == 1)
                            {
                                updateSPC("Initializing DBInterface...", new Random().Next(7, 30));
                                DBInterface.initialize(null);
                                updateSPC("DBInterface initialized", new Random().Next(30, 31));
                            }
                            else if (j == 2)
                            {
                                updateSPC("Initializing MelviviaServer...", new Random().Next(31, 33));
                                // The MelviviaServer port is one above the launcher's web port in
                                // app.ini. For example, port 8080 gives 8081. A missing or
                                // non-numeric setting throws here and counts as a failed attempt
                                // of step 2.
                                MelviviaServer.initialize(int.Parse(new IniParser(
                                        System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\app.ini")
                                    .GetSetting("LauncherSettings", "port")) + 1);
                                updateSPC("MelviviaServer initialized", new Random().Next(33, 35));
                            }
                            else if (j == 3)
                            {
                                updateSPC("Initializing AttendanceSystemInterface...", new Random().Next(35, 80));
                                AttendanceSystemInterface.initialize(null);
                                updateSPC("AttendanceSystemInterface initialized", new Random().Next(80, 81));
                            }
                            else if (j == 4)
                            {
                                updateSPC("Initializing ClassWorksheetInterface...", new Random().Next(81, 84));
                                ClassWorksheetInterface.initialize(null);
                                updateSPC("ClassWorksheetInterface initialized", new Random().Next(84, 85));
                            }
                            else if (j == 5)
                            {
                                updateSPC("Initializing BuffetSystemInterface...", new Random().Next(85, 87));
                                BuffetSystemInterface.initialize(null);
                                updateSPC("BuffetSystemInterface initialized", new Random().Next(87, 88));
                            }
                            else if (j == 6)
                            {
                                updateSPC("Initializing FoodAutomationSystemInterface...", new Random().Next(88, 90));
                                FoodAutomationSystemInterface.initialize(null);
                                updateSPC("FoodAutomationSystemInterface initialized", new Random().Next(90, 91));
                            }
                            else if (j == 7)
                            {
                                updateSPC("Initializing LibrarySystemInterface...", new Random().Next(92, 93));
                                LibrarySystemInterface.initialize(null);
                                updateSPC("LibrarySystemInterface initialized", new Random().Next(93, 94));
                            }
                            else if (j == 8)
                            {
                                updateSPC("Initializing ClassWorksheetInterface...", new Random().Next(94, 95));
                                ClassWorksheetInterface.initialize(null);
                                updateSPC("ClassWorksheetInterface initialized", new Random().Next(95, 96));
                            }
                            else if (j == 9)
                            {
                                updateSPC("Initializing ClassWorksheetInterface...", new Random().Next(95, 96));
                                OMRSystemInterface.initialize(null);
                                updateSPC("ClassWorksheetInterface initialized", new Random().Next(96, 97));
                            }
                            else if (j == 10)
                            {
                                updateSPC("Initializing ClassWorksheetInterface...", new Random().Next(97, 98));
                                POSInterface.initialize(null);
                                updateSPC("ClassWorksheetInterface initialized", new Random().Next(98, 99));
                            }
                            // After step 10 succeeds, j becomes 11 and the loop ends. Otherwise i
                            // is set to 0, and the loop's i++ runs before the next step.
                            if (++j > 10)
                                break;
                            else
                                i = 0;
                        }
                        catch (Exception e)
                        {
                            // When the attempt with i equal to 9 fails, the error is rethrown with
                            // the step code j in its message. It leaves the loop and reaches the
                            // outer catch, which shows it and exits.
                            if (i == 9)
                                throw new Exception("خطای کد " + j + " در راه اندازی برنامه:\n" + e.Message);
                        }
                    }

                    // Runs only after every interface is initialized. The non-short-circuit |
                    // gives the same result as || here, since both operands are plain flags.
                    if (syncBuffet | startBuffet)
                    {
                        // A null argument makes validateBuffetLauncherProfile search for the first
                        // profile with a kiosk selected in the registry.
                        LauncherProfile lp = validateBuffetLauncherProfile(null);
                        if (lp == null)
                            MessageBox.Show("تنظیمات بوفه به درستی انجام نشده است", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        else
                        {
                            if (syncBuffet)
                                this.buffetSyncToolStripMenuItem_Click(null, null);
                            if (startBuffet)
                                launchBuffetPage(lp, false);
                        }
                    }

                    if (syncLibrary | startLibrary)
                    {
                        LauncherProfile lp = validateLibraryLauncherProfile(null);
                        if (lp == null)
                            MessageBox.Show("تنظیمات کتابخانه به درستی انجام نشده است", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        else
                        {
                            // Library sync and page launch are each wrapped separately, so a
                            // failed sync does not stop the page from opening.
                            if (syncLibrary)
                            {
                                try
                                {
                                    this.librarySyncToolStripMenuItem_Click(null, null);
                                }
                                catch { }
                            }
                            if (startLibrary)
                            {
                                try
                                {
                                    launchLibraryPage(lp, false);
                                }
                                catch { }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any startup failure that escapes, including the step error rethrown above,
                    // ends the whole process after the message.
                    MessageBox.Show(ex.Message, "خطای راه اندازی برنامه", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Exit();
                }
                finally
                {
                    // The final report of 100 is sent on both success and failure, so the splash
                    // always receives a completion update.
                    updateSPC("Initializatin completed", 100);
                }
            });
        }

        /// <summary>
        /// Callable from any path that must end the application; the last call ends the process
        /// even if closing the form or the message loop does not return.
        /// </summary>
        public void Exit()
        {
            // Hidden and disposed here, the tray icon is not left to the finalizer at exit.
            notifyIcon.Visible = false;
            notifyIcon.Dispose();
            this.Close();
            Application.Exit();
            Environment.Exit(0);
        }

        /// <summary>
        /// Runs on its own task, so ShowDialog blocks only that task while startup continues on the
        /// other one.
        /// </summary>
        private void showSplashForm()
        {
            SplashForm sp = new SplashForm(spc);
            sp.ShowDialog();
            sp.Dispose();
        }
        
        /// <summary>
        /// The designer starts the form minimized; hiding it on first show leaves only the tray
        /// icon visible.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            this.Hide();
        }
        
        /// <summary>
        /// Exit runs only after the user confirms in the dialog.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("آیا می خواهید از برنامه خارج شوید؟", "تأیید خروج", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                Exit();
        }
        
        /// <summary>
        /// Each shutdown call has its own try so one failure does not skip the rest.
        /// MelviviaServer.stop sits inside the profile loop, so it runs once per profile and is not
        /// reached when the list is empty.
        /// </summary>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                launcher.TerminateWebServer("apache24", "php-cgi", "mysqlde");
            }
            catch { }
            foreach (LauncherProfile lp in Launcher.getProfiles())
            {
                try
                {
                    AttendanceSystemInterface.stopDeviceListenerThread(lp, -1);
                }
                catch { }
                try
                {
                    AttendanceSystemInterface.stopSendInfoTimeThread(lp, -1);
                }
                catch { }
                try
                {
                    ClassWorksheetInterface.stopSendInfoTimeThread(lp, -1);
                }
                catch { }
                try
                {
                    ClassWorksheetInterface.stopSendFirstClassInfoTimeThread(lp);
                }
                catch { }
                try
                {
                    BuffetSystemInterface.stopSyncInfoTimeThread(lp, -1);
                }
                catch { }
                try
                {
                    FoodAutomationSystemInterface.stopSyncInfoTimeThread(lp, -1);
                }
                catch { }
                try
                {
                    LibrarySystemInterface.stopSyncInfoTimeThread(lp, -1);
                }
                catch { }
                try
                {
                    OMRSystemInterface.stopSendInfoTimeThread(lp, -1);
                }
                catch { }
                try
                {
                    MelviviaServer.stop();
                }
                catch { }
            }
        }
        
        /// <summary>
        /// Restart from the menu uses the same terminate-then-launch order as startup, but without
        /// the try blocks, so errors reach the caller.
        /// </summary>
        private void restartWSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            launcher.TerminateWebServer("apache24", "php-cgi", "mysqlde");
            launcher.LaunchWebServer(true, true);
        }
        
        /// <summary>
        /// The profile id comes from the clicked item's name suffix; a null second argument leaves
        /// the choice of page to the launcher.
        /// </summary>
        private void appHomePageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            launcher.LaunchWebBrowser(getItemProfileId(sender), null);
        }
        
        /// <summary>
        /// Only one settings form per profile and form type: an open form whose title contains the
        /// profile name is brought to front instead of opening a second. The same lookup is used by
        /// the other form-opening handlers below.
        /// </summary>
        private void schoolAttendanceSettings_Click(object sender, EventArgs e)
        {
            LauncherProfile lp = getItemProfile(sender);
            foreach (Form frm in Application.OpenForms)
                if (frm is SchoolAttendanceSettingsForm && frm.Text.Contains(lp.name))
                {
                    frm.BringToFront();
                    return;
                }
            new SchoolAttendanceSettingsForm(lp).ShowDialog();
        }
        
        /// <summary>
        /// Each upload handler passes the profile recovered from the clicked item's suffix straight
        /// to its subsystem interface.
        /// </summary>
        private void uploadTodaySchoolAttendanceInfo_Click(object sender, EventArgs e)
        {
            AttendanceSystemInterface.sendTodayInfoToServer(getItemProfile(sender), true);
        }
        
        private void uploadNewSchoolAttendanceInfo_Click(object sender, EventArgs e)
        {
            AttendanceSystemInterface.sendInfoToServer(getItemProfile(sender), true);
        }
        
        /// <summary>
        /// timeoutSecs is converted to milliseconds for ShowBalloonTip, so 5 becomes 5000.
        /// </summary>
        public void showBalloonTip(int timeoutSecs, string tipTitle, string tipText, ToolTipIcon tipIcon)
        {
            // Worker threads hand the balloon to the form's thread, which draws it.
            if (InvokeRequired)
                BeginInvoke((Action)(() => showBalloonTip(timeoutSecs, tipTitle, tipText, tipIcon)));
            else
                notifyIcon.ShowBalloonTip(timeoutSecs * 1000, tipTitle, tipText, tipIcon);
        }
        
        /// <summary>
        /// The menu is rebuilt after every address change, so menu text and item names follow the
        /// updated profile list.
        /// </summary>
        private void changeSiteAddressToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Launcher.setAppHomepageURL(true, getItemProfileId(sender));
            dynamicallyRebuildContextMenu();
        }

        private void uploadTodayClassWorksheetInfo_Click(object sender, EventArgs e)
        {
            ClassWorksheetInterface.sendTodayInfoToServer(getItemProfile(sender), true);
        }
        
        private void uploadNewClassWorksheetInfo_Click(object sender, EventArgs e)
        {
            ClassWorksheetInterface.sendInfoToServer(getItemProfile(sender), true);
        }
        
        private void syncClassWorksheetSettings_Click(object sender, EventArgs e)
        {
            LauncherProfile lp = getItemProfile(sender);
            foreach (Form frm in Application.OpenForms)
                if (frm is ClassWorksheetSyncForm && frm.Text.Contains(lp.name))
                {
                    frm.BringToFront();
                    return;
                }
            (new ClassWorksheetSyncForm(lp)).ShowDialog();
        }
        
        private void classWorksheetSettings_Click(object sender, EventArgs e)
        {
            LauncherProfile lp = getItemProfile(sender);
            foreach (Form frm in Application.OpenForms)
                if (frm is ClassWorksheetSettingsForm && frm.Text.Contains(lp.name))
                {
                    frm.BringToFront();
                    return;
                }
            (new ClassWorksheetSettingsForm(lp)).ShowDialog();
        }

        private void updateCustomClassWorksheetInfo_Click(object sender, EventArgs e)
        {
            ClassWorksheetInterface.sendCustomInfoToServer(getItemProfile(sender), true);
        }

        /// <summary>
        /// The custom school and custom user uploads call the same method and differ only in the
        /// boolean passed second, false for school and true for user.
        /// </summary>
        private void uploadCustomSchoolAttendanceInfo_Click(object sender, EventArgs e)
        {
            AttendanceSystemInterface.sendCustomInfoToServer(getItemProfile(sender), false, true);
        }
        
        private void uploadCustomUserAttendanceInfo_Click(object sender, EventArgs e)
        {
            AttendanceSystemInterface.sendCustomInfoToServer(getItemProfile(sender), true, true);
        }
        
        /// <summary>
        /// The panel URL joins addr, port and HOFFMPath from the LauncherSettings section of
        /// app.ini and appends the profile id, so profile 2 ends in /?pId=2.
        /// </summary>
        private void classWorksheetPanelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IniParser ip = new IniParser(System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath)
                + "\\app.ini");
            launcher.LaunchWebBrowser(getItemProfileId(sender), "http://" + ip.GetSetting("LauncherSettings", "addr") + ":" + ip.GetSetting("LauncherSettings", "port")
                + ip.GetSetting("LauncherSettings", "HOFFMPath") + "/?pId=" + getItemProfileId(sender));
        }

        private void uploadTodayFirstClassWorksheetInfo_Click(object sender, EventArgs e)
        {
            ClassWorksheetInterface.sendFirstClassInfoToServer(getItemProfile(sender), true);
        }

        /// <summary>
        /// A single About window is kept; if one is showing it is brought to front instead of
        /// opening another.
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (AboutForm.getShowingForm() != null)
                AboutForm.getShowingForm().BringToFront();
            else
                new AboutForm().ShowDialog();
        }

        private void upgradeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            check4NewVersion(true);
        }
        
        /// <summary>
        /// A positive return from setAppHomepageURL triggers a rebuild; zero or less leaves the
        /// menu as it is.
        /// </summary>
        private void addSchoolProfileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Launcher.setAppHomepageURL(true, 0) > 0)
                this.dynamicallyRebuildContextMenu();
        }
        
        /// <summary>
        /// Attached only to the per-profile remove entries created in
        /// dynamicallyRebuildContextMenu; the menu is rebuilt only when removeProfile reports
        /// success.
        /// </summary>
        private void removeSchoolProfileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("آیا مطمئن هستید؟", "تأیید حذف پروفایل", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                if (Launcher.removeProfile(getItemProfile(sender)))
                    this.dynamicallyRebuildContextMenu();
            }
        }

        /// <summary>
        /// explicitCall is true for the menu item and false at startup. It changes the prompt text
        /// and adds an up-to-date message when nothing newer is found. Any exception, such as a
        /// failed download, is swallowed and reported as false.
        /// </summary>
        private bool check4NewVersion(bool explicitCall)
        {
            try
            {
                string url = "https://upgrade.example/?version=" + Assembly.GetExecutingAssembly().GetName().Version.ToString();
                TimedWebClient client = new TimedWebClient(10);
                // A response that splits on commas into exactly two parts is read as an available
                // update; any other shape counts as no update.
                if (client.DownloadString(new Uri(url + "&checkOnly")).Split(',').Length == 2)
                {
                    if (MessageBox.Show(explicitCall?"پیش از به روز رسانی برنامه بسته خواهد شد\nآیا ادامه می دهید؟":"نسخه ی جدیدی از نرم افزار همکلاسی موجود است\nآیا به روزرسانی اکنون انجام شود؟", "تأیید به روز رسانی",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // The upgrader beside the executable is started with the runas verb, which
                        // requests elevation on Windows. It is given this process's name and the
                        // current assembly version as arguments.
                        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\RALTEBEXUpgrade.exe")
                        {
                            Verb = "runas",
                            Arguments = "-process="+AppDomain.CurrentDomain.FriendlyName+" -version=" + Assembly.GetExecutingAssembly().GetName().Version.ToString()
                        });
                        Exit();
                        return true;
                    }
                }
                else if (explicitCall)
                    MessageBox.Show("نرم افزار در حال حاضر به روز است");
            }
            catch { }
            return false;
        }

        /// <summary>
        /// The reserve and admin buffet handlers differ only in the isAdminPage flag, which selects
        /// the reserve or admin controller in the URL.
        /// </summary>
        private void buffetReserveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            launchBuffetPage(validateBuffetLauncherProfile(getItemProfile(sender)), false);
        }
        
        private void buffetAdminPanelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            launchBuffetPage(validateBuffetLauncherProfile(getItemProfile(sender)), true);
        }

        /// <summary>
        /// Public so the startup task can call it with a null sender, which makes the validate step
        /// pick a profile by kiosk.
        /// </summary>
        public void buffetSyncToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LauncherProfile lp = validateBuffetLauncherProfile(getItemProfile(sender));
            foreach (Form frm in Application.OpenForms)
                if (frm is BuffetSystemSyncForm && frm.Text.Contains(lp.name))
                {
                    frm.BringToFront();
                    return;
                }
            (new BuffetSystemSyncForm(lp)).ShowDialog();
        }
        
        private void buffetSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LauncherProfile lp = validateBuffetLauncherProfile(getItemProfile(sender));
            if (lp == null)
            {
                MessageBox.Show("امکان بارگذاری پروفایل مدرسه وجود ندارد", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            foreach (Form frm in Application.OpenForms)
                if (frm is BuffetSystemSettingsForm && frm.Text.Contains(lp.name))
                {
                    frm.BringToFront();
                    return;
                }
            (new BuffetSystemSettingsForm(lp)).ShowDialog();
        }
        
        /// <summary>
        /// A non-null profile is returned unchanged without checking the registry. A null profile
        /// is replaced by the first profile whose selectedKioskId parses to more than zero; a
        /// missing or non-numeric value skips that profile. Returns null when none qualifies.
        /// </summary>
        public static LauncherProfile validateBuffetLauncherProfile(LauncherProfile lp)
        {
            if (lp == null)//Must find the first profile with a selected kiosk
            {
                try
                {
                    foreach (LauncherProfile _lp in Launcher.getProfiles())
                    {
                        RegistryKey Reg = BuffetSystemInterface.getRegistryKey(_lp, true);
                        try
                        {
                            if (int.Parse(Reg.GetValue("selectedKioskId").ToString()) > 0)
                                return _lp;
                        }
                        catch { }
                        finally
                        {
                            Reg.Close();
                        }
                    }
                }
                catch { }
            }
            return lp;
        }

        /// <summary>
        /// Opens the buffet URL only when the profile has a selected kiosk above zero. The dId
        /// parameter is added only when the profile has a default virtual attendance device.
        /// </summary>
        public void launchBuffetPage(LauncherProfile lp, bool isAdminPage)
        {
            if (lp == null)
            {
                MessageBox.Show("امکان بارگذاری پروفایل مدرسه وجود ندارد", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            int kId = BuffetSystemInterface.getSelectedKioskId(lp);
            if (kId > 0)
            {
                string devId = AttendanceSystemInterface.getDefaultVirtualAttendanceDeviceId(lp);
                IniParser ip = new IniParser(System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\app.ini");
                launcher.LaunchWebBrowser(lp.id, "http://" + ip.GetSetting("LauncherSettings", "addr") + ":" + ip.GetSetting("LauncherSettings", "port")
                    + ip.GetSetting("LauncherSettings", "BuffetPath") + "/?controller=" + (isAdminPage?"admin":"reserve") + "&kId=" + kId + "&pId=" + lp.id
                    + (devId != null?("&dId="+devId):""));
            }
            else
                MessageBox.Show("تنظیمات بوفه به درستی انجام نشده است", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        
        
        /// <summary>
        /// Follows the same rules as validateBuffetLauncherProfile, but tests
        /// selectedOrganizationId in the food automation registry key.
        /// </summary>
        public static LauncherProfile validateFoodAutomationLauncherProfile(LauncherProfile lp)
        {
            if (lp == null)//Must find the first profile with a selected organization
            {
                try
                {
                    foreach (LauncherProfile _lp in Launcher.getProfiles())
                    {
                        RegistryKey Reg = FoodAutomationSystemInterface.getRegistryKey(_lp, true);
                        try
                        {
                            if (int.Parse(Reg.GetValue("selectedOrganizationId").ToString()) > 0)
                                return _lp;
                        }
                        catch { }
                        finally
                        {
                            Reg.Close();
                        }
                    }
                }
                catch { }
            }
            return lp;
        }

        /// <summary>
        /// Reads the organization id straight from the registry instead of going through the
        /// validate method. A missing or non-numeric value leaves it 0, which shows the settings
        /// error instead of opening a page.
        /// </summary>
        public void launchFoodAutomationPage(LauncherProfile lp, bool isAdminPage)
        {
            if (lp == null)
            {
                MessageBox.Show("امکان بارگذاری پروفایل مدرسه وجود ندارد", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            int organizationId = 0;
            RegistryKey Reg = FoodAutomationSystemInterface.getRegistryKey(lp, true);
            try
            {
                organizationId = int.Parse(Reg.GetValue("selectedOrganizationId").ToString());
            }
            catch { }
            Reg.Close();
            if (organizationId > 0)
            {
                IniParser ip = new IniParser(System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\app.ini");
                launcher.LaunchWebBrowser(lp.id, "http://" + ip.GetSetting("LauncherSettings", "addr") + ":" + ip.GetSetting("LauncherSettings", "port")
                    + ip.GetSetting("LauncherSettings", "HFPSPath") + "/?controller=" + (isAdminPage?"admin":"reserve") + "&oId=" + organizationId + "&pId=" + lp.id);
            }
            else
                MessageBox.Show("تنظیمات اتوماسیون تغذیه به درستی انجام نشده است", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        

        /// <summary>
        /// Unlike the other validate methods, a null profile is not replaced by a search; it
        /// returns null. A profile is returned only when at least one of its numDevices devices has
        /// type Virtual.
        /// </summary>
        public static LauncherProfile validateAttendanceLauncherProfile(LauncherProfile lp)
        {
            if (lp == null)
                return null;

            RegistryKey Reg = null;
            try
            {
                Reg = AttendanceSystemInterface.getRegistryKey(lp, true);
                int numDevices = int.Parse(Reg.GetValue("numDevices").ToString());
                for (int i = 0; i < numDevices; i++)
                {
                    // Device value names are unsuffixed for index 0 and suffixed with i + 1 after
                    // that. For example, numDevices 3 reads deviceType, deviceType2 and deviceType3.
                    object _deviceType = Reg.GetValue("deviceType" + (i > 0 ? (i + 1) + "" : ""));
                    if (_deviceType != null && _deviceType.ToString().Equals("Virtual"))
                        return lp;
                }
            }
            catch { }
            finally
            {
                if (Reg != null)
                    Reg.Close();
            }
            return null;
        }

        /// <summary>
        /// Needs a default virtual device id to build the URL. The buffet kiosk id is appended only
        /// when it is above zero, so a profile without a kiosk gets an attendance URL with no kId.
        /// </summary>
        public void launchAttendancePage(LauncherProfile lp, bool isAdminPage)
        {
            string devId = AttendanceSystemInterface.getDefaultVirtualAttendanceDeviceId(lp);
            if (devId != null)
            {
                int kId = BuffetSystemInterface.getSelectedKioskId(lp);
                IniParser ip = new IniParser(System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\app.ini");
                launcher.LaunchWebBrowser(lp.id, "http://" + ip.GetSetting("LauncherSettings", "addr") + ":" + ip.GetSetting("LauncherSettings", "port")
                    + ip.GetSetting("LauncherSettings", "HSASPath") + "/?controller=" + (isAdminPage?"admin":"attendance") + "&dId=" + devId + "&pId=" + lp.id
                    + (kId > 0?("&kId=" + kId):""));
            }
            else
                MessageBox.Show("تنظیمات سامانه حضور و غیاب به درستی انجام نشده است", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        
        /// <summary>
        /// Follows the same rules as validateBuffetLauncherProfile, but tests selectedPoolId in the
        /// library registry key.
        /// </summary>
        public static LauncherProfile validateLibraryLauncherProfile(LauncherProfile lp)
        {
            if (lp == null)//Must find the first profile with a selected pool
            {
                try
                {
                    foreach (LauncherProfile _lp in Launcher.getProfiles())
                    {
                        RegistryKey Reg = LibrarySystemInterface.getRegistryKey(_lp, true);
                        try
                        {
                            if (int.Parse(Reg.GetValue("selectedPoolId").ToString()) > 0)
                                return _lp;
                        }
                        catch { }
                        finally
                        {
                            Reg.Close();
                        }
                    }
                }
                catch { }
            }
            return lp;
        }
        
        /// <summary>
        /// isLibrarianshipPage selects the librarianship or user controller; the pool id is passed
        /// as bpId and is required to be above zero.
        /// </summary>
        public void launchLibraryPage(LauncherProfile lp, bool isLibrarianshipPage)
        {
            if (lp == null)
            {
                MessageBox.Show("امکان بارگذاری پروفایل مدرسه وجود ندارد", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            int poolId = LibrarySystemInterface.getSelectedPoolId(lp);
            if (poolId > 0)
            {
                IniParser ip = new IniParser(System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\app.ini");
                launcher.LaunchWebBrowser(lp.id, "http://" + ip.GetSetting("LauncherSettings", "addr") + ":" + ip.GetSetting("LauncherSettings", "port")
                    + ip.GetSetting("LauncherSettings", "LibraryPath") + "/?controller=" + (isLibrarianshipPage?"librarianship":"user")
                    + "&bpId=" + poolId + "&pId=" + lp.id);
            }
            else
                MessageBox.Show("تنظیمات کتابخانه به درستی انجام نشده است", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void HFPSAdminPanelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            launchFoodAutomationPage(validateFoodAutomationLauncherProfile(getItemProfile(sender)), true);
        }

        private void HFPSSyncToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LauncherProfile lp = validateFoodAutomationLauncherProfile(getItemProfile(sender));
            foreach (Form frm in Application.OpenForms)
                if (frm is FoodAutomationSystemSyncForm && frm.Text.Contains(lp.name))
                {
                    frm.BringToFront();
                    return;
                }
            (new FoodAutomationSystemSyncForm(lp)).ShowDialog();
        }

        private void HFPSSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LauncherProfile lp = validateFoodAutomationLauncherProfile(getItemProfile(sender));
            if (lp == null)
            {
                MessageBox.Show("امکان بارگذاری پروفایل مدرسه وجود ندارد", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            foreach (Form frm in Application.OpenForms)
                if (frm is FoodAutomationSystemSettingsForm && frm.Text.Contains(lp.name))
                {
                    frm.BringToFront();
                    return;
                }
            (new FoodAutomationSystemSettingsForm(lp)).ShowDialog();
        }

        /// <summary>
        /// Sync and the panel both need a profile that passes validateAttendanceLauncherProfile, so
        /// a profile with no virtual device stops at the same message.
        /// </summary>
        private void attendanceSyncToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LauncherProfile _lp = validateAttendanceLauncherProfile(getItemProfile(sender));
            if (_lp == null)
            {
                MessageBox.Show("همگام سازی سامانه حضور و غیاب تنها برای دستگاه های مجازی موردنیاز است\r\n" +
                    "در تنظیمات سامانه حضور غیاب شما هیچ دستگاه مجازی یافت نشد", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            foreach (Form frm in Application.OpenForms)
                if (frm is AttendanceSystemSyncForm && frm.Text.Contains(_lp.name))
                {
                    frm.BringToFront();
                    return;
                }
            (new AttendanceSystemSyncForm(_lp)).ShowDialog();
        }

        private void attendancePanelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LauncherProfile _lp = validateAttendanceLauncherProfile(getItemProfile(sender));
            if (_lp == null)
            {
                MessageBox.Show("همگام سازی سامانه حضور و غیاب تنها برای دستگاه های مجازی موردنیاز است\r\n" +
                    "در تنظیمات سامانه حضور غیاب شما هیچ دستگاه مجازی یافت نشد", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            launchAttendancePage(_lp, false);
        }

        private void libraryAdminPanelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            launchLibraryPage(validateLibraryLauncherProfile(getItemProfile(sender)), true);
        }
        
        /// <summary>
        /// Public so the startup task can run a library sync with a null sender.
        /// </summary>
        public void librarySyncToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LauncherProfile lp = validateLibraryLauncherProfile(getItemProfile(sender));
            foreach (Form frm in Application.OpenForms)
                if (frm is LibrarySystemSyncForm && frm.Text.Contains(lp.name))
                {
                    frm.BringToFront();
                    return;
                }
            (new LibrarySystemSyncForm(lp)).ShowDialog();
        }

        private void librarySettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LauncherProfile lp = validateLibraryLauncherProfile(getItemProfile(sender));
            foreach (Form frm in Application.OpenForms)
                if (frm is LibrarySystemSettingsForm && frm.Text.Contains(lp.name))
                {
                    frm.BringToFront();
                    return;
                }
            (new LibrarySystemSettingsForm(lp)).ShowDialog();
        }

        private void OMRScannerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LauncherProfile lp = validateOMRLauncherProfile(getItemProfile(sender));
            foreach (Form frm in Application.OpenForms)
                if (frm is OMRSystemScannerForm && frm.Text.Contains(lp.name))
                {
                    frm.BringToFront();
                    return;
                }
            (new OMRSystemScannerForm(lp)).ShowDialog();
        }

        /// <summary>
        /// Passes the item's profile without the OMR validate step, so the interface receives
        /// whatever getItemProfile found, including null.
        /// </summary>
        private void OMRSendInfo2ServerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OMRSystemInterface.sendInfoToServer(getItemProfile(sender));
        }

        private void OMRSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LauncherProfile lp = validateOMRLauncherProfile(getItemProfile(sender));
            foreach (Form frm in Application.OpenForms)
                if (frm is OMRSystemSettingsForm && frm.Text.Contains(lp.name))
                {
                    frm.BringToFront();
                    return;
                }
            (new OMRSystemSettingsForm(lp)).ShowDialog();
        }

        /// <summary>
        /// Same rules as the other validate methods, except the test is a non-blank
        /// interfacePassword value in the OMR registry key.
        /// </summary>
        public static LauncherProfile validateOMRLauncherProfile(LauncherProfile lp)
        {
            if (lp == null)//Must find the first profile with a OMR and Scanner settings
            {
                try
                {
                    foreach (LauncherProfile _lp in Launcher.getProfiles())
                    {
                        RegistryKey Reg = OMRSystemInterface.getRegistryKey(_lp, true);
                        try
                        {
                            if (Reg.GetValue("interfacePassword") != null && Reg.GetValue("interfacePassword").ToString().Trim().Length > 0)
                                return _lp;
                        }
                        catch { }
                        finally
                        {
                            Reg.Close();
                        }
                    }
                }
                catch { }
            }
            return lp;
        }

        private void importDanaInfoHS1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LauncherProfile lp = getItemProfile(sender);
            foreach (Form frm in Application.OpenForms)
                if (frm is ImportDanaInfoHS1Form && frm.Text.Contains(lp.name))
                {
                    frm.BringToFront();
                    return;
                }
            (new ImportDanaInfoHS1Form(lp)).ShowDialog();
        }
        
        private void importDanaWorkbookHS1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LauncherProfile lp = getItemProfile(sender);
            foreach (Form frm in Application.OpenForms)
                if (frm is ImportDanaWorkbookHS1Form && frm.Text.Contains(lp.name))
                {
                    frm.BringToFront();
                    return;
                }
            (new ImportDanaWorkbookHS1Form(lp)).ShowDialog();
        }

        private void importDanaInfoHS2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LauncherProfile lp = getItemProfile(sender);
            foreach (Form frm in Application.OpenForms)
                if (frm is ImportDanaInfoHS2Form && frm.Text.Contains(lp.name))
                {
                    frm.BringToFront();
                    return;
                }
            (new ImportDanaInfoHS2Form(lp)).ShowDialog();
        }

        private void importDanaWorkbookHS2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LauncherProfile lp = getItemProfile(sender);
            foreach (Form frm in Application.OpenForms)
                if (frm is ImportDanaWorkbookHS2Form && frm.Text.Contains(lp.name))
                {
                    frm.BringToFront();
                    return;
                }
            (new ImportDanaWorkbookHS2Form(lp)).ShowDialog();
        }

        private void OMRProcessToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LauncherProfile lp = validateOMRLauncherProfile(getItemProfile(sender));
            foreach (Form frm in Application.OpenForms)
                if (frm is OMRSystemParserForm && frm.Text.Contains(lp.name))
                {
                    frm.BringToFront();
                    return;
                }
            (new OMRSystemParserForm(lp)).ShowDialog();
        }

        /// <summary>
        /// The POS settings form gets its profile through the OMR validate method, so with no item
        /// profile it uses the first profile with a non-blank OMR interfacePassword.
        /// </summary>
        private void POSSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LauncherProfile lp = validateOMRLauncherProfile(getItemProfile(sender));
            foreach (Form frm in Application.OpenForms)
                if (frm is POSSettingsForm && frm.Text.Contains(lp.name))
                {
                    frm.BringToFront();
                    return;
                }
            (new POSSettingsForm(lp)).ShowDialog();
        }

        /// <summary>
        /// Disposes the designer container, which owns the tray icon and the context menu strip.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Copies only Text, Image, Name and the Click handler, recursing into drop-down items. The
        /// handler is read through reflection from the item's private event list. The name keeps
        /// the part before the first underscore and gets the new id, so cloning
        /// appHomePageToolStripMenuItem_3 for profile 5 gives appHomePageToolStripMenuItem_5.
        /// </summary>
        private ToolStripMenuItem cloneItem(ToolStripMenuItem item, int profileId)
        {
            // Mono's Windows Forms names the same key ClickEvent.
            object key = (typeof(ToolStripItem).GetField("EventClick", BindingFlags.Static | BindingFlags.NonPublic)
                ?? typeof(ToolStripItem).GetField("ClickEvent", BindingFlags.Static | BindingFlags.NonPublic)).GetValue(null);
            // Events is a non-public instance property, and the Click handler is looked up in it
            // with the static key found above.
            EventHandlerList events = (EventHandlerList)item.GetType().GetProperty("Events", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(item);
                    
            ToolStripMenuItem ret_item = new ToolStripMenuItem(item.Text, item.Image, (EventHandler)events[key], item.Name.Split('_')[0] + "_" + profileId);
            if (item.DropDownItems.Count > 0)
            {
                ToolStripItemCollection dropDownItems = new ToolStripItemCollection(item.Owner, new ToolStripMenuItem[0]);
                foreach(object _item in item.DropDownItems)
                    dropDownItems.Add(cloneItem((ToolStripMenuItem)_item, profileId));
                ret_item.DropDownItems.AddRange(dropDownItems);
            }
            return ret_item;
        }

        /// <summary>
        /// Reads the number after the first underscore of the item name, so
        /// uploadNewSchoolAttendanceInfo_4 gives 4. A null sender, a name without an underscore or
        /// a non-numeric suffix all return 0.
        /// </summary>
        public static int getItemProfileId(Object sender)
        {
            try
            {
                return int.Parse(((ToolStripItem)sender).Name.Split('_')[1]);
            }
            catch { }
            return 0;
        }

        /// <summary>
        /// Returns null when no profile has the id from the item name, for example when the id is
        /// 0.
        /// </summary>
        public static LauncherProfile getItemProfile(Object sender)
        {
            try
            {
                int profileId = getItemProfileId(sender);
                foreach (LauncherProfile lp in Launcher.getProfiles())
                    if (lp.id == profileId)
                        return lp;
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Rebuilds the tray menu from either of its two shapes. A flat shape has per-profile items
        /// first and is used for a single profile; the designer layout counts as flat. A nested
        /// shape has one submenu per profile and is used for several. Items from
        /// addSchoolProfileToolStripMenuItem down are shared and never cloned.
        /// </summary>
        public void dynamicallyRebuildContextMenu()
        {
            int profileCount = Launcher.getProfiles().Count;
            ToolStripMenuItem[] profileItems = new ToolStripMenuItem[profileCount];
            ToolStripItemCollection[] itemCollection = new ToolStripItemCollection[profileCount];
            int index = 0;
            foreach (LauncherProfile profile in Launcher.getProfiles())
            {
                // Submenu headers are named schoolProfile_<id>, which is what lets later rebuilds
                // tell the nested shape from the flat one.
                profileItems[index] = new ToolStripMenuItem(profile.name, Properties.Resources.melvivia_logo, null, "schoolProfile_" + profile.id);
                itemCollection[index++] = new ToolStripItemCollection(this.contextMenuStrip, new ToolStripMenuItem[0]);
            }
            
            // A first item named appHomePageToolStripMenuItem, with or without a suffix, means the
            // flat shape; a schoolProfile_ header means the nested shape.
            bool dynamicContext = this.contextMenuStrip.Items[0].Name.StartsWith("appHomePageToolStripMenuItem");
            if (dynamicContext)
            {
                // In the flat shape, each top item above the shared block is cloned once per
                // profile and then removed. For profiles 1 and 2, appHomePageToolStripMenuItem
                // yields appHomePageToolStripMenuItem_1 and appHomePageToolStripMenuItem_2.
                while(contextMenuStrip.Items[0].Name != "addSchoolProfileToolStripMenuItem")
                {
                    index = 0;
                    foreach (LauncherProfile profile in Launcher.getProfiles())
                        itemCollection[index++].Add(cloneItem((ToolStripMenuItem)this.contextMenuStrip.Items[0], profile.id));
                    this.contextMenuStrip.Items.RemoveAt(0);
                }
            }
            else
            {
                // In the nested shape, the first profile's submenu is the template: its drop-down
                // items are cloned for every profile, then all profile headers are removed.
                ToolStripMenuItem staticContextMenu = ((ToolStripMenuItem)this.contextMenuStrip.Items[0]);
                if(profileCount == 1)
                    staticContextMenu.DropDownItems.RemoveAt(staticContextMenu.DropDownItems.Count - 1);//On single profile, ignore last item
                while (staticContextMenu.DropDownItems.Count > 0)
                {
                    index = 0;
                    foreach (LauncherProfile profile in Launcher.getProfiles())
                        itemCollection[index++].Add(cloneItem((ToolStripMenuItem)staticContextMenu.DropDownItems[0], profile.id));
                    staticContextMenu.DropDownItems.RemoveAt(0);
                }
                while (contextMenuStrip.Items[0].Name != "addSchoolProfileToolStripMenuItem")
                    this.contextMenuStrip.Items.RemoveAt(0);
            }

            // A single profile gets its items directly at the top, with the shared block appended
            // after them.
            if (Launcher.getProfiles().Count == 1)
            {
                itemCollection[0].AddRange(contextMenuStrip.Items);
                contextMenuStrip.Items.Clear();
                contextMenuStrip.Items.AddRange(itemCollection[0]);
            }
            else
            {
                // Several profiles each get a header submenu, and the shared block follows the
                // headers.
                ToolStripItemCollection contextMenus = new ToolStripItemCollection(this.contextMenuStrip, new ToolStripMenuItem[0]);
                index = 0;
                foreach (LauncherProfile profile in Launcher.getProfiles())
                {
                    // A remove entry is added only when coming from the flat shape. From the
                    // nested shape, the remove entry was already cloned from the template submenu
                    // with the other items.
                    if (dynamicContext)
                        itemCollection[index].Add(new ToolStripMenuItem("حذف پروفایل", Properties.Resources.remove_school_profile, this.removeSchoolProfileToolStripMenuItem_Click,
                            "removeSchoolProfile_" + profile.id));
                    profileItems[index].DropDownItems.AddRange(itemCollection[index]);
                    contextMenus.Add(profileItems[index++]);
                }
                contextMenus.AddRange(contextMenuStrip.Items);
                contextMenuStrip.Items.Clear();
                contextMenuStrip.Items.AddRange(contextMenus);
            }
            contextMenuStrip.Update();
        }
    }
}

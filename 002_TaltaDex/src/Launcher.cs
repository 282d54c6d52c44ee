/*
 * Starts and stops a local web server, an optional database process and a browser, and keeps the
 * site profiles that these sessions open. loadSettings must run first. It reads app.ini beside the
 * executable into static fields and loads the profiles from the registry, and it forces the
 * site-address dialog when there are none. The shared static profile list is kept in step with the
 * registry values by addProfile, updateProfile and removeProfile, which address each profile
 * through the suffix that getProfileIndex finds. Launch then kills leftover server processes by
 * name, starts new ones and opens the first profile's page in a browser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Text;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Net;
using Microsoft.Win32;
using System.IO;
namespace TaltaDex
{
    /// <summary>
    /// Keeps site profiles under HKCU\Software\Selvotor\Hamkelasi, with values named
    /// "appHomepageURL", "profileName" and "profileId" plus a suffix. The first profile has an
    /// empty suffix and the rest use "2", "3" and so on, with no gaps. Settings and profiles are
    /// static and shared, while the started processes belong to each instance.
    /// </summary>
    class Launcher
    {
        private static String addr;
        private static int port;
        /// <summary>
        /// Name of the query parameter that carries port in the page URL built by LaunchWebBrowser.
        /// </summary>
        private static String localPortVarName;
        private static String version;
        private static String webServerExePath;
        private static String webServerExeArgs;
        private static String DBMSExePath;
        private static String webBrowserExePath;
        /// <summary>
        /// Per-instance process handles. Each stays null until its process starts, and goes back to
        /// null when starting fails or after TerminateWebServer handles it.
        /// </summary>
        private        Process webServerProcess;
        private Process DBMSProcess;
        private Process webBrowserProcess;
        /// <summary>
        /// Filled by reloadProfiles in suffix order, so the first entry is the profile stored with
        /// the empty suffix.
        /// </summary>
        private static List<LauncherProfile> profiles;
        /// <summary>
        /// Set only after every setting has been read without an exception, so a failed load is
        /// tried again on the next call.
        /// </summary>
        private static bool isSettingsLoaded;

        public Launcher()
        {
            
        }

        /// <summary>
        /// بارگذاری تنظیمات برنامه
        /// اگر قبلا بارگذاری شده باشد تنظیمات دوباره بارگذاری نمی شود
        /// </summary>
        /// <returns>موفقیت یا عدم موفقیت بارگذاری تنظیمات</returns>
        public static bool loadSettings()
        {

            try
            {
                if (!isSettingsLoaded)
                {
                    IniParser parser = new IniParser(Path.GetDirectoryName(Application.ExecutablePath) + "\\app.ini");
                    addr = parser.GetSetting("LauncherSettings", "addr").Replace("http://","").Replace("https://","");
                    // A missing or non-numeric port throws here. The catch below then leaves
                    // isSettingsLoaded false, so the method returns false.
                    port = int.Parse(parser.GetSetting("LauncherSettings", "port"));
                    version = parser.GetSetting("LauncherSettings", "version");
                    if (version == null)
                        version = "1";
		    localPortVarName = parser.GetSetting("LauncherSettings", "localPortVarName");

                    reloadProfiles();

                    // With no stored profile, the dialog runs with cancel disabled, so it ends
                    // only with a confirmed site or with the process exiting.
                    if (profiles.Count == 0)
                        setAppHomepageURL(false); //for auto open this dialog in first time launcher run

                    string exePath;
                    // The pattern is unanchored, so any value that contains a drive letter
                    // followed by a backslash counts as absolute.
                    Regex regex = new Regex(@"\w:\\.*", RegexOptions.IgnoreCase);
                    exePath = parser.GetSetting("LauncherSettings", "webServerExeRelPath");
                    // Relative values are appended to the executable's folder with no separator
                    // added, so they must begin with a backslash. A missing web-server value makes
                    // Match throw, and that fails the whole load.
                    if (!regex.Match(exePath).Success)
                        exePath = Path.GetDirectoryName(Application.ExecutablePath) + exePath;
                    webServerExePath = exePath;

                    webServerExeArgs = parser.GetSetting("LauncherSettings", "webServerExeArgs");

                    exePath = parser.GetSetting("LauncherSettings", "DBMSExeRelPath");
                    // The database and browser paths are optional and stay null when absent.
                    if(exePath != null)
                        if (!regex.Match(exePath).Success) //path is relative
                            exePath = Path.GetDirectoryName(Application.ExecutablePath) + exePath;
                    DBMSExePath = exePath;

                    exePath = parser.GetSetting("LauncherSettings", "webBrowserExeRelPath");
                    if (exePath != null)
                        if (!regex.Match(exePath).Success) //path is relative
                            exePath = Path.GetDirectoryName(Application.ExecutablePath) + exePath;
                    webBrowserExePath = exePath;

                    isSettingsLoaded = true;
                }
            }
            catch 
            {
                // Every failure in the block above ends here. The message is shown, and the method
                // returns false unless an earlier call already succeeded.
                MessageBox.Show("خطایی در اجرای برنامه رخ داده است" + '\n' + "برنامه اکنون بسته خواهد شد", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            
            return isSettingsLoaded;
        }

        /// <summary>
        /// Asks for a site address, checks it against the site and saves it as a new profile when
        /// profileId is 0, or over that profile otherwise. Returns the new or existing id. Returns
        /// 0 on cancel, on a failed check or a declined confirmation in cancel mode, or when
        /// addProfile finds a duplicate.
        /// </summary>
        public static int setAppHomepageURL(bool enableCancel, int profileId = 0)
        {
            int ret = 0;
            // The key is created when missing, so saving works on a first run.
            RegistryKey rk = Registry.CurrentUser.OpenSubKey("Software\\Selvotor\\Hamkelasi", true);
            if (rk == null)
                rk = Registry.CurrentUser.CreateSubKey("Software\\Selvotor\\Hamkelasi");
            String index = getProfileIndex(profileId, rk);

            if (index == null)
                index = "0";
            try
            {

                while (true)
                {
                    // The page name is stripped so the user edits only the base address.
                    String curAddr = rk.GetValue("appHomepageURL" + index) != null ? rk.GetValue("appHomepageURL" + index).ToString().Replace("/HoliFramework.html", "") : "http://";

                    InputBoxResult inputResult;
                    // Repeats until OK. Without cancel, any other result asks whether to quit: Yes
                    // ends the process and No shows the box again.
                    do
                    {
                        inputResult = InputBox.Show("لطفا آدرس سایت خود را وارد کنید:", "تنظیم آدرس سایت", curAddr, enableCancel);
                        if (inputResult.ReturnCode != DialogResult.OK && !enableCancel && MessageBox.Show("در صورت عدم ورود آدرس صحیح برنامه قادر به اجرا نمی باشد. آیا مایل به خروج از برنامه هستید؟", "تأیید خروج", MessageBoxButtons.YesNo) == DialogResult.Yes)
                            Environment.Exit(0);
                        if (inputResult.ReturnCode != DialogResult.OK && enableCancel)
                            return 0;
                    } while (inputResult.ReturnCode != DialogResult.OK);
                    curAddr = inputResult.Text.Trim();
                    String schoolName = null;
                    try
                    {
                        if (!(curAddr.ToLower().StartsWith("http://") || curAddr.ToLower().StartsWith("https://")))
                            curAddr = "http://" + curAddr;
                        Uri siteUri = new Uri(curAddr);
                        WebClient webClient = new TimedWebClient(30) { Encoding = Encoding.UTF8 };
                        webClient.QueryString["checkAddress"] = "1";
                        // The site must answer checkAddress=1 with text starting "School-Name:".
                        // Those 12 characters are cut off, and the trimmed rest is the name shown
                        // for confirmation. Any other reply throws into the catch below.
                        schoolName = webClient.DownloadString(siteUri).Trim();
                        if (schoolName.StartsWith("School-Name:"))
                            schoolName = schoolName.Substring(12).Trim();
                        else
                            throw new Exception();
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show("خطایی در دریافت اطلاعات رخ داده است\nپس از اطمینان از صحت آدرس وارد شده و اتصال اینترنت خود دوباره تلاش کنید\n" + e.Message, "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // In cancel mode a failed check ends the loop with ret still 0. Otherwise
                        // the user is asked again.
                        if (enableCancel)
                            break;
                        else
                            continue;
                    }
                    // Yes saves the profile. No ends the dialog in cancel mode and asks again
                    // otherwise.
                    if (MessageBox.Show("آیا آدرس وارد شده متعلق به " + schoolName + " است؟", "تأیید صحت سایت", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        if (profileId == 0)
                            ret = addProfile(curAddr, schoolName, rk);
                        else
                        {
                            updateProfile(profileId, curAddr, schoolName, rk);
                            ret = profileId;
                        }
                        break;
                    }
                    else if (enableCancel)
                    {
                        break;
                    }

                }
            }
            finally
            {
                // Runs on every exit path, including the early return 0 inside the loop.
                rk.Close();
            }

            return ret;
        }

        /// <summary>
        /// Kills processes that have the default names before starting new ones. profiles[0] needs
        /// at least one profile, which the first-run dialog in loadSettings supplies.
        /// </summary>
        public void Launch()
        {
            TerminateWebServer("apache24", "php-cgi", "mysqlde");
            LaunchWebServer();
            LaunchWebBrowser(profiles[0].id);
        }

        /// <summary>
        /// Starts the database when initDBMS is set, then the web server. Each start has its own
        /// try, so a failure leaves only that field null and does not stop the other. initCGI is
        /// not read here.
        /// </summary>
        public void LaunchWebServer(bool initCGI = true, bool initDBMS = true)
        {
            
            try
            {
                if (initDBMS)
                {
                    try
                    {
                        // Database data lives in the user's roaming application-data folder and is
                        // created on the first run.
                        String dataDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Selvotor\\Hamkelasi\\mysqle";
                        if (!Directory.Exists(dataDir))
                            Directory.CreateDirectory(dataDir);
                            
                        DBMSProcess = new System.Diagnostics.Process();
                        // The working directory is the folder part of the path, and that folder's
                        // my.ini is passed as the defaults file.
                        DBMSProcess.StartInfo.WorkingDirectory = DBMSExePath.Substring(0, DBMSExePath.LastIndexOf("\\"));
                        DBMSProcess.StartInfo.FileName = DBMSExePath;
                        DBMSProcess.StartInfo.Arguments = String.Format("--defaults-file=\"{0}\\my.ini\" --default-storage-engine=InnoDB --datadir=\"{1}\" --skip-grant-tables --standalone", DBMSProcess.StartInfo.WorkingDirectory, dataDir);
                        // UseShellExecute must be false for output redirection, and with
                        // CreateNoWindow the process runs hidden.
                        DBMSProcess.StartInfo.RedirectStandardOutput = true;
                        DBMSProcess.StartInfo.UseShellExecute = false;
                        DBMSProcess.StartInfo.CreateNoWindow = true;
                        DBMSProcess.Start();
                    }
                    catch
                    {
                        DBMSProcess = null;
                    }
                }
                try
                {
                    webServerProcess = new System.Diagnostics.Process();
                    webServerProcess.StartInfo.WorkingDirectory = webServerExePath.Substring(0, webServerExePath.LastIndexOf("\\"));
                    webServerProcess.StartInfo.FileName = webServerExePath;
                    // The arguments are optional and are left empty when the setting is absent.
                    if (webServerExeArgs != null)
                        webServerProcess.StartInfo.Arguments = webServerExeArgs;
                    webServerProcess.StartInfo.RedirectStandardOutput = true;
                    webServerProcess.StartInfo.UseShellExecute = false;
                    webServerProcess.StartInfo.CreateNoWindow = true;
                    webServerProcess.Start();
                }
                catch
                {
                    webServerProcess = null;
                }
                
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Builds the page URL from the registry when url is null. Example: a homepage without a
        /// trailing slash, localPortVarName "p", port 8080 and version "1" give the homepage plus
        /// "/HoliFramework.html?p=8080&amp;version=1".
        /// </summary>
        public void LaunchWebBrowser(int profileId, String url = null)
        {
            try
            {
                if (url == null)
                {
                    RegistryKey rk = Registry.CurrentUser.OpenSubKey("Software\\Selvotor\\Hamkelasi", false);
                    // Reads the stored value, not the cached profile. An unknown id makes the
                    // suffix null, which concatenates as empty, so the first profile's address is
                    // used.
                    url = (String)rk.GetValue("appHomepageURL" + getProfileIndex(profileId, rk));
                    url += (url.EndsWith("/") ? "" : "/") + "HoliFramework.html";
                    url += String.Format("?{0}={1}&version={2}", localPortVarName, port, version);
                    rk.Close(); 
                }
                    
                webBrowserProcess = launchDefaultBrowser(url);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Chooses a browser executable by substring-matching the ProgId of the user's http
        /// association, falling back to a fixed default name. If starting it throws, the URL is
        /// opened through its shell association instead.
        /// </summary>
        public Process launchDefaultBrowser(String url)
        {
            try
            {
                String exePath = "iexplore.exe";
                using (var userChoiceKey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http\UserChoice"))
                {
                    if (userChoiceKey != null)
                    {
                        var progIdValue = userChoiceKey.GetValue("Progid");
                        if (progIdValue != null)
                        {
                            if (progIdValue.ToString().ToLower().Contains("chrome"))
                                exePath = "chrome.exe";
                            else if (progIdValue.ToString().ToLower().Contains("firefox"))
                                exePath = "firefox.exe";
                            else if (progIdValue.ToString().ToLower().Contains("safari"))
                                exePath = "safari.exe";
                            else if (progIdValue.ToString().ToLower().Contains("opera"))
                                exePath = "opera.exe";
                        }
                    }
                }

                return System.Diagnostics.Process.Start(new ProcessStartInfo(exePath, url));
            }
            catch
            {
                return System.Diagnostics.Process.Start(url);
            }
        }

        /// <summary>
        /// For the database and for the web server, kills every process that shares the started
        /// process's name when this instance started one, or the given default name otherwise. The
        /// CGI name is always killed by name. All exceptions are swallowed, so stopping never
        /// throws.
        /// </summary>
        public void TerminateWebServer(String webServerProcessName = "apache24", String CGIProcessName = "php-cgi", String DBMSProcessName = "mysqlde")
        {
            try
            {
                if (DBMSProcess != null)
                {
                    // HasExited is checked first because a process's name cannot be read after it
                    // exits.
                    if (!DBMSProcess.HasExited)
                        TerminateProcess(DBMSProcess.ProcessName);
                    DBMSProcess = null;
                }
                else
                    TerminateProcess(DBMSProcessName);
                if (webServerProcess != null)
                {
                    if (!webServerProcess.HasExited)
                        TerminateProcess(webServerProcess.ProcessName);
                    webServerProcess = null;
                }
                else
                    TerminateProcess(webServerProcessName);
                TerminateProcess(CGIProcessName);
            }
            catch { }
        }

        /// <summary>
        /// Runs regsvr32 silently on a DLL name that resolves against the current working
        /// directory. It neither waits for the process to exit nor checks its result.
        /// </summary>
        public static void RegisterComDlls()
        {
            try
            {
                Process proc = new Process();
                proc.StartInfo.Arguments = "/s zkemkeeper.dll";
                proc.StartInfo.FileName = "regsvr32";
                proc.Start();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Kills every process whose name matches exactly and case-sensitively, with no extension.
        /// A failed kill is ignored and the loop goes on.
        /// </summary>
        public static void TerminateProcess(String processName)
        {
            foreach (Process p in Process.GetProcesses())
                if (HasProcessName(p, processName))
                {
                    try
                    {
                        p.Kill();
                    }
                    catch { }
                }
        }

        public static bool IsProcessOpen(String name)
        {
            return Process.GetProcesses().Any(p => HasProcessName(p, name));
        }

        public static int GetProcessCount(String name)
        {
            return Process.GetProcesses().Count(p => HasProcessName(p, name));
        }

        /// <summary>
        /// A process that ends while its name is read has no name to match.
        /// </summary>
        private static bool HasProcessName(Process p, String name)
        {
            try
            {
                return p.ProcessName.Equals(name);
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }

        /// <summary>
        /// Rebuilds the list from the "profileName" values with suffixes "", "2", "3" and so on,
        /// stopping at the first missing suffix.
        /// </summary>
        public static void reloadProfiles()
        {
            RegistryKey rk = Registry.CurrentUser.OpenSubKey("Software\\Selvotor\\Hamkelasi", true);
            profiles = new List<LauncherProfile>();
            try
            {
                
                int i = 1;
                while (rk.GetValue("profileName" + (i > 1 ? i.ToString() : "")) != null)
                {
                    String iStr = (i > 1 ? i.ToString() : "");
                    profiles.Add(new LauncherProfile(
                        (int)rk.GetValue("profileId" + iStr),
                        iStr,
                        (String)rk.GetValue("profileName" + iStr),
                        (String)rk.GetValue("appHomepageURL" + iStr))
                    );
                    i++;
                }
                // No profile found: throwing reaches the catch, which turns a lone stored address
                // that has no profile values into the first profile.
                if (i == 1)
                    throw new Exception(); //for migration from old launcher versions
            }
            catch 
            {
                // Any other exception in the loop also lands here, for example a missing key. The
                // profiles added before it stay in the list.
                if (rk != null)
                {
                    if (rk.GetValue("appHomepageURL") != null) //for migration from old launcher versions
                    {
                        // Migration goes through addProfile, so the subsystems are also
                        // initialized for the migrated profile.
                        addProfile((String)rk.GetValue("appHomepageURL"), "پروفایل اصلی", rk);
                    }
                }
                
            }
            finally
            {
                if (rk != null)
                    rk.Close();
            }
        }

        private static int addProfile(String profileHomepageURL, String profileName, RegistryKey rk)
        {
            String index = "";

            String profileHomepageURLTmp = profileHomepageURL.ToLower();
            if (profileHomepageURLTmp.StartsWith("www."))
                profileHomepageURLTmp = profileHomepageURLTmp.Substring(4);
            if (profileHomepageURLTmp.EndsWith("/"))
                profileHomepageURLTmp = profileHomepageURLTmp.Substring(0, profileHomepageURLTmp.Length - 1);
            int profileId = Math.Abs(profileHomepageURLTmp.GetHashCode());

            int i = 1;
            // Walks the suffixes "", "2" and so on to the first free slot. For example, with two
            // profiles stored the new one is written with suffix "3".
            while (rk.GetValue("profileName" + index) != null)
            {
                // Addresses that differ only in case, a leading "www." or a trailing slash share
                // one profile id, so the stored id is what is compared.
                if (profileId.Equals(rk.GetValue("profileId" + index)))
                {
                    MessageBox.Show("پروفایلی با این آدرس قبلا موجود است", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return 0;
                }

                i++;
                index = i.ToString();
            }
            rk.SetValue("appHomepageURL" + index, profileHomepageURL, RegistryValueKind.String);
            rk.SetValue("profileName" + index, profileName, RegistryValueKind.String);
            // Stored as a DWord so that reloadProfiles and getProfileIndex can cast it back to
            // int.
            rk.SetValue("profileId" + index, profileId, RegistryValueKind.DWord);
            LauncherProfile profile = new LauncherProfile(profileId, index, profileName, profileHomepageURL);
            profiles.Add(profile);

            // Each per-profile subsystem is initialized only after the profile is stored and
            // listed.
            DBInterface.initialize(profile);
            FoodAutomationSystemInterface.initialize(profile);
            BuffetSystemInterface.initialize(profile);
            ClassWorksheetInterface.initialize(profile);
            AttendanceSystemInterface.initialize(profile);
            LibrarySystemInterface.initialize(profile);
            OMRSystemInterface.initialize(profile);
            POSInterface.initialize(null);

            return profileId;
        }

        /// <summary>
        /// Rewrites the values at the profile's current suffix and refreshes the cached entry.
        /// Returns false and changes nothing when the id is not stored.
        /// </summary>
        private static bool updateProfile(int profileId, String profileHomepageURL, String profileName, RegistryKey rk)
        {
            String index = getProfileIndex(profileId, rk);
            if (index == null)
                return false;
            
            rk.SetValue("appHomepageURL" + index, profileHomepageURL, RegistryValueKind.String);
            rk.SetValue("profileName" + index, profileName, RegistryValueKind.String);
            rk.SetValue("profileId" + index, profileId, RegistryValueKind.DWord);

            foreach (LauncherProfile profile in profiles)
                if (profile.id == profileId)
                {
                    profile.index = index;
                    profile.name = profileName;
                    profile.url = profileHomepageURL;
                    break;
                }

            return true;
        }

        /// <summary>
        /// Later profiles move down one slot. Example with three profiles: removing suffix "2"
        /// copies the values of "3" to "2", renames the subkeys of "3" to "2", then deletes the
        /// values of "3".
        /// </summary>
        public static bool removeProfile(LauncherProfile profile)
        {
            if (profiles.Count == 1)
            {
                MessageBox.Show("پروفایل اصلی قابل حذف نمی باشد", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            RegistryKey rk = Registry.CurrentUser.OpenSubKey("Software\\Selvotor\\Hamkelasi", true);
            // The empty suffix stands for slot 1.
            int index = int.Parse(profile.index != "" ? profile.index : "1");
            int oldIndex = 0;
            foreach (LauncherProfile rprofile in profiles)
            {
                oldIndex = int.Parse(rprofile.index != "" ? rprofile.index : "1");
                if (oldIndex > index)
                {
                    // Since oldIndex is above index and index is at least 1, oldIndex is at least
                    // 2. Slot 2 moves to the empty suffix, and any higher slot moves to its number
                    // minus one.
                    rprofile.index = (oldIndex > 2 ? (oldIndex - 1).ToString() : "");
                    String oldIndexTmp = (oldIndex > 1 ? oldIndex.ToString() : "");
                    // The per-profile subkeys move together with the values, so each still sits
                    // beside its profile's suffix.
                    RegistryUtil.RenameSubKey(rk, "HSAS" + oldIndexTmp, "HSAS" + rprofile.index);
                    RegistryUtil.RenameSubKey(rk, "HSMS" + oldIndexTmp, "HSMS" + rprofile.index);
                    RegistryUtil.RenameSubKey(rk, "HBFTS" + oldIndexTmp, "HBFTS" + rprofile.index);
                    RegistryUtil.RenameSubKey(rk, "HFPS" + oldIndexTmp, "HFPS" + rprofile.index);
                    RegistryUtil.RenameSubKey(rk, "HLIBS" + oldIndexTmp, "HLIBS" + rprofile.index);
                    RegistryUtil.RenameSubKey(rk, "HOMRS" + oldIndexTmp, "HOMRS" + rprofile.index);

                    rk.SetValue("appHomepageURL" + rprofile.index, rk.GetValue("appHomepageURL" + oldIndexTmp));
                    rk.SetValue("profileName" + rprofile.index, rk.GetValue("profileName" + oldIndexTmp));
                    rk.SetValue("profileId" + rprofile.index, rk.GetValue("profileId" + oldIndexTmp));
                }
            }
            // oldIndex now holds the slot of the last listed profile, which is the highest slot
            // because the list is in suffix order. Its values were copied one slot lower above, so
            // here they are deleted.
            String oldIndexStr = (oldIndex > 1 ? oldIndex.ToString() : "");
            rk.DeleteValue("appHomepageURL" + oldIndexStr);
            rk.DeleteValue("profileName" + oldIndexStr);
            rk.DeleteValue("profileId" + oldIndexStr);
            rk.Close();

            // The removed profile's background work is stopped after the registry is updated, and
            // then the profile leaves the list.
            AttendanceSystemInterface.stopDeviceListenerThread(profile, -1);
            AttendanceSystemInterface.stopSendInfoTimeThread(profile, -1);
            ClassWorksheetInterface.stopSendInfoTimeThread(profile, -1);
            ClassWorksheetInterface.stopSendFirstClassInfoTimeThread(profile);
            LibrarySystemInterface.stopSyncInfoTimeThread(profile, -1);
            OMRSystemInterface.stopSendInfoTimeThread(profile, -1);

            profiles.Remove(profile);

            return true;
        }

        /// <summary>
        /// Scans the suffixes "", then "2" to "99", and returns the first whose stored id equals
        /// profileId, or null. The empty string is a valid result for the first profile, so callers
        /// must test for null, not for empty.
        /// </summary>
        public static String getProfileIndex(int profileId, RegistryKey rk)
        {
            for (int i = 1; i < 100; i++)
            {
                String iStr = (i > 1 ? i.ToString() : "");
                if (rk.GetValue("profileId" + iStr) != null && (int)rk.GetValue("profileId" + iStr) == profileId)
                    return iStr;
            }
            return null;
        }

        public static List<LauncherProfile> getProfiles()
        {
            return profiles;
        }

        public static LauncherProfile getProfile(int id)
        {
            foreach (LauncherProfile profile in profiles)
                if (profile.id == id)
                    return profile;

            return null;
        }

        public static LauncherProfile getProfile(String siteURL)
        {
            foreach (LauncherProfile profile in profiles)
                if (
                    profile.url.ToLower().Replace("http://", "").Equals(siteURL.ToLower()) ||
                    profile.url.ToLower().Replace("https://", "").Equals(siteURL.ToLower())
                )
                    return profile;

            return null;
        }
    }
}

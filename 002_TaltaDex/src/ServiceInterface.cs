using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Newtonsoft.Json;
using Timer = System.Threading.Timer;

namespace TaltaDex
{
    /// <summary>
    /// Base of every subsystem interface: the talk with the school site, the table codec that
    /// carries a table inside one reply value, and the per-profile registry subkey.
    /// </summary>
    public class ServiceInterface
    {
        /// <summary>
        /// Posts vars to url (a full address on the profile's site) and returns the parsed reply;
        /// throws with the site's error text unless the reply has result=OK.
        /// </summary>
        public static Dictionary<string, string> sendInfo2Server(LauncherProfile lp, string url, Dictionary<string, string> vars)
        {
            Dictionary<string, string> ret;
            try
            {
                if (!vars.ContainsKey("clientVersion"))
                    vars.Add("clientVersion", Assembly.GetExecutingAssembly().GetName().Version.ToString());
                if ((ret = HTTPHandler.doPost(lp, url, vars)) == null)
                    throw new Exception();
            }
            catch (Exception ex)
            {
                throw new Exception("خطا در برقراری ارتباط با سرور\nلطفا اتصال اینترنت خود را بررسی نموده و مجددا تلاش کنید\n" + ex.Message);
            }
            string result;
            if (!ret.TryGetValue("result", out result))
                throw new Exception("فرمت پاسخ بازگشتی از سرور نامعتبر است: " + AttendanceSystemInterface.dic2Str(ret));
            if (!"OK".Equals(result))
            {
                ret.TryGetValue("error", out result);
                throw new Exception(result);
            }
            return ret;
        }

        /// <summary>
        /// Tells how the sync of what (a subsystem's title) went, ex null when it succeeded: in a
        /// message box when explicitCall, else in a balloon tip.
        /// </summary>
        /// <returns>whether it succeeded</returns>
        protected static bool showSyncResult(LauncherProfile lp, string what, bool explicitCall, Exception ex)
        {
            string title = ex == null ? "همگام سازی موفقیت آمیز" : "خطای همگام سازی " + what + " " + lp.name;
            string text = ex == null ? "اطلاعات " + what + " " + lp.name + " با موفقیت همگام سازی شد" : ex.Message;
            if (explicitCall)
                MessageBox.Show(text, title, MessageBoxButtons.OK, ex == null ? MessageBoxIcon.Information : MessageBoxIcon.Error);
            else
                Program.showBalloonTip(30, title, text, ex == null ? ToolTipIcon.Info : ToolTipIcon.Error);
            return ex == null;
        }

        /// <summary>
        /// The named columns of each row as a JSON array of objects, URL-escaped.
        /// </summary>
        public static string serializeTableContents(Dictionary<string, object>[] rows, string[] cols)
        {
            List<Dictionary<string, object>> table = new List<Dictionary<string, object>>();
            if (rows != null)
                foreach (Dictionary<string, object> row in rows)
                {
                    Dictionary<string, object> r = new Dictionary<string, object>();
                    foreach (string col in cols)
                        r[col] = row.ContainsKey(col) ? row[col] : null;
                    table.Add(r);
                }
            return Uri.EscapeDataString(JsonConvert.SerializeObject(table));
        }

        /// <summary>
        /// Reverses serializeTableContents; null or "" gives no rows.
        /// </summary>
        public static Dictionary<string, object>[] deserializeTableContents(string str)
        {
            if (string.IsNullOrEmpty(str))
                return new Dictionary<string, object>[0];
            return JsonConvert.DeserializeObject<Dictionary<string, object>[]>(Uri.UnescapeDataString(str));
        }

        /// <summary>
        /// The subsystem's subkey path: its code plus the profile index, as
        /// AttendanceSystemInterface.getRegistryKeyPath.
        /// </summary>
        protected static string getRegistryKeyPath(string code, LauncherProfile lp)
        {
            return "Software\\Selvotor\\Hamkelasi\\" + code + (lp == null ? "" : lp.index);
        }

        protected static RegistryKey openRegistryKey(string code, LauncherProfile lp, bool writable)
        {
            return Registry.CurrentUser.OpenSubKey(getRegistryKeyPath(code, lp), writable);
        }

        /// <summary>
        /// (Re)starts lp's timer in timers to run action daily at the time stored as
        /// &lt;name&gt;Hour and &lt;name&gt;Minute in rk; with no time stored, lp gets no timer.
        /// </summary>
        protected static void startDailyTimer(Dictionary<int, Timer> timers, LauncherProfile lp, RegistryKey rk, string name, Action action)
        {
            stopTimer(timers, lp);
            int hour = Convert.ToInt32(rk.GetValue(name + "Hour", -1)), minute = Convert.ToInt32(rk.GetValue(name + "Minute", -1));
            if (hour < 0 || minute < 0)
                return;
            DateTime n = DateTime.Now;
            DateTime t = DateTime.Today.AddHours(hour).AddMinutes(minute);
            if (t < n)
                t = t.AddDays(1);
            lock (timers)
                timers[lp.id] = new Timer(state => action(), null, t - n, TimeSpan.FromDays(1));
        }

        protected static void stopTimer(Dictionary<int, Timer> timers, LauncherProfile lp)
        {
            lock (timers)
            {
                Timer t;
                if (timers.TryGetValue(lp.id, out t))
                    t.Dispose();
                timers.Remove(lp.id);
            }
        }

        /// <summary>
        /// Runs init for lp, or, when lp is null, once for every profile. The subsystem's subkey
        /// is created before init runs.
        /// </summary>
        protected static void initializeProfiles(string code, LauncherProfile lp, ref bool isInitialized, Action<LauncherProfile> init)
        {
            if (lp == null)
            {
                if (isInitialized)
                    return;
                foreach (LauncherProfile p in Launcher.getProfiles())
                    initializeProfiles(code, p, ref isInitialized, init);
                isInitialized = true;
                return;
            }
            Registry.CurrentUser.CreateSubKey(getRegistryKeyPath(code, lp)).Close();
            init(lp);
        }
    }
}

/*
 * Schedules, sends and syncs class worksheets for each profile. Daily timers and the public send
 * methods all go through the private sendInfoToServer. It lets only one send run per profile at a
 * time, using isSendingInfo2Server, and runs beginSendInfoToServer on a new thread, which clears
 * the flag when it ends. beginSyncInfoWithServer runs separately from a sync form's worker and
 * rewrites hsms_class and hsms_student. Settings live in the profile's HSMS registry subkey, which
 * checkRegistry fills with defaults on first use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Timer = System.Threading.Timer;

namespace TaltaDex
{
    /// <summary>
    /// The class worksheets that the local pages keep in the local table hsms_worksheet, sent to
    /// the school site's worksheet.cwi, and the site's classes and students brought into the
    /// local hsms_ tables. Works like AttendanceSystemInterface.
    /// </summary>
    public class ClassWorksheetInterface : ServiceInterface
    {
        /// <summary>
        /// Used both in the SELECT and, with spaces removed and split on commas, as the column
        /// order for serializeTableContents, so a column added here is both read and sent.
        /// </summary>
        private const string RECORD_COLS = "classId, courseId, teacherId, stdno, classHour, status, description, recordDatetime";

        private static bool isInitialized = false;
        /// <summary>
        /// Keyed by profile id and true while that profile's send runs; also the lock object for
        /// the check-and-set in sendInfoToServer.
        /// </summary>
        private static Dictionary<int, bool> isSendingInfo2Server = new Dictionary<int, bool>();
        /// <summary>
        /// Holds at most one daily timer per profile id for each kind of send.
        /// </summary>
        private static Dictionary<int, Timer> pSendInfoTimer = new Dictionary<int, Timer>();
        private static Dictionary<int, Timer> pSendFirstClassInfoTimer = new Dictionary<int, Timer>();

        public static void initialize(LauncherProfile lp = null)
        {
            // Order matters: startSendInfoTimeThreads reads autoSendInfo2Server and calls Equals
            // on it, which would throw if checkRegistry had not written that value first.
            initializeProfiles("HSMS", lp, ref isInitialized, p =>
            {
                isSendingInfo2Server[p.id] = false;
                checkRegistry(p);
                startSendInfoTimeThreads(p);
            });
        }

        public static RegistryKey getRegistryKey(LauncherProfile lp, bool writable = true)
        {
            return openRegistryKey("HSMS", lp, writable);
        }

        private static void checkRegistry(LauncherProfile lp)
        {
            RegistryKey rk = getRegistryKey(lp, true);
            // The presence of autoSendInfo2Server marks the key as set up; when it is missing,
            // every default is written. With the empty password, sends stay off until the password
            // is set.
            if (rk.GetValue("autoSendInfo2Server") == null)
            {
                rk.SetValue("interfacePassword", "", RegistryValueKind.String);
                rk.SetValue("autoSendInfo2Server", 1, RegistryValueKind.DWord);
                rk.SetValue("autoSendInfoHour", 14, RegistryValueKind.DWord);
                rk.SetValue("autoSendInfoMinute", 0, RegistryValueKind.DWord);
                rk.SetValue("firstClassSendInfoHour", 9, RegistryValueKind.DWord);
                rk.SetValue("firstClassSendInfoMinute", 0, RegistryValueKind.DWord);
                // This placeholder has year 0, which PersianCalendar rejects, so the first send
                // falls back to DateTime.MinValue and sends every record.
                rk.SetValue("lastSendInfoDatetime", "0000/00/00 00:00:00", RegistryValueKind.String);
            }
            rk.Close();
        }

        /// <summary>
        /// (Re)starts the daily timers of the automatic send (when on) and of the first-class send
        /// from the settings in the registry.
        /// </summary>
        public static void startSendInfoTimeThreads(LauncherProfile lp)
        {
            // Stopping both timers first keeps a restart from leaving a second timer running;
            // stopSendInfoTimeThread does not use its index.
            stopSendInfoTimeThread(lp, -1);
            stopSendFirstClassInfoTimeThread(lp);
            RegistryKey rk = getRegistryKey(lp, false);
            try
            {
                // The DWORD comes back as a boxed int, so only the value 1 turns the automatic
                // send on; the first-class timer below starts either way.
                if (rk.GetValue("autoSendInfo2Server").Equals(1))
                    startDailyTimer(pSendInfoTimer, lp, rk, "autoSendInfo", () => sendInfoToServer(lp, false));
                startDailyTimer(pSendFirstClassInfoTimer, lp, rk, "firstClassSendInfo", () => sendFirstClassInfoToServer(lp, false));
            }
            finally
            {
                // The key is closed in finally, so a missing value that throws still releases it.
                rk.Close();
            }
        }

        public static void stopSendInfoTimeThread(LauncherProfile lp, int index)
        {
            stopTimer(pSendInfoTimer, lp);
        }

        public static void stopSendFirstClassInfoTimeThread(LauncherProfile lp)
        {
            stopTimer(pSendFirstClassInfoTimer, lp);
        }

        /// <summary>
        /// Sends the records from midnight today until now.
        /// </summary>
        public static void sendTodayInfoToServer(LauncherProfile lp, bool showUI)
        {
            sendInfoToServer(lp, showUI, DateTime.Today, DateTime.Now);
        }

        /// <summary>
        /// Null bounds mean from the last recorded send until now.
        /// </summary>
        public static void sendInfoToServer(LauncherProfile lp, bool showUI)
        {
            sendInfoToServer(lp, showUI, null, null);
        }

        /// <summary>
        /// Asks for the beginning date and sends the records from then on.
        /// </summary>
        public static void sendCustomInfoToServer(LauncherProfile lp, bool showUI)
        {
            PersianCalendar pc = new PersianCalendar();
            DateTime fromTime = DateTime.Now.AddDays(-7);
            // The prompt starts with the date a week ago, as a Persian year/month/day string.
            InputBoxResult result = InputBox.ShowGetDate("ارسال اطلاعات دفاتر کلاسی به سرور از تاریخ:", "دریافت تاریخ", string.Format("{0}/{1:00}/{2:00}", pc.GetYear(fromTime), pc.GetMonth(fromTime), pc.GetDayOfMonth(fromTime)), true);
            if (result.ReturnCode != DialogResult.OK)
                return;
            try
            {
                string[] pieces = result.Text.Split('/');
                // The text is split on '/' and read as a Persian year, month and day. Too few
                // parts, a non-number or an out-of-range value lands in the catch, and nothing is
                // sent.
                fromTime = new DateTime(int.Parse(pieces[0]), int.Parse(pieces[1]), int.Parse(pieces[2]), pc);
            }
            catch
            {
                MessageBox.Show("تاریخ وارد شده نامعتبر است");
                return;
            }
            // The entered date has no time, so sending starts at midnight of that day.
            sendInfoToServer(lp, showUI, fromTime, DateTime.Now);
        }

        public static void sendFirstClassInfoToServer(LauncherProfile lp, bool showUI)
        {
            // Only classHour = 1 rows from today are sent, and lastSendInfoDatetime is left
            // unchanged.
            sendInfoToServer(lp, showUI, DateTime.Today, DateTime.Now, true);
        }

        private static void sendInfoToServer(LauncherProfile lp, bool explicitCall, DateTime? from, DateTime? to, bool firstClassOnly = false)
        {
            // The check and the set happen under one lock, so two callers cannot both start a send
            // for the same profile; the second caller returns and tells the user only when the
            // call was explicit.
            lock (isSendingInfo2Server)
            {
                if (isSendingInfo2Server.ContainsKey(lp.id) && isSendingInfo2Server[lp.id])
                {
                    if (explicitCall)
                        MessageBox.Show("برنامه قبلا در حال ارسال اطلاعات به سرور است و به محض اتمام عملیات به شما پیغام خواهد داد", lp.name);
                    return;
                }
                isSendingInfo2Server[lp.id] = true;
            }
            // Captured on the calling thread so the worker can show its success box there through
            // Send; when it is null, the balloon tip is used instead.
            SynchronizationContext sc = SynchronizationContext.Current;
            Thread t = new Thread(() => beginSendInfoToServer(sc, lp, explicitCall, from, to, firstClassOnly));
            // Must be set before Start, because apartment state cannot change once the thread
            // runs.
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
        }

        /// <summary>
        /// Produces zero-padded Persian yyyy/MM/dd HH:mm:ss; with a four-digit year the date part
        /// is exactly 10 characters, which Substring(0, 10) relies on below.
        /// </summary>
        private static string persianDatetime(DateTime dt)
        {
            PersianCalendar pc = new PersianCalendar();
            return string.Format("{0}/{1:00}/{2:00} {3:00}:{4:00}:{5:00}", pc.GetYear(dt), pc.GetMonth(dt), pc.GetDayOfMonth(dt), dt.Hour, dt.Minute, dt.Second);
        }

        /// <summary>
        /// Sends the worksheet records kept between from (null: the last send) and to (null: now),
        /// only those of the first class hour when firstClassOnly.
        /// </summary>
        /// <returns>the number of records the site stored, -1 on failure</returns>
        public static int beginSendInfoToServer(SynchronizationContext synchronizationContext, LauncherProfile lp, bool explicitCall, DateTime? from, DateTime? to, bool firstClassOnly = false)
        {
            RegistryKey rk = null;
            try
            {
                rk = getRegistryKey(lp, true);
                // A missing value is read as empty. An empty password fails with an error tip on
                // explicit calls, and quietly returns -1 on timer runs.
                string password = SymmetricEncryption.decrypt((rk.GetValue("interfacePassword") ?? "").ToString());
                if (password.Length == 0)
                {
                    if (explicitCall)
                        throw new Exception("تنظیمات سامانه دفاتر کلاسی به درستی ثبت نشده است");
                    return -1;
                }

                // Fixed once, so the query's upper bound, the stored last-send time and the
                // message all agree.
                DateTime now = DateTime.Now;
                PersianCalendar pc = new PersianCalendar();
                if (from == null)
                {
                    try
                    {
                        // The stored text is read as characters 0–9 for the date and from 11 on
                        // for the time, in the Persian calendar.
                        string last = rk.GetValue("lastSendInfoDatetime").ToString();
                        string[] pieces = last.Substring(0, 10).Split('/');
                        string[] time = last.Substring(11).Split(':');
                        from = new DateTime(int.Parse(pieces[0]), int.Parse(pieces[1]), int.Parse(pieces[2]), int.Parse(time[0]), int.Parse(time[1]), int.Parse(time[2]), pc);
                    }
                    catch (Exception)
                    {
                        // probably first time: everything is sent
                        from = DateTime.MinValue;
                    }
                }
                if (to == null)
                    to = now;

                Dictionary<string, object>[] records;
                using (DbConnection con = DBInterface.getDbConnection(lp))
                using (DbCommand cmd = DBInterface.getDbCommand("SELECT " + RECORD_COLS + " FROM `hsms_worksheet` WHERE recordDatetime >= @from AND recordDatetime <= @to"
                    + (firstClassOnly ? " AND classHour = 1" : ""), con))
                {
                    // Both bounds are inclusive and are passed as formatted strings compared
                    // against recordDatetime.
                    DBInterface.addParameter(cmd, "@from", from.Value.ToString("yyyy-MM-dd HH:mm:ss"));
                    DBInterface.addParameter(cmd, "@to", to.Value.ToString("yyyy-MM-dd HH:mm:ss"));
                    records = DBInterface.readRows(cmd);
                }
                // After reading, each record's time is rewritten as Persian text, in the same form
                // as the other times sent.
                foreach (Dictionary<string, object> row in records)
                    row["recordDatetime"] = persianDatetime(Convert.ToDateTime(row["recordDatetime"]));

                // An empty result goes down the error path: nothing is sent and the last-send mark
                // does not move.
                if (records.Length == 0)
                    throw new Exception("هیچ رکورد جدیدی در دفاتر کلاسی ثبت نشده است\nارسال اطلاعات به سرور انجام نخواهد شد");

                Dictionary<string, string> vars = new Dictionary<string, string>();
                vars.Add("password", password);
                vars.Add("action", firstClassOnly ? "sendFirstClassInfo" : "sendInfo");
                vars.Add("records", serializeTableContents(records, RECORD_COLS.Replace(" ", "").Split(',')));
                // A bool concatenated with a string becomes "True" or "False".
                vars.Add("isExplicitCall", explicitCall + "");
                vars.Add("clientDatetime", persianDatetime(now));

                Dictionary<string, string> ret = sendInfo2Server(lp, lp.url.TrimEnd('/') + "/worksheet.cwi", vars);
                string response;
                // A missing insertedRows counts as 0.
                int insertedRows = ret.TryGetValue("insertedRows", out response) ? int.Parse(response) : 0;

                // Only full sends move the last-send mark, so a first-class send does not cause
                // the day's other hours to be skipped.
                if (!firstClassOnly)
                    rk.SetValue("lastSendInfoDatetime", persianDatetime(now));

                string msg = string.Format(firstClassOnly ? "اطلاعات ساعت اول دفاتر کلاسی مربوط به تاریخ {0} با موفقیت به سرور ارسال شد" : "اطلاعات دفاتر کلاسی تا تاریخ {0} با موفقیت به سرور ارسال شد", persianDatetime(now).Substring(0, 10));
                if (insertedRows > 0)
                    msg += "\n" + string.Format("در مجموع تعداد {0} رکورد با موفقیت توسط سرور ثبت شد", insertedRows);

                // Send blocks until the user closes the box. Timer runs and threads without a
                // context get a balloon tip instead.
                if (explicitCall && synchronizationContext != null)
                    synchronizationContext.Send(callback => MessageBox.Show(msg, "ارسال موفقیت آمیز اطلاعات " + lp.name + " به سرور"), null);
                else
                    Program.showBalloonTip(30, "ارسال موفقیت آمیز اطلاعات " + lp.name + " به سرور", msg, ToolTipIcon.Info);
                return insertedRows;
            }
            catch (Exception ex)
            {
                // Every failure, including "no new records", ends as an error tip and -1.
                Program.showBalloonTip(30, "خطا در ارسال اطلاعات " + lp.name + " به سرور", ex.Message, ToolTipIcon.Error);
                return -1;
            }
            finally
            {
                if (rk != null)
                    rk.Close();
                // Cleared in finally, so whatever the outcome, the next send for this profile can
                // start.
                isSendingInfo2Server[lp.id] = false;
            }
        }

        /// <summary>
        /// Replaces the local classes and students with those the site holds.
        /// </summary>
        public static bool beginSyncInfoWithServer(LauncherProfile lp, BackgroundWorker worker = null, bool explicitCall = true)
        {
            RegistryKey rk = null;
            try
            {
                rk = getRegistryKey(lp, true);
                string password = SymmetricEncryption.decrypt((rk.GetValue("interfacePassword") ?? "").ToString());
                // Unlike a send, a missing password here always throws and is reported.
                if (password.Length == 0)
                    throw new Exception("تنظیمات سامانه دفاتر کلاسی جهت ارتباط با سرور به درستی ثبت نشده است");

                if (worker != null)
                    worker.ReportProgress(5);

                Dictionary<string, string> vars = new Dictionary<string, string>();
                vars.Add("password", password);
                vars.Add("action", "syncInfo");
                Dictionary<string, string> dic = sendInfo2Server(lp, lp.url.TrimEnd('/') + "/worksheet.cwi", vars);

                if (worker != null)
                    worker.ReportProgress(30);

                string tbl;
                // Each table is replaced only when the site returned it; deleteOld empties it
                // first.
                if (dic.TryGetValue("classes", out tbl))
                    DBInterface.replaceTableContents(lp, "hsms_class", "id, name", deserializeTableContents(tbl), true);
                if (dic.TryGetValue("students", out tbl))
                {
                    // the photos that the attendance sync stored stay with the students kept
                    Dictionary<string, object>[] students = deserializeTableContents(tbl), old = DBInterface.selectTableContents(lp, "hsms_student", "stdno, photo");
                    foreach (Dictionary<string, object> s in students)
                        s["photo"] = Array.Find(old, o => o["stdno"] + "" == s["stdno"] + "")?["photo"];
                    DBInterface.replaceTableContents(lp, "hsms_student", "stdno, firstName, lastName, fatherName, nationalCode, classId, photo", students, true);
                }
                if (worker != null)
                    worker.ReportProgress(60);

                // The site's datetime is stored as it was received.
                if (dic.TryGetValue("datetime", out tbl))
                    rk.SetValue("lastSyncInfoDatetime", tbl);

                showSyncResult(lp, "سامانه دفاتر کلاسی", explicitCall, null);

                if (worker != null)
                    worker.ReportProgress(100);
                return true;
            }
            catch (Exception ex)
            {
                // The return value comes from showSyncResult for the exception.
                return showSyncResult(lp, "سامانه دفاتر کلاسی", explicitCall, ex);
            }
            finally
            {
                if (rk != null)
                    rk.Close();
            }
        }
    }
}

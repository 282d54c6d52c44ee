/*
 * Reads answer sheets by running an external parser, keeps them in homrs_answerSheet keyed by a
 * hash of their content, and posts the unsent ones to the profile's site. initialize gives each
 * profile's HOMRS subkey default values the first time and starts its daily timer.
 * sendInfoToServer lets only one send run per profile and runs beginSendInfoToServer on its own
 * thread. Static dictionaries keyed by profile id hold the timers and the sending flags for all
 * callers. storeAnswerSheet takes storeLock so its duplicate check and its insert happen as one
 * step.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Timer = System.Threading.Timer;

namespace TaltaDex
{
    /// <summary>
    /// Answer sheets (OMR): reads sheet images with AnswerSheetParser.exe and the templates in
    /// OMRTemplates, keeps them in the local table homrs_answerSheet and sends the unsent ones to
    /// the school site (omr.osi), on demand or daily at the time set in the HOMRS subkey.
    /// </summary>
    public class OMRSystemInterface : ServiceInterface
    {
        /// <summary>
        /// Passed by ref to initializeProfiles, which sets it after the pass over all profiles, so
        /// a later call with a null profile does nothing.
        /// </summary>
        private static bool isInitialized = false;
        /// <summary>
        /// One daily timer per profile id; startDailyTimer replaces the entry and stopTimer
        /// disposes it, both under a lock on this dictionary.
        /// </summary>
        private static Dictionary<int, Timer> pCurrentSendInfoTimer = new Dictionary<int, Timer>();
        /// <summary>
        /// Per-profile flag that keeps a second send from starting while one is running; it is set
        /// under a lock on this dictionary and cleared when the send thread ends.
        /// </summary>
        private static Dictionary<int, bool> isSendingInfo2Server = new Dictionary<int, bool>();
        /// <summary>
        /// Makes the duplicate check and the insert one step across threads, so two identical
        /// sheets stored at once can't both pass the COUNT check.
        /// </summary>
        private static readonly object storeLock = new object();

        public static void initialize(LauncherProfile lp = null)
        {
            initializeProfiles("HOMRS", lp, ref isInitialized, p =>
            {
                RegistryKey rk = getRegistryKey(p, true);
                // Defaults are written only when interfacePassword is missing, so a profile
                // already set up keeps its values; the defaults leave auto-send off with a 14:00
                // send time.
                if (rk.GetValue("interfacePassword") == null)
                {
                    rk.SetValue("interfacePassword", "", RegistryValueKind.String);
                    rk.SetValue("autoSendInfo2Server", 0, RegistryValueKind.DWord);
                    rk.SetValue("autoSendInfoHour", 14, RegistryValueKind.DWord);
                    rk.SetValue("autoSendInfoMinute", 0, RegistryValueKind.DWord);
                }
                rk.Close();
                // Runs after the writable key is closed; startSendInfoTimeThread opens its own
                // read-only key and starts a timer only when autoSendInfo2Server is 1.
                startSendInfoTimeThread(p);
            });
        }

        /// <summary>
        /// Starts the daily send at autoSendInfoHour:autoSendInfoMinute when autoSendInfo2Server is 1.
        /// </summary>
        public static void startSendInfoTimeThread(LauncherProfile lp)
        {
            RegistryKey rk = getRegistryKey(lp, false);
            try
            {
                // The value is compared as text, so a DWord 1 passes and a missing value reads as
                // 0 and starts nothing. With a stored time of 14:00 and the clock at 15:00,
                // startDailyTimer sets the first run for 14:00 the next day.
                if (rk == null || !"1".Equals(rk.GetValue("autoSendInfo2Server", 0).ToString()))
                    return;
                // "autoSendInfo" names the autoSendInfoHour and autoSendInfoMinute values that
                // startDailyTimer reads; a tick that comes while a send is running is skipped by
                // sendInfoToServer.
                startDailyTimer(pCurrentSendInfoTimer, lp, rk, "autoSendInfo", () => sendInfoToServer(lp));
            }
            catch { }
            finally
            {
                // Closes the key on every path, including the early return and a swallowed
                // exception.
                if (rk != null)
                    rk.Close();
            }
        }

        /// <summary>
        /// Stops the daily send; OMR has one send time, so index (-1 from the callers) names no
        /// particular one.
        /// </summary>
        public static void stopSendInfoTimeThread(LauncherProfile lp, int index)
        {
            stopTimer(pCurrentSendInfoTimer, lp);
        }

        /// <summary>
        /// Sends the unsent answer sheets in the background; the result shows as a balloon tip.
        /// </summary>
        public static void sendInfoToServer(LauncherProfile lp)
        {
            // The validated profile replaces lp, so the flag and the thread use it; an invalid
            // profile returns here with no send.
            if ((lp = MainForm.validateOMRLauncherProfile(lp)) == null)
                return;
            // The check and the set sit inside one lock, so a timer tick and a menu click can't
            // both see false and start two sends.
            lock (isSendingInfo2Server)
            {
                if (isSendingInfo2Server.ContainsKey(lp.id) && isSendingInfo2Server[lp.id])
                    return;
                isSendingInfo2Server[lp.id] = true;
            }
            // The post and the database work run on a new thread, so a caller on the UI thread or
            // a timer thread is not held up.
            new Thread(() =>
            {
                try
                {
                    beginSendInfoToServer(lp);
                }
                finally
                {
                    // Clearing the flag in finally lets the next send start even when
                    // beginSendInfoToServer throws.
                    isSendingInfo2Server[lp.id] = false;
                }
            }).Start();
        }

        public static RegistryKey getRegistryKey(LauncherProfile lp, bool writable)
        {
            // Gives null when the profile's HOMRS subkey does not exist; testSettings and
            // startSendInfoTimeThread check for that.
            return openRegistryKey("HOMRS", lp, writable);
        }

        /// <summary>
        /// Throws when answer sheets can't be read and stored: the settings of the profile, the
        /// parser, the templates and the local database; with a scanCommand (the scanner form)
        /// also when that is empty.
        /// </summary>
        public static void testSettings(LauncherProfile lp, string scanCommand)
        {
            RegistryKey rk = getRegistryKey(lp, false);
            // A subkey without interfacePassword has not been initialized, because initialize
            // writes that value first.
            if (rk == null || rk.GetValue("interfacePassword") == null)
                throw new Exception("تنظیمات سامانه تصحیح اوراق ثبت نشده است");
            rk.Close();
            if (!File.Exists(Path.Combine(IniParser.appDir(), "AnswerSheetParser.exe")) || !Directory.Exists(Path.Combine(IniParser.appDir(), "OMRTemplates")))
                throw new Exception("برنامه خواندن پاسخنامه ها یا قالب های آن یافت نشد");
            try
            {
                // The connection is opened only to prove the database can be reached; its error
                // text is appended to the message.
                DBInterface.getDbConnection(lp).Close();
            }
            catch (Exception ex)
            {
                throw new Exception("امکان اتصال به پایگاه داده وجود ندارد\n" + ex.Message);
            }
            // A null scanCommand skips this check; a command that is only blanks fails it.
            if (scanCommand != null && scanCommand.Trim().Length == 0)
                throw new Exception("فرمان اسکنر در app.ini ثبت نشده است");
        }

        public static void deleteAllAnswerSheets(LauncherProfile lp)
        {
            using (DbConnection con = DBInterface.getDbConnection(lp))
            using (DbCommand cmd = DBInterface.getDbCommand("DELETE FROM `homrs_answerSheet`", con))
                cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Reads the image with AnswerSheetParser.exe and OMRTemplates/templateName (whose sheet
        /// has the same name). On failure throws, or returns null when returnNullOnError.
        /// </summary>
        public static MelviviaAnswerSheet parseAnswerSheet(string image, string templateName, bool returnNullOnError)
        {
            try
            {
                // The parser gets four quoted arguments: the image, the template's path under
                // OMRTemplates, the template name again as the sheet name, and the literal
                // AnswerKey.
                ProcessStartInfo psi = new ProcessStartInfo(Path.Combine(IniParser.appDir(), "AnswerSheetParser.exe"),
                    string.Format("\"{0}\" \"{1}\" \"{2}\" \"{3}\"", image, Path.Combine(IniParser.appDir(), "OMRTemplates", templateName), templateName, "AnswerKey"));
                psi.UseShellExecute = false;
                psi.RedirectStandardOutput = true;
                psi.CreateNoWindow = true;
                string output;
                using (Process p = Process.Start(psi))
                {
                    // Output is read to its end before WaitForExit, so a full output pipe can't
                    // stall the child while this process waits for it.
                    output = p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                }
                // The output must be one JSON object. A status other than 0 becomes an exception
                // with its message, and a parse failure or a missing answerSheet field also lands
                // in the catch below.
                JObject result = JObject.Parse(output);
                if ((int)result["status"] != 0)
                    throw new Exception((string)result["message"]);
                return new MelviviaAnswerSheet
                {
                    sheetIds = result["answerSheet"]["sheetIds"].ToObject<bool[][][]>(),
                    marks = result["answerSheet"]["marks"].ToObject<bool[][]>()
                };
            }
            catch
            {
                if (returnNullOnError)
                    return null;
                // With returnNullOnError false, the original exception is rethrown with its stack.
                throw;
            }
        }

        /// <summary>
        /// Keeps the sheet in homrs_answerSheet; a sheet with the same ID grids and marks that is
        /// there already is left as it is and reported as repetitive.
        /// </summary>
        public static void storeAnswerSheet(LauncherProfile lp, MelviviaAnswerSheet answerSheet, out bool repetitive, string fileName)
        {
            // The id is the SHA-1 of the two JSON strings joined, as 40 hex digits once the dashes
            // from BitConverter are removed. Identical ID grids and marks map to the same id
            // whatever the file name.
            string sheetIds = JsonConvert.SerializeObject(answerSheet.sheetIds), marks = JsonConvert.SerializeObject(answerSheet.marks);
            string id;
            using (SHA1 sha1 = SHA1.Create())
                id = BitConverter.ToString(sha1.ComputeHash(Encoding.UTF8.GetBytes(sheetIds + marks))).Replace("-", "");
            lock (storeLock)
                using (DbConnection con = DBInterface.getDbConnection(lp))
                {
                    using (DbCommand cmd = DBInterface.getDbCommand("SELECT COUNT(*) FROM `homrs_answerSheet` WHERE id=@id", con))
                    {
                        DBInterface.addParameter(cmd, "@id", id);
                        // Convert.ToInt32 accepts whatever numeric type the count comes back as.
                        repetitive = Convert.ToInt32(cmd.ExecuteScalar()) > 0;
                    }
                    // A repeated sheet keeps its first fileName and its isSent state, so a sheet
                    // already sent is not queued again.
                    if (repetitive)
                        return;
                    // New rows start with isSent 0, so the next send picks them up.
                    using (DbCommand cmd = DBInterface.getDbCommand("INSERT INTO `homrs_answerSheet` (id, fileName, sheetIds, marks, isSent) VALUES (@id, @fileName, @sheetIds, @marks, 0)", con))
                    {
                        DBInterface.addParameter(cmd, "@id", id);
                        DBInterface.addParameter(cmd, "@fileName", fileName);
                        DBInterface.addParameter(cmd, "@sheetIds", sheetIds);
                        DBInterface.addParameter(cmd, "@marks", marks);
                        cmd.ExecuteNonQuery();
                    }
                }
        }

        /// <summary>
        /// Posts the unsent answer sheets to omr.osi with the interface password and marks them
        /// sent; the result shows as a balloon tip.
        /// </summary>
        public static void beginSendInfoToServer(LauncherProfile lp)
        {
            try
            {
                RegistryKey rk = getRegistryKey(lp, false);
                // When the subkey is missing, rk is null and the exception ends in the error
                // balloon below; an empty decrypted password stops the send before any database or
                // network work.
                string password = SymmetricEncryption.decrypt(rk.GetValue("interfacePassword", "").ToString());
                rk.Close();
                if (password.Length == 0)
                    throw new Exception("رمز ارتباط سامانه تصحیح اوراق با سرور ثبت نشده است");

                List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
                // All rows are read and filtered here rather than in SQL; Convert.ToInt32 lets any
                // numeric type the reader returns compare with 0.
                foreach (Dictionary<string, object> row in DBInterface.selectTableContents(lp, "homrs_answerSheet", "id, fileName, sheetIds, marks, isSent"))
                    if (Convert.ToInt32(row["isSent"]) == 0)
                        rows.Add(row);
                if (rows.Count == 0)
                {
                    Program.showBalloonTip(30, "ارسال اطلاعات " + lp.name + " به سرور", "پاسخنامه ارسال نشده ای وجود ندارد", ToolTipIcon.Info);
                    return;
                }

                Dictionary<string, string> vars = new Dictionary<string, string>();
                vars.Add("password", password);
                vars.Add("action", "sendInfo");
                // Only the four named columns go out, as URL-escaped JSON, so isSent is not sent.
                vars.Add("answerSheets", serializeTableContents(rows.ToArray(), new string[] { "id", "fileName", "sheetIds", "marks" }));
                // sendInfo2Server throws unless the reply has result=OK, so rows are marked sent
                // below only after the site has accepted them.
                Dictionary<string, string> ret = sendInfo2Server(lp, lp.url.TrimEnd('/') + "/omr.osi", vars);

                // Each row is updated by id on one connection; a failure partway leaves the
                // remaining rows unsent, and they are posted again next time.
                using (DbConnection con = DBInterface.getDbConnection(lp))
                    foreach (Dictionary<string, object> row in rows)
                        using (DbCommand cmd = DBInterface.getDbCommand("UPDATE `homrs_answerSheet` SET isSent=1 WHERE id=@id", con))
                        {
                            DBInterface.addParameter(cmd, "@id", row["id"]);
                            cmd.ExecuteNonQuery();
                        }

                string count;
                // The site's count is shown when the reply has one, otherwise the number of rows
                // posted; for example, 12 rows posted with no count in the reply show as 12.
                ret.TryGetValue("count", out count);
                Program.showBalloonTip(30, "ارسال موفقیت آمیز اطلاعات " + lp.name + " به سرور", string.Format("تعداد {0} پاسخنامه با موفقیت توسط سرور ثبت شد", count ?? rows.Count.ToString()), ToolTipIcon.Info);
            }
            catch (Exception ex)
            {
                // Every failure, including a missing password or a rejected reply, ends here as an
                // error balloon and is not thrown to the caller.
                Program.showBalloonTip(30, "خطا در ارسال اطلاعات " + lp.name + " به سرور", ex.Message, ToolTipIcon.Error);
            }
        }
    }
}

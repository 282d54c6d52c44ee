using System;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Win32;
using Timer = System.Threading.Timer;

namespace TaltaDex
{
    /// <summary>
    /// What the buffet (HBFTS), food automation (HFPS) and library (HLIBS) subsystems share: a
    /// list (kiosks, organizations, pools) that a sync fetches from the site's endpoint with the
    /// subsystem's interfacePassword into its local table, the item of it chosen in the settings
    /// (kept in the subkey under selectionName) and the daily automatic sync.
    /// </summary>
    public class SyncedListService : ServiceInterface
    {
        public readonly string code;
        public readonly string title;
        public readonly string itemTitle;
        private readonly string endpoint;
        private readonly string listName;
        private readonly string table;
        private readonly string selectionName;

        private readonly Dictionary<int, Timer> syncInfoTimer = new Dictionary<int, Timer>();

        public SyncedListService(string code, string title, string itemTitle, string endpoint, string listName, string table, string selectionName)
        {
            this.code = code;
            this.title = title;
            this.itemTitle = itemTitle;
            this.endpoint = endpoint;
            this.listName = listName;
            this.table = table;
            this.selectionName = selectionName;
        }

        public RegistryKey getRegistryKey(LauncherProfile lp, bool writable)
        {
            return openRegistryKey(code, lp, writable);
        }

        /// <summary>
        /// The stored selection; 0 when none is stored.
        /// </summary>
        public int getSelectedId(LauncherProfile lp)
        {
            RegistryKey rk = getRegistryKey(lp, false);
            try
            {
                return int.Parse(rk.GetValue(selectionName).ToString());
            }
            catch
            {
                return 0;
            }
            finally
            {
                if (rk != null)
                    rk.Close();
            }
        }

        /// <summary>
        /// The list that the last sync stored locally (id, name).
        /// </summary>
        public Dictionary<string, object>[] getList(LauncherProfile lp)
        {
            return DBInterface.selectTableContents(lp, table, "id, name");
        }

        /// <summary>
        /// Stores the settings (the password encrypted) and resets the automatic sync timer.
        /// </summary>
        public void saveSettings(LauncherProfile lp, string interfacePassword, int selectedId, bool autoSyncInfo, int hour, int minute)
        {
            RegistryKey rk = getRegistryKey(lp, true);
            rk.SetValue("interfacePassword", SymmetricEncryption.encrypt(interfacePassword));
            rk.SetValue(selectionName, selectedId, RegistryValueKind.DWord);
            rk.SetValue("autoSyncInfo", autoSyncInfo ? 1 : 0, RegistryValueKind.DWord);
            rk.SetValue("autoSyncInfoHour", hour, RegistryValueKind.DWord);
            rk.SetValue("autoSyncInfoMinute", minute, RegistryValueKind.DWord);
            rk.Close();
            startSyncInfoTimeThread(lp);
        }

        /// <summary>
        /// Fetches the list with the interfacePassword (action=syncInfo) and replaces the local
        /// table with it; throws with the site's error.
        /// </summary>
        public void syncInfoWithServer(LauncherProfile lp, BackgroundWorker worker = null)
        {
            RegistryKey rk = getRegistryKey(lp, false);
            string password = SymmetricEncryption.decrypt((rk.GetValue("interfacePassword") ?? "").ToString());
            rk.Close();
            if (password.Length == 0)
                throw new Exception("رمز عبور ارتباط با سرور در تنظیمات " + title + " ثبت نشده است");

            if (worker != null)
                worker.ReportProgress(10);

            Dictionary<string, string> vars = new Dictionary<string, string>();
            vars.Add("password", password);
            vars.Add("action", "syncInfo");
            Dictionary<string, string> dic = sendInfo2Server(lp, lp.url.TrimEnd('/') + "/" + endpoint, vars);

            if (worker != null)
                worker.ReportProgress(60);

            string list;
            dic.TryGetValue(listName, out list);
            DBInterface.replaceTableContents(lp, table, "id, name", deserializeTableContents(list), true);

            if (worker != null)
                worker.ReportProgress(100);
        }

        /// <summary>
        /// syncInfoWithServer, with its outcome shown: a message box when explicitCall, else a
        /// balloon tip.
        /// </summary>
        public bool beginSyncInfoWithServer(LauncherProfile lp, BackgroundWorker worker = null, bool explicitCall = true)
        {
            try
            {
                syncInfoWithServer(lp, worker);
                return showSyncResult(lp, title, explicitCall, null);
            }
            catch (Exception ex)
            {
                return showSyncResult(lp, title, explicitCall, ex);
            }
        }

        /// <summary>
        /// (Re)starts the daily sync at autoSyncInfoHour:autoSyncInfoMinute when autoSyncInfo is 1.
        /// </summary>
        public void startSyncInfoTimeThread(LauncherProfile lp)
        {
            stopSyncInfoTimeThread(lp);
            RegistryKey rk = getRegistryKey(lp, false);
            try
            {
                if (!1.Equals(rk.GetValue("autoSyncInfo")))
                    return;
                startDailyTimer(syncInfoTimer, lp, rk, "autoSyncInfo", () => beginSyncInfoWithServer(lp, null, false));
            }
            catch
            {
                // no time stored yet
            }
            finally
            {
                if (rk != null)
                    rk.Close();
            }
        }

        public void stopSyncInfoTimeThread(LauncherProfile lp)
        {
            stopTimer(syncInfoTimer, lp);
        }
    }
}

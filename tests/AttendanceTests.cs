/*
 * Runs TaltaDex's attendance code against a local stub site on port 9401 with one shared profile.
 * AttendanceSite is built once for the class: it registers the profile's homepage URL and a
 * one-device attendance key, then initializes the database and attendance interface. Before every
 * test the AttendanceTests constructor empties the site's punches.json and five local tables, then
 * rewrites the registry key as a single Virtual device, so each test starts from the same device
 * and data. The tests cover saving device settings, sending punches to the site, the retry
 * scheduled after a device failure, and syncing classes, students and user maps from the site.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using TaltaDex;
using Xunit;

namespace Tests
{
    /// <summary>The site stand-in (`Stubs.exe site`) on 127.0.0.1:9401 with a copy of stubs/data/site.</summary>
    public class AttendanceSite : SiteStandIn
    {
        /// <summary>
        /// Every test of the class shares this profile through the fixture; its url points at the
        /// stub site this fixture starts.
        /// </summary>
        public readonly LauncherProfile lp = new LauncherProfile(940, "940", "attendance-test", "http://127.0.0.1:9401");

        public AttendanceSite() : base(9401)
        {
            // The homepage URL and the device count are written before the two initialize calls,
            // so both are already in the registry when the profile is initialized.
            Registry.CurrentUser.CreateSubKey(@"Software\Selvotor\Hamkelasi").SetValue("appHomepageURL" + lp.index, lp.url);
            Registry.CurrentUser.CreateSubKey(AttendanceSystemInterface.getRegistryKeyPath(lp)).SetValue("numDevices", 1, RegistryValueKind.DWord);
            DBInterface.initialize(lp);
            AttendanceSystemInterface.initialize(lp);
        }

        public override void Dispose()
        {
            // The stub site is shut down first; both registry deletions pass false, so a key or
            // value that is already gone does not throw.
            base.Dispose();
            Registry.CurrentUser.DeleteSubKeyTree(AttendanceSystemInterface.getRegistryKeyPath(lp), false);
            using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(@"Software\Selvotor\Hamkelasi", true))
                rk.DeleteValue("appHomepageURL" + lp.index, false);
        }
    }

    /// <summary>
    /// xUnit builds one AttendanceSite for every test here and a new AttendanceTests for each test,
    /// so the constructor's reset runs before each test while the site and profile stay shared.
    /// </summary>
    public class AttendanceTests : IClassFixture<AttendanceSite>
    {
        private readonly AttendanceSite site;
        private LauncherProfile lp { get { return site.lp; } }

        public AttendanceTests(AttendanceSite site)
        {
            this.site = site;
            // Deleting punches.json makes sitePunches start empty; File.Delete does nothing when
            // the file is absent.
            File.Delete(Path.Combine(site.dataDir, "punches.json"));
            using (DbConnection con = DBInterface.getDbConnection(lp))
                foreach (string table in new[] { "hsas_device", "hsas_traffic", "hsas_userMap", "hsms_class", "hsms_student" })
                    DBInterface.execNonQuery("DELETE FROM `" + table + "`", con);
            // The whole key is dropped and rebuilt, so values that an earlier test wrote, such as
            // ZKEM settings or autoSendInfoHour, cannot leak into the next test.
            Registry.CurrentUser.DeleteSubKeyTree(AttendanceSystemInterface.getRegistryKeyPath(lp), false);
            RegistryKey rk = Registry.CurrentUser.CreateSubKey(AttendanceSystemInterface.getRegistryKeyPath(lp));
            rk.SetValue("numDevices", 1, RegistryValueKind.DWord);
            rk.SetValue("deviceType", "Virtual");
            rk.SetValue("VDeviceIP", "");
            rk.SetValue("VDevicePort", 9402, RegistryValueKind.DWord);
            rk.SetValue("deviceId", "1001");
            rk.SetValue("deviceUsername", "kiosk");
            rk.SetValue("devicePassword", SymmetricEncryption.encrypt("kiosk123"));
            // Auto-send starts off, so a failed save shows up as this value still being 0.
            rk.SetValue("autoSendInfo2Server", 0, RegistryValueKind.DWord);
            rk.Close();
        }

        /// <summary>
        /// Fills the first device row of the settings window with the device the constructor
        /// registered, and only the password varies. With autoSendTime 13:30, a successful save is
        /// expected to store autoSendInfoHour 13 and autoSendInfoHour2 -1.
        /// </summary>
        private SchoolAttendanceSettingsForm settingsForm(string password)
        {
            var form = new SchoolAttendanceSettingsForm(lp);
            form.deviceType[0].SelectedItem = "Virtual";
            form.devicePort[0].Text = "9402";
            form.deviceId[0].Text = "1001";
            form.deviceUsername[0].Text = "kiosk";
            form.devicePassword[0].Text = password;
            form.autoSendInfo2Server.Checked = true;
            form.autoSendTime[0].Text = "13:30";
            return form;
        }

        private static Dictionary<string, object> punch(string userId, DateTime at)
        {
            return new Dictionary<string, object> { { "userId", userId }, { "datetime", at }, { "inOutType", "0" }, { "verifyMethod", "1" } };
        }

        private JArray sitePunches()
        {
            string path = Path.Combine(site.dataDir, "punches.json");
            return File.Exists(path) ? JArray.Parse(File.ReadAllText(path)) : new JArray();
        }

        [Fact]
        public void SettingsSaveStoresTheCheckedDevice()
        {
            // saveSettings returns null on success and a message otherwise; the stored password is
            // decrypted back to be compared.
            Assert.Null(settingsForm("kiosk123").saveSettings());

            RegistryKey rk = AttendanceSystemInterface.getRegistryKey(lp, false);
            Assert.Equal("kiosk123", SymmetricEncryption.decrypt(rk.GetValue("devicePassword").ToString()));
            Assert.Equal(13, rk.GetValue("autoSendInfoHour"));
            Assert.Equal(-1, rk.GetValue("autoSendInfoHour2"));
            rk.Close();
            Assert.Equal("1001", DBInterface.selectTableContents(lp, "hsas_device", "id").Single()["id"]);
        }

        [Fact]
        public void SettingsWithEmptyFieldOrBadAccountSaveNothing()
        {
            var form = settingsForm("kiosk123");
            form.deviceId[0].Text = "";
            Assert.Contains("شناسه", form.saveSettings());
            Assert.Contains("نامعتبر", settingsForm("wrong").saveSettings());
            form = settingsForm("kiosk123");
            form.deviceType[0].SelectedItem = "ZKEM";
            form.deviceIP[0].Text = "127.0.0.1";
            Assert.Contains("برقرار نشد", form.saveSettings());

            RegistryKey rk = AttendanceSystemInterface.getRegistryKey(lp, false);
            // None of the failed saves was stored: auto-send is still 0 although every form had it
            // checked, and hsas_device is still empty.
            Assert.Equal(0, rk.GetValue("autoSendInfo2Server"));
            rk.Close();
            Assert.Empty(DBInterface.selectTableContents(lp, "hsas_device", "id"));
        }

        [Fact]
        public void SendTodayInfoStoresMappedPunchesOfTheChosenTime()
        {
            // punches of today that are already past at any hour
            DateTime today = DateTime.Today, at = today.AddTicks((DateTime.Now - today).Ticks / 2);
            // at lies halfway between midnight and now, so it falls today and is already past
            // whenever the test runs; at 10:00 it is 05:00. The rows are 501, 502 and 999 at that
            // time, plus 501 again yesterday.
            DBInterface.replaceTableContents(lp, "hsas_traffic", "userId, datetime, inOutType, verifyMethod", new[] {
                punch("501", at), punch("502", at), punch("999", at), punch("501", today.AddDays(-1))
            });

            // The last argument limits the send to user 502.
            AttendanceSystemInterface.beginSendInfoToServer(null, lp, false, today, DateTime.Now, new[] { "502" });
            Assert.Equal(new[] { "502" }, sitePunches().Select(p => (string)p["userId"]));

            // 999 has no user map on the site; yesterday's punch is out of range
            AttendanceSystemInterface.beginSendInfoToServer(null, lp, false, today, DateTime.Now);
            // After the unrestricted send the site holds one punch for 501 and one for 502, not a
            // second one for 502.
            Assert.Equal(new[] { "501", "502" }, sitePunches().Select(p => (string)p["userId"]).OrderBy(u => u));
        }

        [Fact]
        public void DeviceFailureSendsNothingAndSchedulesRetry()
        {
            RegistryKey rk = AttendanceSystemInterface.getRegistryKey(lp, true);
            rk.SetValue("deviceType", "ZKEM");
            rk.SetValue("ZKDeviceIP", "127.0.0.1");
            rk.SetValue("ZKDevicePort", 9403, RegistryValueKind.DWord);
            rk.Close();

            AttendanceSystemInterface.beginSendInfoToServer(null, lp, false, DateTime.Today, DateTime.Now);

            // The retry thread is kept in a private static field, which is read here by
            // reflection. The thread is interrupted and the field cleared, so no pending retry is
            // left for later tests.
            FieldInfo retry = typeof(AttendanceSystemInterface).GetField("retrySendInfoThread", BindingFlags.NonPublic | BindingFlags.Static);
            Thread t = (Thread)retry.GetValue(null);
            Assert.NotNull(t);
            t.Interrupt();   // the retry waits 30 minutes; end it
            retry.SetValue(null, null);
            Assert.Empty(sitePunches());
        }

        [Fact]
        public void SyncFillsClassesStudentsAndUserMaps()
        {
            // Seeds a student and a class that the site does not have; the assertions below expect
            // both to be gone after the sync.
            DBInterface.replaceTableContents(lp, "hsms_student", "stdno, classId", new[] { new Dictionary<string, object> { { "stdno", "13999" }, { "classId", 99 } } });
            DBInterface.replaceTableContents(lp, "hsms_class", "id, name", new[] { new Dictionary<string, object> { { "id", 99 }, { "name", "old" } } });
            // the fixture initialized this profile on its own
            Assert.False(AttendanceSystemInterface.isSynchronizing(lp));

            // The assertions read the tables as soon as this call returns, so the sync must be
            // finished by then.
            Assert.True(AttendanceSystemInterface.beginSyncInfoWithServer(lp, null, false));

            Assert.Equal(new[] { "11", "12" }, DBInterface.selectTableContents(lp, "hsms_class", "id").Select(r => r["id"].ToString()).OrderBy(x => x));
            Assert.Equal(new[] { "14001", "14002" }, DBInterface.selectTableContents(lp, "hsms_student", "stdno").Select(r => r["stdno"].ToString()).OrderBy(x => x));
            Assert.Equal(2, DBInterface.selectTableContents(lp, "hsas_userMap", "userId").Length);
            // 14001 has a photo ticket on the site (images/14001.png), 14002 none
            Assert.Equal(new[] { true, false }, DBInterface.selectTableContents(lp, "hsms_student", "stdno, photo").OrderBy(r => r["stdno"]).Select(r => r["photo"] is byte[]));
        }
    }
}

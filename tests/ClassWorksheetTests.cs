/*
 * Tests the class-worksheet sync and send against the stub site on port 9610. The site's worksheet
 * handler checks the interface password, returns the classes and students from worksheet.json, and
 * answers a send with the number of records it received. The fixture writes that file with the
 * password "secret", and each test's constructor stores the same password, encrypted, in the
 * profile's registry key so that requests are accepted.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using TaltaDex;
using Xunit;

namespace Tests
{
    /// <summary>The site stand-in on 127.0.0.1:9610 with its own data folder, and a profile pointing at it.</summary>
    public class ClassWorksheetSite : SiteStandIn
    {
        public readonly LauncherProfile lp = new LauncherProfile(9600, "96", "cwi-test", "http://127.0.0.1:9610");

        public ClassWorksheetSite() : base(9610)
        {
            DBInterface.initialize(lp);
            ClassWorksheetInterface.initialize(lp);
            File.WriteAllText(Path.Combine(dataDir, "worksheet.json"), @"{""interfacePassword"": ""secret"",
                ""classes"": [{""id"": 101, ""name"": ""A""}, {""id"": 102, ""name"": ""B""}],
                ""students"": [{""stdno"": ""1001"", ""firstName"": ""Ali"", ""lastName"": ""R"", ""fatherName"": ""H"", ""nationalCode"": ""1"", ""classId"": 101}]}");
        }

        public override void Dispose()
        {
            // The send threads are stopped before the site goes down and before the HSMS key is
            // deleted.
            ClassWorksheetInterface.stopSendInfoTimeThread(lp, -1);
            ClassWorksheetInterface.stopSendFirstClassInfoTimeThread(lp);
            base.Dispose();
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"Software\Selvotor\Hamkelasi\HSMS" + lp.index, false);
        }
    }

    public class ClassWorksheetTests : IClassFixture<ClassWorksheetSite>
    {
        private readonly LauncherProfile lp;

        public ClassWorksheetTests(ClassWorksheetSite site)
        {
            lp = site.lp;
            // This runs before each test, so a test that changed the password cannot affect the
            // next one.
            setPassword("secret");
        }

        private void setPassword(string password)
        {
            using (var rk = ClassWorksheetInterface.getRegistryKey(lp, true))
                rk.SetValue("interfacePassword", SymmetricEncryption.encrypt(password));
        }

        /// <summary>
        /// Each array holds stdno, classHour and recordDatetime in that order; class, course,
        /// teacher and status are the same for every row.
        /// </summary>
        private void keepRecords(params object[][] records)
        {
            DBInterface.replaceTableContents(lp, "hsms_worksheet", "classId, courseId, teacherId, stdno, classHour, status, recordDatetime",
                records.Select(r => new Dictionary<string, object> { { "classId", 101 }, { "courseId", 11 }, { "teacherId", 1 }, { "stdno", r[0] },
                    { "classHour", r[1] }, { "status", "absent" }, { "recordDatetime", r[2] } }).ToArray(), true);
        }

        /// <summary>
        /// Drops the fraction of the current second before subtracting: at 10:15:42.730,
        /// secondsAgo(3) gives 10:15:39.
        /// </summary>
        private static DateTime secondsAgo(int seconds)
        {
            DateTime n = DateTime.Now;
            return new DateTime(n.Year, n.Month, n.Day, n.Hour, n.Minute, n.Second).AddSeconds(-seconds);
        }

        [Fact]
        public void SyncReplacesHsmsTables()
        {
            DBInterface.replaceTableContents(lp, "hsms_class", "id, name", new[] { new Dictionary<string, object> { { "id", 999 }, { "name", "old" } } });
            // The local student row carries a photo that the site's student data has no field for.
            // After the sync the photo is expected to remain, while class 999 is replaced by the
            // site's 101 and 102.
            DBInterface.replaceTableContents(lp, "hsms_student", "stdno, photo", new[] { new Dictionary<string, object> { { "stdno", "1001" }, { "photo", new byte[] { 7 } } } });

            Assert.True(ClassWorksheetInterface.beginSyncInfoWithServer(lp, null, false));

            Assert.Equal(new[] { "101", "102" }, DBInterface.selectTableContents(lp, "hsms_class", "id").Select(r => r["id"].ToString()).OrderBy(s => s));
            Assert.Equal(new byte[] { 7 }, DBInterface.selectTableContents(lp, "hsms_student", "photo").Single()["photo"]);
        }

        [Fact]
        public void SendCountsRecordsBetweenTimesThenOnlyNewOnes()
        {
            keepRecords(new object[] { "1001", 1, secondsAgo(3) }, new object[] { "1002", 2, secondsAgo(2) }, new object[] { "1001", 1, DateTime.Now.AddDays(-3) });
            // Two of the three records fall within the last day; the record from three days ago is
            // left out, so the site reports 2.
            Assert.Equal(2, ClassWorksheetInterface.beginSendInfoToServer(null, lp, false, DateTime.Now.AddDays(-1), DateTime.Now));

            // all new info: only what was kept after lastSendInfoDatetime
            Thread.Sleep(1100);
            // After the wait of over a second, the new record's whole-second time is later than
            // the previous send, so the send with no range (null, null) counts only this record.
            DBInterface.replaceTableContents(lp, "hsms_worksheet", "stdno, classHour, recordDatetime",
                new[] { new Dictionary<string, object> { { "stdno", "1003" }, { "classHour", 3 }, { "recordDatetime", secondsAgo(0) } } });
            Assert.Equal(1, ClassWorksheetInterface.beginSendInfoToServer(null, lp, false, null, null));
        }

        [Fact]
        public void FirstClassSendTakesOnlyTodaysFirstHour()
        {
            keepRecords(new object[] { "1001", 1, secondsAgo(1) }, new object[] { "1002", 1, secondsAgo(1) }, new object[] { "1003", 2, secondsAgo(1) },
                new object[] { "1001", 1, DateTime.Now.AddDays(-1) });
            // Today's records with classHour 1 are 1001 and 1002. 1003 is in hour 2 and the other
            // 1001 is from yesterday, so the count is 2.
            Assert.Equal(2, ClassWorksheetInterface.beginSendInfoToServer(null, lp, false, DateTime.Today, DateTime.Now, true));
        }
    }
}

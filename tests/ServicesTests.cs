/*
 * A shared fixture starts the site process on port 9710 with buffet, food and library data files,
 * each behind the password 1234. It points a profile at that process, then initializes the
 * database and the three service interfaces after clearing their registry settings. Tests save
 * settings, sync each service and compare the local list ids with the data files. A wrong password
 * must surface the site's own error text as the exception message. Dispose stops each service's
 * sync thread before the process is stopped.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Microsoft.Win32;
using TaltaDex;
using Xunit;

namespace Tests
{
    /// <summary>The site stand-in on 127.0.0.1:9710 with buffet, food and library data, and a profile pointing at it.</summary>
    public class ServicesSite : SiteStandIn
    {
        public readonly LauncherProfile lp = new LauncherProfile(9700, "97", "services-test", "http://127.0.0.1:9710");

        public ServicesSite() : base(9710)
        {
            File.WriteAllText(Path.Combine(dataDir, "buffet.json"), @"{""password"": ""1234"", ""kiosks"": [{""id"": 1, ""name"": ""K1""}, {""id"": 2, ""name"": ""K2""}]}");
            File.WriteAllText(Path.Combine(dataDir, "food.json"), @"{""password"": ""1234"", ""organizations"": [{""id"": 5, ""name"": ""O5""}]}");
            File.WriteAllText(Path.Combine(dataDir, "library.json"), @"{""password"": ""1234"", ""pools"": [{""id"": 3, ""name"": ""P3""}, {""id"": 4, ""name"": ""P4""}]}");
            DBInterface.initialize(lp);
            // Settings left for these services under this profile's index are deleted before the
            // interfaces initialize; false makes a missing key no error.
            foreach (string code in new[] { "HBFTS", "HFPS", "HLIBS" })
                Registry.CurrentUser.DeleteSubKeyTree("Software\\Selvotor\\Hamkelasi\\" + code + lp.index, false);
            BuffetSystemInterface.initialize(lp);
            FoodAutomationSystemInterface.initialize(lp);
            LibrarySystemInterface.initialize(lp);
        }

        public override void Dispose()
        {
            // The sync threads are stopped first, because base.Dispose kills the site process and
            // deletes its data folder.
            BuffetSystemInterface.stopSyncInfoTimeThread(lp, -1);
            FoodAutomationSystemInterface.stopSyncInfoTimeThread(lp, -1);
            LibrarySystemInterface.stopSyncInfoTimeThread(lp, -1);
            base.Dispose();
        }
    }

    public class ServicesTests : IClassFixture<ServicesSite>
    {
        private readonly LauncherProfile lp;

        public ServicesTests(ServicesSite site)
        {
            lp = site.lp;
        }

        [Fact]
        public void SyncReplacesEachLocalList()
        {
            var expected = new[] {
                Tuple.Create(BuffetSystemInterface.service, new[] { 1, 2 }),
                Tuple.Create(FoodAutomationSystemInterface.service, new[] { 5 }),
                Tuple.Create(LibrarySystemInterface.service, new[] { 3, 4 }) };
            foreach (var e in expected)
            {
                e.Item1.saveSettings(lp, "1234", 0, false, 0, 0);
                Assert.True(e.Item1.beginSyncInfoWithServer(lp, null, false));
                // The ids are sorted before comparing, so the order the server returns them in
                // does not matter, but the set must match the data file exactly.
                Assert.Equal(e.Item2, e.Item1.getList(lp).Select(r => Convert.ToInt32(r["id"])).OrderBy(i => i));
            }
        }

        [Fact]
        public void WrongPasswordGivesTheSiteError()
        {
            LibrarySystemInterface.service.saveSettings(lp, "wrong", 0, false, 0, 0);
            Exception ex = Assert.Throws<Exception>(() => LibrarySystemInterface.service.syncInfoWithServer(lp));
            // The same request is sent straight to the site, and the expected message is
            // everything after "&error=", which skips its 7 characters.
            string reply = new WebClient { Encoding = Encoding.UTF8 }.DownloadString(lp.url + "/library.lsi?password=wrong&action=syncInfo");
            Assert.Equal(reply.Substring(reply.IndexOf("&error=") + 7), ex.Message);
        }
    }
}

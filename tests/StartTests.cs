/*
 * Exercises the launcher's profile storage in the current user's registry and the built-in HTTP
 * file server. A profile is stored as values whose names carry a slot suffix, empty for the first
 * profile and the number for later ones, plus one subkey per service code with the same suffix.
 * Each test writes registry data or files, runs the launcher against them and checks the result. A
 * finally block then restores the key, the environment or the temp folders, so later tests and
 * existing profiles find them as before.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using Microsoft.Win32;
using TaltaDex;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void RemovingAProfileMovesTheNextOneDownWithItsSubkeys()
        {
            string[] codes = { "HSAS", "HSMS", "HBFTS", "HFPS", "HLIBS", "HOMRS" }, values = { "appHomepageURL", "profileName", "profileId" };
            Func<RegistryKey> key = () => Registry.CurrentUser.CreateSubKey(@"Software\Selvotor\Hamkelasi");
            // slot(1) is "" and slot(2) is "2", so the first profile's names carry no suffix.
            Func<int, string> slot = i => i > 1 ? i.ToString() : "";
            int n = 1;
            using (RegistryKey rk = key())
            {
                // three profiles after the stored ones
                while (rk.GetValue("profileName" + slot(n)) != null)
                    n++;
                // n ends at the first free slot: with two stored profiles n becomes 3, and the
                // test writes slots 3, 4 and 5.
                for (int i = 0; i < 3; i++)
                {
                    rk.SetValue(values[0] + slot(n + i), "http://127.0.0.1:939" + i);
                    rk.SetValue(values[1] + slot(n + i), "p" + i);
                    rk.SetValue(values[2] + slot(n + i), 9390 + i, RegistryValueKind.DWord);
                    foreach (string code in codes)
                        using (RegistryKey sub = rk.CreateSubKey(code + slot(n + i)))
                            sub.SetValue("p", i);
                }
            }
            try
            {
                Launcher.reloadProfiles();
                // Index n in the zero-based list is slot n+1, the middle one of the three added
                // profiles.
                Assert.True(Launcher.removeProfile(Launcher.getProfiles()[n]));
                using (RegistryKey rk = key())
                {
                    // The third profile (p2, 9392) has moved down into slot n+1; the values are
                    // compared in the order of the values array.
                    Assert.Equal(new object[] { "http://127.0.0.1:9392", "p2", 9392 }, values.Select(v => rk.GetValue(v + slot(n + 1))));
                    Assert.Null(rk.GetValue(values[1] + slot(n + 2)));
                    foreach (string code in codes)
                    {
                        using (RegistryKey sub = rk.OpenSubKey(code + slot(n + 1)))
                            Assert.Equal(2, sub.GetValue("p"));
                        // Each service subkey moved down with its profile, and the old last slot
                        // is gone.
                        Assert.Null(rk.OpenSubKey(code + slot(n + 2)));
                    }
                }
            }
            finally
            {
                // Deleting with false does not throw for slots the launcher has already removed.
                using (RegistryKey rk = key())
                    for (int i = 0; i < 3; i++)
                    {
                        foreach (string v in values)
                            rk.DeleteValue(v + slot(n + i), false);
                        foreach (string code in codes)
                            rk.DeleteSubKeyTree(code + slot(n + i), false);
                    }
            }
        }

        [Fact]
        public void OldSingleAddressBecomesTheFirstProfile()
        {
            // Mono ends every handle of a key when one is closed: each step opens its own.
            Func<RegistryKey> key = () => Registry.CurrentUser.CreateSubKey(@"Software\Selvotor\Hamkelasi");
            // Every existing value is kept here so the finally block can put the key back as it
            // was.
            Dictionary<string, object> saved;
            using (RegistryKey rk = key())
            {
                // a key from before profiles: no profile, only the one address
                saved = rk.GetValueNames().ToDictionary(n => n, n => rk.GetValue(n));
                foreach (string n in saved.Keys)
                    rk.DeleteValue(n);
                rk.SetValue("appHomepageURL", "http://127.0.0.1:9388");
            }
            // a new profile registers the device COM library with regsvr32, as start.sh finds it
            string bin = Path.GetDirectoryName(typeof(StartTests).Assembly.Location), path = Environment.GetEnvironmentVariable("PATH");
            // The stubs bin folder is put first on PATH, joined with ':' as on Unix, so regsvr32
            // is found there.
            Environment.SetEnvironmentVariable("PATH", Path.GetFullPath(Path.Combine(bin, "..", "..", "stubs", "bin")) + ":" + path);
            try
            {
                Launcher.reloadProfiles();
                // With only appHomepageURL present, reloading yields exactly one profile with that
                // address and writes a fixed default profileName into the key.
                Assert.Equal("http://127.0.0.1:9388", Launcher.getProfiles().Single().url);
                using (RegistryKey rk = key())
                    Assert.Equal("پروفایل اصلی", rk.GetValue("profileName"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
                using (RegistryKey rk = key())
                {
                    // The launcher added values that were not there before, so all values are
                    // cleared before the saved ones are written back.
                    foreach (string n in rk.GetValueNames())
                        rk.DeleteValue(n);
                    foreach (var v in saved)
                        rk.SetValue(v.Key, v.Value);
                }
            }
        }

        [Fact]
        public void MelviviaServerServesRALTEBEXFiles()
        {
            // RALTEBEXHandler looks in ..\..\RALTEBEX from the working folder.
            string root = Path.Combine(Path.GetTempPath(), "taltadex-raltebex-" + Guid.NewGuid().ToString("N"));
            // work is two levels below root, so ..\..\RALTEBEX from it resolves to root/RALTEBEX.
            string work = Path.Combine(root, "a", "b");
            Directory.CreateDirectory(work);
            Directory.CreateDirectory(Path.Combine(root, "RALTEBEX", "pages"));
            File.WriteAllText(Path.Combine(root, "RALTEBEX", "pages", "kiosk.html"), "<p>kiosk</p>");
            string cwd = Environment.CurrentDirectory;
            // This is set before the server starts, because file lookup is relative to the working
            // folder.
            Environment.CurrentDirectory = work;
            try
            {
                MelviviaServer.initialize(9381);
                Assert.Equal(9381, MelviviaServer.getListeningPortNumber());
                string found = get("/pages/kiosk.html");
                Assert.StartsWith("HTTP/1.1 200 OK", found);
                Assert.EndsWith("<p>kiosk</p>", found);
                // a file that another reader holds open is served too
                using (File.OpenRead(Path.Combine(root, "RALTEBEX", "pages", "kiosk.html")))
                    Assert.StartsWith("HTTP/1.1 200 OK", get("/pages/kiosk.html"));
                Assert.StartsWith("HTTP/1.1 404 Not Found", get("/pages/missing.html"));
            }
            finally
            {
                // Stopping frees port 9381, and the working folder is restored before root, which
                // contains it, is deleted.
                MelviviaServer.stop();
                Environment.CurrentDirectory = cwd;
                Directory.Delete(root, true);
            }
        }

        /// <summary>
        /// Sends a raw HTTP/1.1 GET with Connection: close to port 9381 and reads until the server
        /// closes the stream. The result holds the status line, headers and body in one string,
        /// which is why callers check the status with StartsWith and the body with EndsWith.
        /// </summary>
        private static string get(string path)
        {
            using (TcpClient client = new TcpClient("127.0.0.1", 9381))
            {
                NetworkStream stream = client.GetStream();
                byte[] request = Encoding.ASCII.GetBytes("GET " + path + " HTTP/1.1\r\nHost: 127.0.0.1\r\nConnection: close\r\n\r\n");
                stream.Write(request, 0, request.Length);
                using (StreamReader reader = new StreamReader(stream))
                    return reader.ReadToEnd();
            }
        }
    }
}

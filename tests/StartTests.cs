using System;
using System.IO;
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
        public void IniParserGivesNullForAbsentKey()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "[LauncherSettings]\nport = 9380\n; comment=1\n");
            var parser = new IniParser(path);
            Assert.Equal("9380", parser.GetSetting("launchersettings", "PORT"));
            Assert.Null(parser.GetSetting("LauncherSettings", "comment"));
            Assert.Null(parser.GetSetting("DBSettings", "port"));
            File.Delete(path);
        }

        [Fact]
        public void SymmetricEncryptionRoundTrips()
        {
            Assert.Equal("رمز 123", SymmetricEncryption.decrypt(SymmetricEncryption.encrypt("رمز 123")));
            Assert.NotEqual("رمز 123", SymmetricEncryption.encrypt("رمز 123"));
            Assert.Equal("", SymmetricEncryption.decrypt(""));
        }

        [Fact]
        public void RenameSubKeyMovesValuesAndSubkeys()
        {
            using (RegistryKey parent = Registry.CurrentUser.CreateSubKey(@"Software\TaltaDexTests\Rename"))
            {
                using (RegistryKey old = parent.CreateSubKey("HSAS3"))
                using (RegistryKey sub = old.CreateSubKey("inner"))
                {
                    old.SetValue("numDevices", 2, RegistryValueKind.DWord);
                    sub.SetValue("x", "y");
                }
                using (RegistryKey stale = parent.CreateSubKey("HSAS2"))
                    stale.SetValue("stale", 1);

                RegistryUtil.RenameSubKey(parent, "HSAS3", "HSAS2");

                Assert.Null(parent.OpenSubKey("HSAS3"));
                using (RegistryKey moved = parent.OpenSubKey("HSAS2"))
                {
                    Assert.Equal(2, moved.GetValue("numDevices"));
                    Assert.Null(moved.GetValue("stale"));
                    using (RegistryKey inner = moved.OpenSubKey("inner"))
                        Assert.Equal("y", inner.GetValue("x"));
                }
            }
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\TaltaDexTests\Rename");
        }

        [Fact]
        public void MelviviaServerServesRALTEBEXFilesAndTakesCommands()
        {
            // RALTEBEXHandler looks in ..\..\RALTEBEX from the working folder.
            string root = Path.Combine(Path.GetTempPath(), "taltadex-i3-" + Guid.NewGuid().ToString("N"));
            string work = Path.Combine(root, "a", "b");
            Directory.CreateDirectory(work);
            Directory.CreateDirectory(Path.Combine(root, "RALTEBEX", "pages"));
            File.WriteAllText(Path.Combine(root, "RALTEBEX", "pages", "kiosk.html"), "<p>kiosk</p>");
            string cwd = Environment.CurrentDirectory;
            Environment.CurrentDirectory = work;
            try
            {
                MelviviaServer.initialize(9381);
                Assert.Equal(9381, MelviviaServer.getListeningPortNumber());
                string found = get("/pages/kiosk.html");
                Assert.StartsWith("HTTP/1.1 200 OK", found);
                Assert.EndsWith("<p>kiosk</p>", found);
                Assert.StartsWith("HTTP/1.1 404 Not Found", get("/pages/missing.html"));
                // A command is read and the connection closed; without a main window nothing acts.
                MelviviaServer.passCommandToAnotherRunningApp("{\"action\": \"syncBuffet\", \"showUI\": true}");
            }
            finally
            {
                MelviviaServer.stop();
                Environment.CurrentDirectory = cwd;
                Directory.Delete(root, true);
            }
        }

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

using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using TaltaDex;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Attendance devices against the `device` stand-in (127.0.0.1:9520); the school site's
    /// device.adi is caught on 127.0.0.1:9521.
    /// </summary>
    [Collection("Hamkelasi key")]
    public class DeviceTests : IDisposable
    {
        const int DevicePort = 9520, SitePort = 9521, DeadPort = 9522;
        static readonly DateTime Today = DateTime.Today;
        readonly string file = Path.GetTempFileName();
        readonly TcpListener device;
        readonly HttpListener site = new HttpListener();
        readonly BlockingCollection<Dictionary<string, string>> posts = new BlockingCollection<Dictionary<string, string>>();
        readonly LauncherProfile lp = new LauncherProfile(950, "95", "test95", "http://127.0.0.1:" + SitePort);

        public DeviceTests()
        {
            File.WriteAllText(file, Punch(Today.AddHours(-1), "1001 1 1") + Punch(Today.AddHours(7.5), "1002 0 1")
                + Punch(Today.AddHours(7.75), "1003 0 -") + Punch(Today.AddHours(13), "1001 1 1"));
            device = Stubs.Device.Start(DevicePort, file);
            site.Prefixes.Add("http://127.0.0.1:" + SitePort + "/");
            site.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext ctx = site.GetContext();
                        posts.Add(new StreamReader(ctx.Request.InputStream).ReadToEnd().Split('&').Select(kv => kv.Split(new[] { '=' }, 2))
                            .ToDictionary(kv => kv[0], kv => WebUtility.UrlDecode(kv[1])));
                        byte[] ok = Encoding.UTF8.GetBytes("result=OK");
                        ctx.Response.OutputStream.Write(ok, 0, ok.Length);
                        ctx.Response.Close();
                    }
                }
                catch { }
            }) { IsBackground = true }.Start();
            Registry.CurrentUser.CreateSubKey(@"Software\Selvotor\Hamkelasi").SetValue("appHomepageURL" + lp.index, lp.url);
            Registry.CurrentUser.DeleteSubKeyTree(AttendanceSystemInterface.getRegistryKeyPath(lp), false);
        }

        public void Dispose()
        {
            for (int i = 0; i < 3; i++)
                AttendanceSystemInterface.stopDeviceListenerThread(lp, i);
            device.Stop();
            site.Close();
            File.Delete(file);
            Registry.CurrentUser.DeleteSubKeyTree(AttendanceSystemInterface.getRegistryKeyPath(lp), false);
        }

        static string Punch(DateTime t, string rest)
        {
            return t.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + " " + rest + "\n";
        }

        RegistryKey Settings(int numDevices)
        {
            RegistryKey rk = Registry.CurrentUser.CreateSubKey(AttendanceSystemInterface.getRegistryKeyPath(lp));
            rk.SetValue("numDevices", numDevices, RegistryValueKind.DWord);
            for (int i = 0; i < numDevices; i++)
            {
                string de = i > 0 ? (i + 1) + "" : "";
                rk.SetValue("deviceId" + de, "dev" + i);
                rk.SetValue("deviceUsername" + de, "user");
                rk.SetValue("devicePassword" + de, SymmetricEncryption.encrypt("pass"));
            }
            return rk;
        }

        [Fact]
        public void SendInfoCarriesEachDeviceTypesPunchesBetweenFromAndTo()
        {
            RegistryKey rk = Settings(6);
            string[][] types = { new[] { "BioStar", "BS" }, new[] { "BioStar2", "BS" }, new[] { "ZKEM", "ZK" }, new[] { "Elm-o-sanat", "EOS" }, new[] { "Madakto", "Madakto" }, new[] { "Tiam", "Tiam" } };
            for (int i = 0; i < types.Length; i++)
            {
                string de = i > 0 ? (i + 1) + "" : "";
                rk.SetValue("deviceType" + de, types[i][0]);
                rk.SetValue("BSDeviceId" + de, "127.0.0.1:" + DevicePort);
                rk.SetValue(types[i][1] + "DeviceIP" + de, "127.0.0.1");
                rk.SetValue(types[i][1] + "DevicePort" + de, DevicePort, RegistryValueKind.DWord);
            }
            rk.Close();
            AttendanceSystemInterface.initialize(lp);

            AttendanceSystemInterface.beginSendInfoToServer(null, lp, false, Today, Today.AddHours(12));

            Dictionary<string, string> post;
            Assert.True(posts.TryTake(out post, 10000));
            for (int i = 0; i < types.Length; i++)
            {
                string[] traffic = post["trafficInfo" + (i > 0 ? (i + 1) + "" : "")].Split(',');
                Assert.Equal(2, traffic.Length);
                Assert.EndsWith("07:30:00|1002|0|1", traffic[0]);
                Assert.EndsWith("07:45:00|1003|0|NULL", traffic[1]);
            }
        }

        [Fact]
        public void DeviceNotRunning()
        {
            // readDeviceRecords turns a null log into the device-failure message.
            Assert.Null(new EOS("127.0.0.1", DeadPort, true).readLog(-1, Today, DateTime.Now));
            // the listener retries on this throw
            Assert.ThrowsAny<Exception>(() => new ZKSDK("127.0.0.1", DeadPort, true, true, null, null));
        }

        [Fact]
        public void ListenerPostsEachNewPunchToTheSite()
        {
            RegistryKey rk = Settings(1);
            rk.SetValue("deviceType", "ZKEM");
            rk.SetValue("RealTimeAttendanceCheck", "1");
            rk.SetValue("ZKDeviceIP", "127.0.0.1");
            rk.SetValue("ZKDevicePort", DevicePort, RegistryValueKind.DWord);
            rk.Close();
            AttendanceSystemInterface.initialize(lp);
            FieldInfo pListeners = typeof(AttendanceSystemInterface).GetField("pDeviceListenerInterface", BindingFlags.NonPublic | BindingFlags.Static);
            FieldInfo adi = typeof(AttendanceDeviceListener).GetField("adi", BindingFlags.NonPublic | BindingFlags.Instance);
            object listener = ((IDictionary)pListeners.GetValue(null))[lp.id + "_0"];
            for (int i = 0; i < 100 && adi.GetValue(listener) == null; i++)
                Thread.Sleep(100);

            File.AppendAllText(file, Punch(DateTime.Now, "1004 0 1"));

            Dictionary<string, string> post;
            Assert.True(posts.TryTake(out post, 10000));
            Assert.Equal("true", post["isIndividualAttendance"]);
            Assert.EndsWith("|1004|0|1", post["trafficInfo"]);
            Assert.Equal("dev0", post["deviceId"]);
            Assert.Equal("pass", post["devicePassword"]);
        }
    }
}

/*
 * Runs one background thread per configured device. The thread waits for the profile settings and
 * registry key, and when real-time checking is enabled and the device type is ZKEM, it keeps
 * trying to build a ZKSDK connection, then parks until stop is requested. The ZKSDK object
 * receives this instance. The callbacks below report connection changes as tray balloon tips,
 * reconnect after a drop, and send each attendance record to the server with retries. isStopping
 * is shared by the worker, the reconnect task and stop, and stop interrupts the worker's sleeps
 * and disconnects the device.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace TaltaDex
{
    internal class AttendanceDeviceListener : AttendanceSystemInterface
    {
        private LauncherProfile lp;
        private AttendanceDeviceInterface adi;
        private string deviceIP, deviceId, deviceUsername, devicePassword;
        private int devicePort;
        private bool isStopping;
        private Thread t;

        public AttendanceDeviceListener(LauncherProfile lp,int deviceNum)
        {
            this.lp = lp;
            t = new Thread(new ThreadStart(delegate ()
            {
                Microsoft.Win32.RegistryKey rk = null;
				try
				{
                    // Chooses the registry name suffix: device 0 uses bare names such as
                    // "deviceId", device 1 uses "deviceId2" and device 2 uses "deviceId3".
                    string index = (deviceNum > 0) ? (deviceNum + 1)+"" : "";
                    while (!AttendanceSystemInterface.loadSettings(lp) && !isStopping) Thread.Sleep(30000);
                    while ((rk = AttendanceSystemInterface.getRegistryKey(lp)) == null && !isStopping) Thread.Sleep(30000);
                    // With any other flag or device type, the thread ends without connecting.
                    if ((rk.GetValue("RealTimeAttendanceCheck" + index) + "") == "1" && "ZKEM".Equals(rk.GetValue("deviceType" + index)))
                    {
                        deviceId = rk.GetValue("deviceId" + index).ToString();
                        deviceUsername = rk.GetValue("deviceUsername" + index).ToString();
                        devicePassword = rk.GetValue("devicePassword" + index).ToString();

                        JObject zkConfig = null;
                        try
                        {
							// A missing or malformed config leaves zkConfig null, and it is passed
							// on as is.
							zkConfig = JObject.Parse(rk.GetValue("ZKDeviceConfig" + index).ToString());
						}
						catch 
                        {
						}

                        while (!isStopping)
                        {
                            try
                            {
                                // deviceIP and devicePort are assigned while the arguments are
                                // evaluated, before ZKSDK is built, so later messages and
                                // reconnects use them; any failure is retried every minute.
                                adi = new ZKSDK(deviceIP = rk.GetValue("ZKDeviceIP" + index).ToString(), devicePort = int.Parse(rk.GetValue("ZKDevicePort" + index).ToString()), true, true, zkConfig, this);
                                break;
                            }
                            catch
                            {
                                Thread.Sleep(60000);
                            }
                        }
                        rk.Close();
                        rk = null;
                        while (!isStopping)
                        {
                            // Keeps the thread alive after setup. An Interrupt from stop throws
                            // out of the sleep, the exception is swallowed, and the loop then sees
                            // isStopping.
                            try { Thread.Sleep(System.Threading.Timeout.Infinite); } catch { }
                        }
                    }
                }
                catch (Exception e)
                {
                    onError(e);
                    AttendanceSystemInterface.log2reg(lp, e.Message);
                }
                finally
				{
					// Closes the key only when an exception skipped the earlier close.
					if (rk != null) rk.Close();
				}
            }));
        }
        public void start()
        {
            isStopping = false;
            // A Thread can be started only once, so a second call to start throws.
            t.Start();
        }
        public void stop()
        {
            try
            {
                isStopping = true;
                // The interrupt breaks the worker out of whichever 30-second, 60-second or
                // infinite sleep it is in.
                t.Interrupt();
                if (adi != null) adi.disconnect();
            }
            catch (Exception e) { onError(e); }
        }
        public void onError(Exception ex, string title = null)
        {
            onError(ex.Message, title);
        }
        public void onError(string message, string title = null)
        {
            onMessage(message, title != null ? title : "خطا", ToolTipIcon.Error);
        }
        public void onMessage(string message, string title = null, ToolTipIcon icon = ToolTipIcon.Info, int timeoutSecs = 30)
        {
            Program.showBalloonTip(timeoutSecs, title, message, icon);
        }
        public void onDeviceConnected()
        {
            onMessage($"اتصال با دستگاه {deviceIP} برقرار شد", lp.name);
        }
        public void onDeviceDisconnected()
        {
            // stop disconnects the device itself, so that disconnect is neither reported nor
            // retried.
            if (isStopping) return;
            onError($"اتصال با دستگاه {deviceIP} قطع شد", $"خطا ({lp.name})");
            Task.Run(() =>
            {
                // Up to ten reconnect attempts, one minute apart, until stop is requested.
                for (byte i = 0; i < 10; i++)
                {
                    Thread.Sleep(60000);
                    if (isStopping) return;
                    if (adi.connect(deviceIP, devicePort, false)) return;
                }
                onError($"اتصال با دستگاه {deviceIP} قطع شد", $"خطا ({lp.name})");
            });
        }
        public void onNewAttendanceRecord(string enrollNumber, long epochTime, string inoutType, string verifyMethod)
        {
            // epochTime is Unix seconds converted to a UTC DateTime. trafficInfo then joins a
            // Persian-calendar timestamp of the form year/MM/dd HH:mm:ss with the enroll number,
            // the in/out type and the verify method, separated by "|". For example, enroll "12",
            // type "0" and no method end in "|12|0|NULL".
            DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(epochTime);
            PersianCalendar pc = new PersianCalendar();
            // The stored password is decrypted before it is sent.
            Dictionary<string, string> vars = new Dictionary<string, string>()
            {
                {"deviceId", deviceId },
                {"deviceUsername", deviceUsername },
                {"devicePassword", SymmetricEncryption.decrypt(devicePassword) },
                {"isSchool", "1" },
                {"trafficInfo", string.Format("{0}/{1:00}/{2:00} {3:00}:{4:00}:{5:00}|{6}|{7}|{8}",pc.GetYear(dt),pc.GetMonth(dt),pc.GetDayOfMonth(dt),pc.GetHour(dt),pc.GetMinute(dt),pc.GetSecond(dt),enrollNumber,inoutType,verifyMethod ?? "NULL") },
                {"isIndividualAttendance", "true" }
            };
            Task.Run(() =>
            {
                // Makes up to six attempts, and a reply whose result is "OK" stops at once. Any
                // other outcome is reported and followed by a wait of 10 s times the attempt
                // number (10, 20 … 60 s), about 3.5 minutes in all.
                for (byte i = 1; i <= 6; i++)
                {
                    try
                    {
                        string value;
                        Dictionary<string, string> resp = ServiceInterface.sendInfo2Server(lp, AttendanceSystemInterface.attendanceDeviceInterfaceURI[lp.id].OriginalString,vars);
                        resp.TryGetValue("result", out value);
                        if ("OK".Equals(value)) break;
                        resp.TryGetValue("error", out value);
                        // Thrown into the catch below so that server errors and exceptions from
                        // sendInfo2Server are shown the same way; when no error text is returned,
                        // a fixed empty-reply message is used instead.
                        throw new Exception(value ?? "پاسخ بازگشتی از سرور خالی است");

                    }
                    catch (Exception ex)
                    {
                        onError(ex.Message, "خطای ارسال اطلاعات به سرور");
                    }
                    Thread.Sleep(10000 * i);
                }
            });
        }
    }
}

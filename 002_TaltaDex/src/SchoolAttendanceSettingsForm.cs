/*
 * Edits the attendance settings of a profile: up to three devices and three automatic send times.
 * loadSettings fills the controls from the registry. Saving first checks every field, then tests
 * each device connection and site account and registers virtual devices. Only after that does it
 * write the registry and restart the per-slot send timers and device listeners. Registry names for
 * the first slot have no suffix, while the second and third slots end in 2 and 3. Device addresses
 * go under a type-specific prefix, or into BSDeviceId for the BioStar types.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace TaltaDex
{
    /// <summary>
    /// Edits the HSAS values of a profile: the number of devices, each device's type, address and
    /// account on the site, and the automatic send times.
    /// </summary>
    public class SchoolAttendanceSettingsForm : DialogForm
    {
        private LauncherProfile lp;

        // registry name prefix of each device type's IP/port values; BioStar types keep "ip:port" in BSDeviceId
        private static readonly Dictionary<string, string> addressPrefix = new Dictionary<string, string>
        {
            { "Virtual", "V" }, { "ZKEM", "ZK" }, { "Elm-o-sanat", "EOS" }, { "Madakto", "Madakto" }, { "Tiam", "Tiam" }
        };

        /// <summary>
        /// The selected index is one less than the device count, so index -1 means no count has
        /// been chosen.
        /// </summary>
        private ComboBox numDevices = new ComboBox();
        /// <summary>
        /// Each array is indexed by device slot 0 to 2, and slot i's registry names end in
        /// suffix(i).
        /// </summary>
        internal ComboBox[] deviceType = new ComboBox[3];
        internal TextBox[] deviceIP = new TextBox[3];
        private TextBox[] ZKDeviceConfig = new TextBox[3];
        private CheckBox[] realTimeAttendanceCheck = new CheckBox[3];
        internal TextBox[] devicePort = new TextBox[3], deviceId = new TextBox[3], deviceUsername = new TextBox[3], devicePassword = new TextBox[3];
        internal CheckBox autoSendInfo2Server = new CheckBox();
        internal TextBox[] autoSendTime = new TextBox[3];

        public SchoolAttendanceSettingsForm(LauncherProfile lp)
            : base("تنظیمات سامانه حضور و غیاب " + lp.name, 780, 380)
        {
            this.lp = lp;

            addLabel(this, "تعداد دستگاه ها", 10);
            numDevices.DropDownStyle = ComboBoxStyle.DropDownList;
            numDevices.Items.AddRange(new object[] { "1", "2", "3" });
            place(this, numDevices, 10, 60);
            // Slot i's group box is enabled when i is less than the chosen count; choosing 2
            // (index 1) enables slots 0 and 1 and disables slot 2. Disabled slots keep their text,
            // and save ignores slots beyond the count.
            numDevices.SelectedIndexChanged += (s, e) => { for (int i = 0; i < 3; i++) deviceType[i].Parent.Enabled = i < numDevices.SelectedIndex + 1; };

            for (int i = 0; i < 3; i++)
            {
                // The groups are laid out right to left: device 1 at x 530, device 2 at 270 and
                // device 3 at 10.
                GroupBox g = new GroupBox { Text = "دستگاه " + (i + 1), Location = new Point(530 - i * 260, 40), Size = new Size(250, 260) };
                Controls.Add(g);
                int y = 20;
                addLabel(g, "نوع دستگاه", y);
                deviceType[i] = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
                deviceType[i].Items.AddRange(new object[] { "Virtual", "ZKEM", "BioStar", "BioStar2", "Elm-o-sanat", "Madakto", "Tiam" });
                place(g, deviceType[i], y, 130);
                addLabel(g, "آدرس IP", y += 28); place(g, deviceIP[i] = new TextBox(), y, 130);
                addLabel(g, "پورت", y += 28); place(g, devicePort[i] = new TextBox(), y, 130);
                addLabel(g, "تنظیمات ZK (JSON)", y += 28); place(g, ZKDeviceConfig[i] = new TextBox(), y, 130);
                place(g, realTimeAttendanceCheck[i] = new CheckBox { Text = "ارسال آنی ترددها (ZK)" }, y += 28, 130);
                addLabel(g, "شناسه دستگاه", y += 28); place(g, deviceId[i] = new TextBox(), y, 130);
                addLabel(g, "نام کاربری", y += 28); place(g, deviceUsername[i] = new TextBox(), y, 130);
                addLabel(g, "رمز عبور", y += 28); place(g, devicePassword[i] = new TextBox { UseSystemPasswordChar = true }, y, 130);
            }

            autoSendInfo2Server.Text = "ارسال خودکار اطلاعات به سرور در ساعات (hh:mm)";
            place(this, autoSendInfo2Server, 310, 300);
            for (int i = 0; i < 3; i++)
            {
                autoSendTime[i] = new TextBox { Location = new Point(300 - i * 70, 310), Width = 60 };
                Controls.Add(autoSendTime[i]);
            }

            addSaveCancelButtons(690, 600, 345, (s, e) =>
            {
                string error = saveSettings();
                if (error != null)
                    MessageBox.Show(error, "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                    Close();
            });

            loadSettings();
        }

        private static void addLabel(Control parent, string text, int y)
        {
            // Labels are placed from the parent's right edge; place puts each field 110 pixels in
            // from that edge and to the left of its label, which gives a right-to-left layout.
            parent.Controls.Add(new Label { Text = text, Location = new Point(parent.Width - 105, y + 3), Width = 100 });
        }

        private static void place(Control parent, Control c, int y, int width)
        {
            c.Location = new Point(parent.Width - 110 - width, y);
            c.Width = width;
            parent.Controls.Add(c);
        }

        /// <summary>
        /// Maps slot 0 to no suffix, slot 1 to "2" and slot 2 to "3"; a negative slot also gets no
        /// suffix.
        /// </summary>
        private static string suffix(int i)
        {
            return i <= 0 ? "" : (i + 1) + "";
        }

        private void loadSettings()
        {
            RegistryKey rk = AttendanceSystemInterface.getRegistryKey(lp, false);
            try
            {
                // The stored count is clamped to 1 to 3. A missing value turns into an empty
                // string, which int.Parse rejects, so the catch logs the error and all device
                // fields stay blank.
                numDevices.SelectedIndex = Math.Max(0, Math.Min(2, int.Parse(rk.GetValue("numDevices") + "") - 1));
                for (int i = 0; i < 3; i++)
                {
                    string s = suffix(i), type = rk.GetValue("deviceType" + s) + "";
                    deviceType[i].SelectedItem = type;
                    // The BioStar types keep the address as one "ip:port" value, which is split at
                    // the colon. A value with no colon fills only the IP box.
                    if (type.StartsWith("Bio"))
                    {
                        string[] url = (rk.GetValue("BSDeviceId" + s) + "").Split(':');
                        deviceIP[i].Text = url[0];
                        devicePort[i].Text = url.Length > 1 ? url[1] : "";
                    }
                    else if (addressPrefix.ContainsKey(type))
                    {
                        // Other known types read prefix + DeviceIP/DevicePort + suffix; a type
                        // that is neither BioStar nor in the dictionary leaves both boxes empty.
                        deviceIP[i].Text = rk.GetValue(addressPrefix[type] + "DeviceIP" + s) + "";
                        devicePort[i].Text = rk.GetValue(addressPrefix[type] + "DevicePort" + s) + "";
                    }
                    ZKDeviceConfig[i].Text = rk.GetValue("ZKDeviceConfig" + s) + "";
                    realTimeAttendanceCheck[i].Checked = (rk.GetValue("RealTimeAttendanceCheck" + s) + "") == "1";
                    deviceId[i].Text = rk.GetValue("deviceId" + s) + "";
                    deviceUsername[i].Text = rk.GetValue("deviceUsername" + s) + "";
                    // The password is stored encrypted and decrypted only for display.
                    devicePassword[i].Text = SymmetricEncryption.decrypt(rk.GetValue("devicePassword" + s) + "");
                    // A missing hour or minute is read as -1, and either one below zero leaves the
                    // box empty. Otherwise the time is zero-padded, so hour 7 and minute 5 show as
                    // 07:05.
                    int hour = int.Parse(rk.GetValue("autoSendInfoHour" + s) + "" == "" ? "-1" : rk.GetValue("autoSendInfoHour" + s) + "");
                    int minute = int.Parse(rk.GetValue("autoSendInfoMinute" + s) + "" == "" ? "-1" : rk.GetValue("autoSendInfoMinute" + s) + "");
                    autoSendTime[i].Text = hour < 0 || minute < 0 ? "" : string.Format("{0:00}:{1:00}", hour, minute);
                }
                // Save writes this as the DWord 1, and its string form "1" is what this comparison
                // checks.
                autoSendInfo2Server.Checked = (rk.GetValue("autoSendInfo2Server") + "") == "1";
            }
            catch (Exception ex)
            {
                AttendanceSystemInterface.log2reg(lp, "SchoolAttendanceSettingsForm.loadSettings ex: " + ex.Message);
            }
            finally
            {
                if (rk != null)
                    rk.Close();
            }
        }

        /// <summary>
        /// Checks the fields and each device account against the site, stores a virtual device
        /// locally, writes the registry and resets the send timers and device listeners.
        /// </summary>
        /// <returns>null when saved, otherwise the message to show (nothing is saved then)</returns>
        internal string saveSettings()
        {
            // No selection gives n = 0, so the count check fails before any field is looked at.
            int n = numDevices.SelectedIndex + 1;
            if (n < 1)
                return "لطفا تعداد دستگاه ها را انتخاب کنید";
            int port;
            for (int i = 0; i < n; i++)
            {
                string device = " دستگاه " + (i + 1) + " را وارد کنید";
                if (deviceType[i].SelectedItem == null)
                    return "لطفا نوع" + device;
                // Only Virtual devices may leave the IP empty; every type still needs an integer
                // port.
                if (deviceIP[i].Text.Trim().Length == 0 && !"Virtual".Equals(deviceType[i].SelectedItem))
                    return "لطفا آدرس IP" + device;
                if (!int.TryParse(devicePort[i].Text.Trim(), out port))
                    return "لطفا پورت" + device;
                if (deviceId[i].Text.Trim().Length == 0)
                    return "لطفا شناسه" + device;
                if (deviceUsername[i].Text.Trim().Length == 0)
                    return "لطفا نام کاربری" + device;
                // Unlike the other fields, the password is not trimmed, so leading and trailing
                // spaces count.
                if (devicePassword[i].Text.Length == 0)
                    return "لطفا رمز عبور" + device;
            }
            // times[i, 0] holds the hour and times[i, 1] the minute, with -1 marking an empty box.
            // The format H:mm accepts 7:05 and 07:05 but not 7:5.
            int[,] times = new int[3, 2];
            for (int i = 0; i < 3; i++)
            {
                DateTime t;
                times[i, 0] = times[i, 1] = -1;
                if (autoSendTime[i].Text.Trim().Length > 0)
                {
                    if (!DateTime.TryParseExact(autoSendTime[i].Text.Trim(), "H:mm", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out t))
                        return "ساعت ارسال خودکار " + (i + 1) + " نامعتبر است";
                    times[i, 0] = t.Hour;
                    times[i, 1] = t.Minute;
                }
            }
            // Turning automatic send on requires the first time box; the second and third stay
            // optional.
            if (autoSendInfo2Server.Checked && times[0, 0] < 0)
                return "لطفا ساعت ارسال خودکار اطلاعات به سرور را وارد کنید";

            try
            {
                for (int i = 0; i < n; i++)
                {
                    string type = deviceType[i].SelectedItem + "", ip = deviceIP[i].Text.Trim();
                    port = int.Parse(devicePort[i].Text.Trim());
                    // The device class is picked by type name; Virtual and any other unlisted type
                    // get no class, so only the site checks below apply to them.
                    AttendanceDeviceInterface adi = type == "ZKEM" ? new ZKSDK(ip, port, false, false, null, null) : type == "BioStar" ? new BioStar(ip, port, false)
                        : type == "BioStar2" ? new BioStar2(ip, port, false) : type == "Elm-o-sanat" ? new EOS(ip, port, false)
                        : type == "Madakto" ? new Madakto(ip, port, false) : type == "Tiam" ? (AttendanceDeviceInterface)new Tiam(ip, port, i + 1, false, false, null) : null;
                    if (adi != null)
                        adi.testConnection(ip, port, deviceId[i].Text.Trim(), deviceUsername[i].Text.Trim(), devicePassword[i].Text, true);
                    AttendanceSystemInterface.testDeviceInfo(lp, deviceId[i].Text.Trim(), deviceUsername[i].Text.Trim(), devicePassword[i].Text);
                    // A virtual device must also be registered through the site; a false result
                    // stops the save with its own message.
                    if ("Virtual".Equals(deviceType[i].SelectedItem)
                        && !AttendanceSystemInterface.validateVirtualAttendanceDevice(lp, deviceId[i].Text.Trim(), deviceUsername[i].Text.Trim(), devicePassword[i].Text))
                        return "ثبت دستگاه مجازی " + (i + 1) + " انجام نشد";
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }

            // Only slots up to n are written; values left over from slots beyond n are not
            // touched.
            RegistryKey rk = AttendanceSystemInterface.getRegistryKey(lp, true);
            try
            {
                rk.SetValue("numDevices", n, RegistryValueKind.DWord);
                for (int i = 0; i < n; i++)
                {
                    string s = suffix(i), type = deviceType[i].SelectedItem.ToString();
                    rk.SetValue("deviceType" + s, type, RegistryValueKind.String);
                    // Same naming as loadSettings: BioStar types join IP and port into BSDeviceId,
                    // and other types use their dictionary prefix.
                    if (type.StartsWith("Bio"))
                        rk.SetValue("BSDeviceId" + s, deviceIP[i].Text.Trim() + ":" + devicePort[i].Text.Trim(), RegistryValueKind.String);
                    else
                    {
                        rk.SetValue(addressPrefix[type] + "DeviceIP" + s, deviceIP[i].Text.Trim(), RegistryValueKind.String);
                        rk.SetValue(addressPrefix[type] + "DevicePort" + s, int.Parse(devicePort[i].Text.Trim()), RegistryValueKind.DWord);
                    }
                    // The ZK configuration and the real-time flag are written only for ZKEM, so
                    // other types keep whatever values were stored before.
                    if (type == "ZKEM")
                    {
                        rk.SetValue("ZKDeviceConfig" + s, ZKDeviceConfig[i].Text.Trim(), RegistryValueKind.String);
                        rk.SetValue("RealTimeAttendanceCheck" + s, realTimeAttendanceCheck[i].Checked ? "1" : "0", RegistryValueKind.String);
                    }
                    rk.SetValue("deviceId" + s, deviceId[i].Text.Trim(), RegistryValueKind.String);
                    rk.SetValue("deviceUsername" + s, deviceUsername[i].Text.Trim(), RegistryValueKind.String);
                    rk.SetValue("devicePassword" + s, SymmetricEncryption.encrypt(devicePassword[i].Text), RegistryValueKind.String);
                }
                rk.SetValue("autoSendInfo2Server", autoSendInfo2Server.Checked ? 1 : 0, RegistryValueKind.DWord);
                for (int i = 0; i < 3; i++)
                {
                    // All three times are written, with -1 for an empty box; loadSettings shows -1
                    // as an empty box.
                    rk.SetValue("autoSendInfoHour" + suffix(i), times[i, 0], RegistryValueKind.DWord);
                    rk.SetValue("autoSendInfoMinute" + suffix(i), times[i, 1], RegistryValueKind.DWord);
                }
            }
            finally
            {
                rk.Close();
            }

            // Runs for all three slots, not just the first n, and only after the key has been
            // written and closed.
            for (int i = 0; i < 3; i++)
            {
                AttendanceSystemInterface.stopSendInfoTimeThread(lp, i);
                AttendanceSystemInterface.startSendInfoTimeThread(lp, i);
                AttendanceSystemInterface.resetDeviceListenerThread(lp, i);
            }
            return null;
        }
    }
}

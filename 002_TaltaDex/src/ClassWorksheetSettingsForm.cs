using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace TaltaDex
{
    /// <summary>
    /// The class-worksheet settings of a profile (registry subkey HSMS): the site's interface
    /// password, the daily automatic send and the time of the daily first-class send.
    /// </summary>
    public class ClassWorksheetSettingsForm : DialogForm
    {
        private LauncherProfile lp;
        private TextBox interfacePassword = new TextBox { UseSystemPasswordChar = true };
        private CheckBox autoSendInfo2Server = new CheckBox { Text = "ارسال خودکار اطلاعات به سرور در ساعت:", AutoSize = true };
        private DateTimePicker autoSendInfoTime = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "HH:mm", ShowUpDown = true };
        private DateTimePicker firstClassSendInfoTime = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "HH:mm", ShowUpDown = true };

        public ClassWorksheetSettingsForm(LauncherProfile lp)
            : base("تنظیمات دفاتر کلاسی - " + lp.name, 420, 170)
        {
            this.lp = lp;

            addSaveCancelButtons(250, 90, 130, save_Click);
            Controls.AddRange(new Control[] {
                new Label { Text = "رمز عبور ارتباط با سرور:", Location = new Point(200, 15), AutoSize = true },
                interfacePassword,
                autoSendInfo2Server,
                autoSendInfoTime,
                new Label { Text = "ارسال اطلاعات ساعت اول در ساعت:", Location = new Point(200, 85), AutoSize = true },
                firstClassSendInfoTime });
            interfacePassword.SetBounds(20, 12, 170, 24);
            autoSendInfo2Server.Location = new Point(200, 50);
            autoSendInfoTime.SetBounds(100, 47, 90, 24);
            firstClassSendInfoTime.SetBounds(100, 82, 90, 24);

            RegistryKey rk = ClassWorksheetInterface.getRegistryKey(lp, false);
            try
            {
                interfacePassword.Text = SymmetricEncryption.decrypt((rk.GetValue("interfacePassword") ?? "").ToString());
                autoSendInfo2Server.Checked = 1.Equals(rk.GetValue("autoSendInfo2Server"));
                autoSendInfoTime.Value = timeOf(rk, "autoSendInfo");
                firstClassSendInfoTime.Value = timeOf(rk, "firstClassSendInfo");
            }
            finally
            {
                rk.Close();
            }
        }

        private static DateTime timeOf(RegistryKey rk, string name)
        {
            int hour = Convert.ToInt32(rk.GetValue(name + "Hour", 0)), minute = Convert.ToInt32(rk.GetValue(name + "Minute", 0));
            return DateTime.Today.AddHours(Math.Max(hour, 0)).AddMinutes(Math.Max(minute, 0));
        }

        private void save_Click(object sender, EventArgs e)
        {
            if (interfacePassword.Text.Trim().Length == 0)
            {
                MessageBox.Show("لطفا رمز عبور ارتباط با سرور را وارد کنید", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            RegistryKey rk = ClassWorksheetInterface.getRegistryKey(lp, true);
            rk.SetValue("interfacePassword", SymmetricEncryption.encrypt(interfacePassword.Text.Trim()));
            rk.SetValue("autoSendInfo2Server", autoSendInfo2Server.Checked ? 1 : 0, RegistryValueKind.DWord);
            rk.SetValue("autoSendInfoHour", autoSendInfoTime.Value.Hour, RegistryValueKind.DWord);
            rk.SetValue("autoSendInfoMinute", autoSendInfoTime.Value.Minute, RegistryValueKind.DWord);
            rk.SetValue("firstClassSendInfoHour", firstClassSendInfoTime.Value.Hour, RegistryValueKind.DWord);
            rk.SetValue("firstClassSendInfoMinute", firstClassSendInfoTime.Value.Minute, RegistryValueKind.DWord);
            rk.Close();
            ClassWorksheetInterface.startSendInfoTimeThreads(lp);
            DialogResult = DialogResult.OK;
        }
    }
}

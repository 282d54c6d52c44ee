using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace TaltaDex
{
    /// <summary>
    /// The HOMRS settings: interface password (kept encrypted), the daily automatic send and
    /// its time, and the scanner command.
    /// </summary>
    public class OMRSystemSettingsForm : DialogForm
    {
        private LauncherProfile lp;
        public TextBox tbInterfacePassword = new TextBox { PasswordChar = '*' };
        public CheckBox chbAutoSendInfo2Server = new CheckBox { Text = "ارسال خودکار اطلاعات به سرور در ساعت" };
        public DateTimePicker dtpAutoSendInfoTime = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "HH:mm", ShowUpDown = true };
        public TextBox tbScanCommand = new TextBox();

        public OMRSystemSettingsForm(LauncherProfile lp)
            : base("تنظیمات سامانه تصحیح اوراق - " + lp.name, 460, 200)
        {
            this.lp = lp;

            addSaveCancelButtons(250, 130, 160, (s, e) =>
            {
                saveSettings();
                Close();
            });
            Controls.Add(new Label { Text = "رمز ارتباط با سرور :", Location = new Point(300, 20), AutoSize = true });
            tbInterfacePassword.SetBounds(20, 17, 260, 24);
            chbAutoSendInfo2Server.SetBounds(180, 55, 260, 24);
            dtpAutoSendInfoTime.SetBounds(20, 55, 120, 24);
            Controls.Add(new Label { Text = "فرمان اسکنر :", Location = new Point(300, 100), AutoSize = true });
            tbScanCommand.SetBounds(20, 97, 260, 24);
            Controls.AddRange(new Control[] { tbInterfacePassword, chbAutoSendInfo2Server, dtpAutoSendInfoTime, tbScanCommand });

            RegistryKey rk = OMRSystemInterface.getRegistryKey(lp, false);
            tbInterfacePassword.Text = SymmetricEncryption.decrypt(rk.GetValue("interfacePassword", "").ToString());
            chbAutoSendInfo2Server.Checked = "1".Equals(rk.GetValue("autoSendInfo2Server", 0).ToString());
            dtpAutoSendInfoTime.Value = DateTime.Today.AddHours(int.Parse(rk.GetValue("autoSendInfoHour", 14).ToString())).AddMinutes(int.Parse(rk.GetValue("autoSendInfoMinute", 0).ToString()));
            rk.Close();
            tbScanCommand.Text = ScannerInterface.getScanCommand(lp);
        }

        /// <summary>
        /// Writes the settings to the HOMRS subkey and restarts the automatic send.
        /// </summary>
        public void saveSettings()
        {
            RegistryKey rk = OMRSystemInterface.getRegistryKey(lp, true);
            rk.SetValue("interfacePassword", SymmetricEncryption.encrypt(tbInterfacePassword.Text.Trim()), RegistryValueKind.String);
            rk.SetValue("autoSendInfo2Server", chbAutoSendInfo2Server.Checked ? 1 : 0, RegistryValueKind.DWord);
            rk.SetValue("autoSendInfoHour", dtpAutoSendInfoTime.Value.Hour, RegistryValueKind.DWord);
            rk.SetValue("autoSendInfoMinute", dtpAutoSendInfoTime.Value.Minute, RegistryValueKind.DWord);
            rk.SetValue("scanCommand", tbScanCommand.Text.Trim(), RegistryValueKind.String);
            rk.Close();
            OMRSystemInterface.stopSendInfoTimeThread(lp, -1);
            OMRSystemInterface.startSendInfoTimeThread(lp);
        }
    }
}

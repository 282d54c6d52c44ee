using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace TaltaDex
{
    /// <summary>
    /// The settings of a subsystem that sends to the school site (class worksheets, OMR), in the
    /// subkey that getRegistryKey opens: interfacePassword (kept encrypted) and the daily automatic
    /// send, autoSendInfo2Server at autoSendInfoHour:autoSendInfoMinute. Save asks for a password,
    /// writes these, then lets the subsystem save(rk) its own.
    /// </summary>
    public abstract class SendSettingsForm : DialogForm
    {
        protected LauncherProfile lp;
        private Func<LauncherProfile, bool, RegistryKey> getRegistryKey;
        private TextBox interfacePassword = new TextBox { UseSystemPasswordChar = true };
        private CheckBox autoSendInfo2Server = new CheckBox { Text = "ارسال خودکار اطلاعات به سرور در ساعت:", AutoSize = true };
        private DateTimePicker autoSendInfoTime = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "HH:mm", ShowUpDown = true };

        protected SendSettingsForm(string title, int height, LauncherProfile lp, Func<LauncherProfile, bool, RegistryKey> getRegistryKey)
            : base(title, 420, height)
        {
            this.lp = lp;
            this.getRegistryKey = getRegistryKey;

            addSaveCancelButtons(250, 90, height - 40, save_Click);
            Controls.AddRange(new Control[] {
                new Label { Text = "رمز عبور ارتباط با سرور:", Location = new Point(200, 15), AutoSize = true },
                interfacePassword, autoSendInfo2Server, autoSendInfoTime });
            interfacePassword.SetBounds(20, 12, 170, 24);
            autoSendInfo2Server.Location = new Point(200, 50);
            autoSendInfoTime.SetBounds(100, 47, 90, 24);

            RegistryKey rk = getRegistryKey(lp, false);
            interfacePassword.Text = SymmetricEncryption.decrypt((rk.GetValue("interfacePassword") ?? "").ToString());
            autoSendInfo2Server.Checked = 1.Equals(rk.GetValue("autoSendInfo2Server"));
            autoSendInfoTime.Value = timeOf(rk, "autoSendInfo");
            rk.Close();
        }

        /// <summary>
        /// Today at the time stored as &lt;name&gt;Hour and &lt;name&gt;Minute in rk.
        /// </summary>
        protected static DateTime timeOf(RegistryKey rk, string name)
        {
            int hour = Convert.ToInt32(rk.GetValue(name + "Hour", 0)), minute = Convert.ToInt32(rk.GetValue(name + "Minute", 0));
            return DateTime.Today.AddHours(Math.Max(hour, 0)).AddMinutes(Math.Max(minute, 0));
        }

        /// <summary>
        /// Writes the subsystem's own settings to rk and restarts its timers.
        /// </summary>
        protected abstract void save(RegistryKey rk);

        private void save_Click(object sender, EventArgs e)
        {
            if (interfacePassword.Text.Trim().Length == 0)
            {
                MessageBox.Show("لطفا رمز عبور ارتباط با سرور را وارد کنید", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            RegistryKey rk = getRegistryKey(lp, true);
            rk.SetValue("interfacePassword", SymmetricEncryption.encrypt(interfacePassword.Text.Trim()));
            rk.SetValue("autoSendInfo2Server", autoSendInfo2Server.Checked ? 1 : 0, RegistryValueKind.DWord);
            rk.SetValue("autoSendInfoHour", autoSendInfoTime.Value.Hour, RegistryValueKind.DWord);
            rk.SetValue("autoSendInfoMinute", autoSendInfoTime.Value.Minute, RegistryValueKind.DWord);
            save(rk);
            rk.Close();
            DialogResult = DialogResult.OK;
        }
    }
}

/*
 * Adds a first-class send time to the shared send-settings dialog. The base form handles the
 * password and daily send through getRegistryKey; this subclass reads and writes the extra hour
 * and minute, then restarts the profile's timers so the new time takes effect.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace TaltaDex
{
    /// <summary>
    /// The class-worksheet settings of a profile (registry subkey HSMS): the site's interface
    /// password, the daily automatic send and the time of the daily first-class send.
    /// </summary>
    public class ClassWorksheetSettingsForm : SendSettingsForm
    {
        /// <summary>
        /// Shows only hours and minutes with spin buttons; only Hour and Minute are saved.
        /// </summary>
        private DateTimePicker firstClassSendInfoTime = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "HH:mm", ShowUpDown = true };

        public ClassWorksheetSettingsForm(LauncherProfile lp)
            : base("تنظیمات دفاتر کلاسی - " + lp.name, 170, lp, ClassWorksheetInterface.getRegistryKey)
        {
            Controls.Add(new Label { Text = "ارسال اطلاعات ساعت اول در ساعت:", Location = new Point(200, 85), AutoSize = true });
            Controls.Add(firstClassSendInfoTime);
            firstClassSendInfoTime.SetBounds(100, 82, 90, 24);
            RegistryKey rk = ClassWorksheetInterface.getRegistryKey(lp, false);
            // Read with the same prefix that the interface's first-class timer uses.
            firstClassSendInfoTime.Value = timeOf(rk, "firstClassSendInfo");
            // The read-only key is closed at once; saving opens its own key.
            rk.Close();
        }

        protected override void save(RegistryKey rk)
        {
            rk.SetValue("firstClassSendInfoHour", firstClassSendInfoTime.Value.Hour, RegistryValueKind.DWord);
            rk.SetValue("firstClassSendInfoMinute", firstClassSendInfoTime.Value.Minute, RegistryValueKind.DWord);
            // Restarting after the write makes the timers pick up the new time; without it, the
            // old time would run until the next initialize.
            ClassWorksheetInterface.startSendInfoTimeThreads(lp);
        }
    }
}

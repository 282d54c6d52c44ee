using System;
using Microsoft.Win32;

namespace TaltaDex
{
    /// <summary>
    /// The OMR settings of a profile (registry subkey HOMRS): the site's interface password and
    /// the daily automatic send of the answer sheets.
    /// </summary>
    public class OMRSystemSettingsForm : SendSettingsForm
    {
        public OMRSystemSettingsForm(LauncherProfile lp)
            : base("تنظیمات سامانه تصحیح اوراق - " + lp.name, 135, lp, OMRSystemInterface.getRegistryKey)
        {
        }

        protected override void save(RegistryKey rk)
        {
            OMRSystemInterface.stopSendInfoTimeThread(lp, -1);
            OMRSystemInterface.startSendInfoTimeThread(lp);
        }
    }
}

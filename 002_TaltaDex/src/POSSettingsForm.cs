using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TaltaDex
{
    public class POSSettingsForm : Form
    {
        private LauncherProfile lp;

        public POSSettingsForm(LauncherProfile lp)
        {
            this.lp = lp;
            Text = lp.name;
            throw new NotImplementedException("issue 10");
        }
    }
}

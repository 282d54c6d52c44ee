using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TaltaDex
{
    public class OMRSystemSettingsForm : Form
    {
        private LauncherProfile lp;

        public OMRSystemSettingsForm(LauncherProfile lp)
        {
            this.lp = lp;
            Text = lp.name;
            throw new NotImplementedException("issue 8");
        }
    }
}

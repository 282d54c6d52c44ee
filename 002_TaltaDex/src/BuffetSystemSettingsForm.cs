using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TaltaDex
{
    public class BuffetSystemSettingsForm : Form
    {
        private LauncherProfile lp;

        public BuffetSystemSettingsForm(LauncherProfile lp)
        {
            this.lp = lp;
            Text = lp.name;
            throw new NotImplementedException("issue 7");
        }
    }
}

using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TaltaDex
{
    public class ClassWorksheetSettingsForm : Form
    {
        private LauncherProfile lp;

        public ClassWorksheetSettingsForm(LauncherProfile lp)
        {
            this.lp = lp;
            Text = lp.name;
            throw new NotImplementedException("issue 6");
        }
    }
}

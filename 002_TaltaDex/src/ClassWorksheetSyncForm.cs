using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TaltaDex
{
    public class ClassWorksheetSyncForm : Form
    {
        private LauncherProfile lp;

        public ClassWorksheetSyncForm(LauncherProfile lp)
        {
            this.lp = lp;
            Text = lp.name;
            throw new NotImplementedException("issue 6");
        }
    }
}

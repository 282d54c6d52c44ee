using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TaltaDex
{
    public class OMRSystemScannerForm : Form
    {
        private LauncherProfile lp;

        public OMRSystemScannerForm(LauncherProfile lp)
        {
            this.lp = lp;
            Text = lp.name;
            throw new NotImplementedException("issue 8");
        }
    }
}

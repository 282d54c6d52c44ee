using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TaltaDex
{
    public class LibrarySystemSettingsForm : Form
    {
        private LauncherProfile lp;

        public LibrarySystemSettingsForm(LauncherProfile lp)
        {
            this.lp = lp;
            Text = lp.name;
            throw new NotImplementedException("issue 7");
        }
    }
}

using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TaltaDex
{
    public class SchoolAttendanceSettingsForm : Form
    {
        private LauncherProfile lp;

        public SchoolAttendanceSettingsForm(LauncherProfile lp)
        {
            this.lp = lp;
            Text = lp.name;
            throw new NotImplementedException("issue 4");
        }
    }
}

using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TaltaDex
{
    public class FoodAutomationSystemSettingsForm : Form
    {
        private LauncherProfile lp;

        public FoodAutomationSystemSettingsForm(LauncherProfile lp)
        {
            this.lp = lp;
            Text = lp.name;
            throw new NotImplementedException("issue 7");
        }
    }
}

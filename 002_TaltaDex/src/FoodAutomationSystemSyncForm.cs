using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TaltaDex
{
    public class FoodAutomationSystemSyncForm : Form
    {
        private LauncherProfile lp;

        public FoodAutomationSystemSyncForm(LauncherProfile lp)
        {
            this.lp = lp;
            Text = lp.name;
            throw new NotImplementedException("issue 7");
        }
    }
}

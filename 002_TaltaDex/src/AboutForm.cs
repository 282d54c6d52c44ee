using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TaltaDex
{
    public class AboutForm : Form
    {
        public AboutForm()
        {
            throw new NotImplementedException("issue 3");
        }

        public static Form getShowingForm()
        {
            throw new NotImplementedException("issue 3");
        }
    }
}

using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TaltaDex
{
    public class SplashForm : Form
    {
        public SplashForm(SplashController spc)
        {
            throw new NotImplementedException("issue 3");
        }
    }
}

using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TaltaDex
{
    /// <summary>
    /// Names the program and its version. Only one is shown at a time: getShowingForm returns the
    /// one on screen.
    /// </summary>
    public class AboutForm : DialogForm
    {
        private static AboutForm showingForm;

        public AboutForm()
            : base("درباره برنامه", 300, 110)
        {
            Controls.Add(new Label() { Text = "TaltaDex", Left = 10, Top = 15, Width = 280 });
            Controls.Add(new Label() { Text = "نسخه " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version, Left = 10, Top = 40, Width = 280 });
            Button okButton = new Button() { Text = "تأیید", Left = 112, Top = 72, Width = 75, DialogResult = DialogResult.OK };
            Controls.Add(okButton);
            AcceptButton = okButton;
            Shown += (sender, e) => showingForm = this;
            FormClosed += (sender, e) => showingForm = null;
        }

        public static Form getShowingForm()
        {
            return showingForm;
        }
    }
}

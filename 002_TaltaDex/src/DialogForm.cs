using System;
using System.Drawing;
using System.Windows.Forms;

namespace TaltaDex
{
    /// <summary>
    /// A fixed, right-to-left dialog of the given title and client size, centred on the screen:
    /// the frame that the settings, scan, sync, About and input windows share.
    /// </summary>
    public class DialogForm : Form
    {
        protected DialogForm(string title, int width, int height)
        {
            Text = title;
            RightToLeft = RightToLeft.Yes;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(width, height);
        }

        /// <summary>
        /// The Save and Cancel buttons on the line y; Enter saves, Esc and Cancel close the window.
        /// </summary>
        protected void addSaveCancelButtons(int saveX, int cancelX, int y, EventHandler onSave)
        {
            Button save = new Button { Text = "ذخیره", Location = new Point(saveX, y) };
            Button cancel = new Button { Text = "انصراف", Location = new Point(cancelX, y), DialogResult = DialogResult.Cancel };
            save.Click += onSave;
            cancel.Click += (s, e) => Close();
            AcceptButton = save;
            CancelButton = cancel;
            Controls.Add(save);
            Controls.Add(cancel);
        }
    }
}

using System.Drawing;
using System.Windows.Forms;

namespace TaltaDex
{
    /// <summary>
    /// A fixed, right-to-left dialog of the given title and client size, centred on the screen:
    /// the frame that the settings, scan and sync windows share.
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
    }
}

/*
 * Mirrors a SplashController on a small borderless, topmost window by polling it every 100 ms. The
 * worker thread only writes the controller's fields, and every control update happens in the
 * form's own tick handler.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TaltaDex
{
    /// <summary>
    /// The start-up splash: follows the controller's message and donePercent, which a worker
    /// thread sets, and closes itself once donePercent reaches 100.
    /// </summary>
    public class SplashForm : Form
    {
        private SplashController spc;
        private Label messageLabel;
        private ProgressBar progressBar;
        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread, so timer_Tick can set the label and
        /// progress bar directly without marshalling.
        /// </summary>
        private Timer timer;

        public SplashForm(SplashController spc)
        {
            this.spc = spc;
            Text = "TaltaDex";
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            ClientSize = new System.Drawing.Size(400, 90);
            Controls.Add(new Label() { Text = "TaltaDex", Left = 10, Top = 10, Width = 380, Font = new System.Drawing.Font(Font.FontFamily, 14) , Height = 28 });
            Controls.Add(messageLabel = new Label() { Left = 10, Top = 40, Width = 380 });
            Controls.Add(progressBar = new ProgressBar() { Left = 10, Top = 64, Width = 380, Height = 16 });
            timer = new Timer() { Interval = 100 };
            timer.Tick += timer_Tick;
            timer.Start();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            messageLabel.Text = spc.message;
            // ProgressBar.Value throws outside its default 0..100 range, so the value is clamped:
            // 120 shows as 100 and -5 shows as 0.
            progressBar.Value = Math.Max(0, Math.Min(100, spc.donePercent));
            if (spc.donePercent >= 100)
            {
                timer.Stop();
                Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The timer is not added to a components container, so it has to be disposed here.
            if (disposing)
                timer.Dispose();
            base.Dispose(disposing);
        }
    }
}

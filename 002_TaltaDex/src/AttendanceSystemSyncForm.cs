using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TaltaDex
{
    /// <summary>
    /// Runs AttendanceSystemInterface.beginSyncInfoWithServer in a BackgroundWorker and shows its
    /// progress; closes when the sync ends.
    /// </summary>
    public class AttendanceSystemSyncForm : Form
    {
        private LauncherProfile lp;
        private ProgressBar progressBar = new ProgressBar();
        private BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };

        public AttendanceSystemSyncForm(LauncherProfile lp)
        {
            this.lp = lp;
            Text = "همگام سازی سامانه حضور و غیاب " + lp.name;
            RightToLeft = RightToLeft.Yes;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(400, 80);
            Controls.Add(new Label { Text = "در حال دریافت اطلاعات از سرور...", Location = new Point(10, 10), Width = 380 });
            progressBar.Location = new Point(10, 40);
            progressBar.Width = 380;
            Controls.Add(progressBar);

            worker.DoWork += (s, e) => { e.Result = AttendanceSystemInterface.beginSyncInfoWithServer(lp, worker, true); };
            worker.ProgressChanged += (s, e) => { progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, e.ProgressPercentage)); };
            worker.RunWorkerCompleted += (s, e) => Close();
            Shown += (s, e) => worker.RunWorkerAsync();
        }
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TaltaDex
{
    /// <summary>
    /// Progress of ClassWorksheetInterface.beginSyncInfoWithServer, run by a BackgroundWorker as
    /// soon as the window shows; the window closes when the sync ends.
    /// </summary>
    public class ClassWorksheetSyncForm : Form
    {
        private LauncherProfile lp;
        private ProgressBar progressBar = new ProgressBar { Location = new Point(12, 40), Size = new Size(360, 23) };
        private BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true };

        public ClassWorksheetSyncForm(LauncherProfile lp)
        {
            this.lp = lp;
            Text = "همگام سازی دفاتر کلاسی - " + lp.name;
            RightToLeft = RightToLeft.Yes;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(384, 80);
            Controls.Add(new Label { Text = "در حال همگام سازی اطلاعات با سرور، لطفا صبر کنید...", Location = new Point(12, 12), Size = new Size(360, 20) });
            Controls.Add(progressBar);

            worker.DoWork += (s, e) => ClassWorksheetInterface.beginSyncInfoWithServer(lp, worker, true);
            worker.ProgressChanged += (s, e) => progressBar.Value = e.ProgressPercentage;
            worker.RunWorkerCompleted += (s, e) => Close();
            Shown += (s, e) => worker.RunWorkerAsync();
        }
    }
}

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TaltaDex
{
    /// <summary>
    /// Progress of a sync with the server, run by a BackgroundWorker as soon as the window shows;
    /// the window closes when the sync ends.
    /// </summary>
    public class SyncProgressForm : DialogForm
    {
        private ProgressBar progressBar = new ProgressBar { Location = new Point(12, 40), Size = new Size(360, 23) };
        private BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };

        protected SyncProgressForm(string title, string message, Action<BackgroundWorker> sync)
            : base(title, 384, 80)
        {
            Controls.Add(new Label { Text = message, Location = new Point(12, 12), Size = new Size(360, 20) });
            Controls.Add(progressBar);

            worker.DoWork += (s, e) => sync(worker);
            worker.ProgressChanged += (s, e) => progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, e.ProgressPercentage));
            worker.RunWorkerCompleted += (s, e) => Close();
            Shown += (s, e) => worker.RunWorkerAsync();
        }
    }
}

/*
 * Runs a batch scan of answer sheets from a dialog. The start/stop button passes the chosen page
 * size, template and send flag to a BackgroundWorker. Its scanSheets loop scans one page at a
 * time, parses the page against the template, stores it for the profile and updates four counters.
 * Progress reports and the completion handler repaint the counters on the UI thread, and
 * completion re-enables the inputs. Stopping only sets a flag that the loop checks before the next
 * page, so a page already under way is finished first. Sending to the server happens once after
 * the loop, and only when the run was not stopped, sending was ticked and at least one sheet was
 * stored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace TaltaDex
{
    /// <summary>
    /// Scans answer sheets page by page (ScannerInterface) until the scanner has none left; each
    /// page is read, stored and counted as in OMRSystemParserForm, then the sheets are sent to
    /// the server when asked. Pages are kept in the profile's OMRScans folder; an unreadable one
    /// gets its .error.log there.
    /// </summary>
    public class OMRSystemScannerForm : DialogForm
    {
        /// <summary>
        /// Indexed by cbAnswerSheetType.SelectedIndex, so its order must match the five type
        /// captions added in the constructor; for example, picking the second caption (index 1)
        /// selects the second template here.
        /// </summary>
        private static readonly string[] scanTemplates = {
            "Melvivia_AnswerSheet_Q60A4_A5_FA", "Melvivia_AnswerSheet_Q120A4_A4_FA", "Melvivia_AnswerSheet_Q120A5_A4_FA",
            "Melvivia_AnswerSheet_Q225A4_A4_FA", "Melvivia_AnswerSheet_Q225A5_A4_FA" };

        private LauncherProfile lp;
        private ComboBox cbSheetSize = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private ComboBox cbAnswerSheetType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private CheckBox chbSendInfo2Server = new CheckBox { Text = "ارسال اطلاعات به سرور" };
        private Button btnStartStop = new Button { Text = "شروع اسکن" };
        private Label lblCounts = new Label { AutoSize = true };
        private BackgroundWorker bgWorker = new BackgroundWorker { WorkerReportsProgress = true };
        /// <summary>
        /// Set on the UI thread by the stop click and read by the worker loop before each page;
        /// RunWorkerCompleted clears it so that the next run can start.
        /// </summary>
        private bool scanCancelled;

        /// <summary>
        /// Running totals for the life of the dialog: nothing resets them when a run starts, so a
        /// second run adds to the figures of the first.
        /// </summary>
        internal int scannedSheetCount, processedSheetCount, invalidSheetCount, repetitiveSheetCount;

        public OMRSystemScannerForm(LauncherProfile lp)
            : base("اسکن اوراق - " + lp.name, 420, 230)
        {
            this.lp = lp;
            cbSheetSize.Items.AddRange(new object[] { "A4", "A5" });
            cbAnswerSheetType.Items.AddRange(new object[] { "60 سوال 4 گزینه ای", "120 سوال 4 گزینه ای", "120 سوال 5 گزینه ای", "225 سوال 4 گزینه ای", "225 سوال 5 گزینه ای" });
            // The chained assignment selects the first item in both lists, so the indexes read at
            // start are always valid.
            cbSheetSize.SelectedIndex = cbAnswerSheetType.SelectedIndex = 0;
            Controls.Add(new Label { Text = "سایز برگه ها :", Location = new Point(300, 20), AutoSize = true });
            Controls.Add(new Label { Text = "نوع پاسخنامه :", Location = new Point(300, 55), AutoSize = true });
            cbSheetSize.SetBounds(60, 17, 220, 24);
            cbAnswerSheetType.SetBounds(60, 52, 220, 24);
            chbSendInfo2Server.SetBounds(120, 87, 280, 24);
            lblCounts.Location = new Point(20, 120);
            btnStartStop.SetBounds(150, 190, 120, 28);
            Controls.AddRange(new Control[] { cbSheetSize, cbAnswerSheetType, chbSendInfo2Server, lblCounts, btnStartStop });
            try
            {
                // testSettings signals a bad profile or scan command by throwing; the dialog then
                // shows the message and closes before any button or worker handler is wired.
                OMRSystemInterface.testSettings(lp, ScannerInterface.getScanCommand());
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message, "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                return;
            }
            enableSendInfo2Server();

            btnStartStop.Click += (s, e) =>
            {
                // A click while the worker runs means stop. The button stays disabled until
                // completion, so a stop can't be clicked twice and no new run can start mid-scan.
                if (bgWorker.IsBusy)
                {
                    scanCancelled = true;
                    btnStartStop.Enabled = false;
                    return;
                }
                // The control values are read here on the UI thread and handed over as the worker
                // argument, so that the worker never reads controls; the array order (size,
                // template, send) must match the casts in DoWork.
                ScannerInterface.ScanSize size = cbSheetSize.SelectedIndex == 0 ? ScannerInterface.ScanSize.A4 : ScannerInterface.ScanSize.A5;
                string template = scanTemplates[cbAnswerSheetType.SelectedIndex];
                bool send = chbSendInfo2Server.Checked;
                cbSheetSize.Enabled = cbAnswerSheetType.Enabled = chbSendInfo2Server.Enabled = false;
                btnStartStop.Text = "توقف اسکن";
                bgWorker.RunWorkerAsync(new object[] { size, template, send });
            };
            bgWorker.DoWork += (s, e) =>
            {
                object[] args = (object[])e.Argument;
                scanSheets((ScannerInterface.ScanSize)args[0], (string)args[1], (bool)args[2]);
            };
            bgWorker.ProgressChanged += (s, e) => showCounts();
            bgWorker.RunWorkerCompleted += (s, e) =>
            {
                // The form may have been closed while the scanner was still running; then there
                // are no controls left to update.
                if (IsDisposed)
                    return;
                showCounts();
                if (e.Error != null)
                    MessageBox.Show(this, e.Error.Message, "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                scanCancelled = false;
                cbSheetSize.Enabled = cbAnswerSheetType.Enabled = btnStartStop.Enabled = true;
                enableSendInfo2Server();
                btnStartStop.Text = "شروع اسکن";
            };
            showCounts();
        }

        /// <summary>
        /// Sending is offered, and ticked, only when the profile's key holds a non-empty
        /// interfacePassword; otherwise the box is both cleared and disabled.
        /// </summary>
        private void enableSendInfo2Server()
        {
            Microsoft.Win32.RegistryKey rk = OMRSystemInterface.getRegistryKey(lp, false);
            chbSendInfo2Server.Checked = chbSendInfo2Server.Enabled = rk.GetValue("interfacePassword", "").ToString().Length > 0;
            rk.Close();
        }

        private void showCounts()
        {
            // The duplicate count is shown in parentheses after the processed count, and only when
            // it is non-zero. For example, 5 scanned, 4 processed with 1 duplicate and 1 invalid
            // shows all four figures.
            lblCounts.Text = String.Format("اسکن شده: {0}   پردازش شده: {1}{2}   نامعتبر: {3}", scannedSheetCount, processedSheetCount,
                repetitiveSheetCount > 0 ? String.Format(" ({0} مورد تکراری)", repetitiveSheetCount) : "", invalidSheetCount);
        }

        /// <summary>
        /// Scans, reads and stores pages until the scanner has none left (or the user stops), then
        /// sends the sheets when send is set and at least one was stored.
        /// </summary>
        internal void scanSheets(ScannerInterface.ScanSize size, string template, bool send)
        {
            // One folder per profile under the user's roaming application data; CreateDirectory
            // leaves an existing folder as it is.
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TaltaDex", "OMRScans" + lp.id);
            Directory.CreateDirectory(folder);
            int stored = 0;
            while (!scanCancelled)
            {
                // Names are built from the time down to milliseconds, so the pages sort in scan
                // order.
                string page = Path.Combine(folder, DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + ".jpg");
                // A false result (no page left or a failed scan) ends the loop without counting
                // anything.
                if (!ScannerInterface.scan(size, page))
                    break;
                // Counted before parsing, so a page that later fails still counts as scanned.
                scannedSheetCount++;
                try
                {
                    // A null parse result is turned into an exception so that it takes the same
                    // error path as a parse failure.
                    MelviviaAnswerSheet answerSheet = OMRSystemInterface.parseAnswerSheet(page, template, true);
                    if (answerSheet == null)
                        throw new Exception("Could not parse datasheet correctly: " + page);
                    bool repetitive;
                    // A sheet reported as repetitive still counts as processed and stored; the
                    // duplicate count is only extra information.
                    OMRSystemInterface.storeAnswerSheet(lp, answerSheet, out repetitive, Path.GetFileName(page));
                    if (repetitive)
                        repetitiveSheetCount++;
                    processedSheetCount++;
                    stored++;
                }
                catch (Exception ex)
                {
                    // The log sits beside the page image under the same name plus .error.log and
                    // holds the full exception text.
                    File.WriteAllText(page + ".error.log", ex.ToString());
                    invalidSheetCount++;
                }
                // scanSheets is internal and can also run outside the worker; progress is reported
                // only while the worker is busy.
                if (bgWorker.IsBusy)
                    bgWorker.ReportProgress(1);
            }
            // A stopped run sends nothing, even when pages were stored before the stop.
            if (!scanCancelled && send && stored > 0)
                OMRSystemInterface.beginSendInfoToServer(lp);
        }
    }
}

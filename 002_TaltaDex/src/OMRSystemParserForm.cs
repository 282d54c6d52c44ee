/*
 * Reads a folder of scanned answer-sheet images for one launcher profile and stores the results:
 * the user picks a sheet type and a folder, and the start button hands the folder path to a
 * BackgroundWorker. The worker lists the folder and starts one thread per .jpg file, which parses
 * the image with the chosen template, stores the result and counts it as processed, repetitive or
 * invalid. A separate ticker thread calls ReportProgress every 100 ms so the UI thread can copy
 * the shared counters into labels. Worker and sheet threads coordinate through plain Boolean flags
 * and Interlocked counters, and changeFormStatus must run before RunWorkerAsync because it clears
 * those flags and captures the send-to-server choice. When processing ends and sending is on, the
 * worker uploads to the server while a second ticker keeps the UI moving, and the completion
 * handler reports failures and restores the idle layout.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace TaltaDex
{
    public partial class OMRSystemParserForm : Form
    {
        /// <summary>
        /// Outcome of the last run; RunWorkerCompleted shows a message for any value other than OK,
        /// but only when no .jpg was read in that run.
        /// </summary>
        public enum ReadStatus
        {
            OK,
            noPathAvailable,
            noSheetAvailable,
            unknownError
        }

        /// <summary>
        /// Registry key for this profile, opened in the constructor and closed in Dispose; the
        /// constructor reads the interface password from it.
        /// </summary>
        private RegistryKey rk = null;
        /// <summary>
        /// Empty or null keeps the send-to-server and both delete options disabled, both in the
        /// constructor and in changeFormStatus.
        /// </summary>
        private String interfacePassword = null;

        /// <summary>
        /// Set by the stop button; the read loop and the first ticker thread both exit on it, while
        /// sheet threads already started run to completion.
        /// </summary>
        private Boolean readCancelled = false;
        /// <summary>
        /// readFinished means the folder listing was walked to its end; processFinished
        /// additionally means no sheet thread is still in flight. The ticker waits for both, and
        /// changeFormStatus clears them at the start and end of each run.
        /// </summary>
        private Boolean readFinished = false;
        private Boolean processFinished = false;

        private Boolean sendInfoFinished = false;
        /// <summary>
        /// Copy of the checkbox taken in changeFormStatus, so the worker thread reads a value fixed
        /// when the run started.
        /// </summary>
        private Boolean sendInfo2Server = false;

        /// <summary>
        /// readSheetCount, processedSheetCount, invalidSheetCount and repititiveSheetCount are
        /// zeroed only in the constructor, so the labels accumulate over several runs in one form;
        /// lastreadSheetCount is reset by each run and counts only that run's .jpg files.
        /// </summary>
        private int readSheetCount = 0;
        private int lastreadSheetCount = 0;
        /// <summary>
        /// In-flight sheet threads: raised before each thread starts and lowered as each ends, so
        /// zero after the listing means processing is done.
        /// </summary>
        private int processingSheetCount = 0;
        private int processedSheetCount = 0;
        private int invalidSheetCount = 0;
        /// <summary>
        /// Sheets that storeAnswerSheet reported as repetitive; they are still counted in
        /// processedSheetCount.
        /// </summary>
        private int repititiveSheetCount = 0;

        private LauncherProfile lp;
        /// <summary>
        /// Template name chosen in startStop_Click before the worker starts; static and read by
        /// every sheet thread of the run.
        /// </summary>
        private static String scanTemplate;
        private static ReadStatus readStatus;
        /// <summary>
        /// The title gets the profile name and both combos default to their first entry. If
        /// testSettings throws, the message is shown and the form closes before the registry key is
        /// opened, so rk can stay null, which Dispose allows for.
        /// </summary>
        public OMRSystemParserForm(LauncherProfile lp)
        {
            this.lp = lp;
            InitializeComponent();
            Text += " - " + lp.name;
            cbSheetSize.SelectedIndex = 0;
            cbAnswerSheetType.SelectedIndex = 0;
            try
            {
                OMRSystemInterface.testSettings(lp, null);
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message,"خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                return;
            }
            rk = OMRSystemInterface.getRegistryKey(lp, true);
            chbSendInfo2Server.Enabled = ((interfacePassword = rk.GetValue("interfacePassword").ToString()).Length > 0);
            chbSendInfo2Server.Checked = chbSendInfo2Server.Enabled;
            cbDeleteOldProcessedInfo.Enabled = chbDeleteProcessedFiles.Enabled = chbSendInfo2Server.Enabled;
            readSheetCount = lastreadSheetCount = processingSheetCount = processedSheetCount = invalidSheetCount = repititiveSheetCount = 0;
        }

        #region Form Control Events
        private void cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// btnClose is disabled only while a run is active, so its Enabled state tells start from
        /// stop. Starting maps the sheet-type index to a template name, e.g. index 2 to the Q120A5
        /// template, then resets the form and passes the folder path to the worker. Stopping only
        /// raises readCancelled and disables the button until changeFormStatus re-enables it on
        /// completion.
        /// </summary>
        private void startStop_Click(object sender, EventArgs e)
        {
            if (btnClose.Enabled)
            {
                switch (cbAnswerSheetType.SelectedIndex)
                {
                    case 0:
                        scanTemplate = "Melvivia_AnswerSheet_Q60A4_A5_FA";
                        break;
                    case 1:
                        scanTemplate = "Melvivia_AnswerSheet_Q120A4_A4_FA";
                        break;
                    case 2:
                        scanTemplate = "Melvivia_AnswerSheet_Q120A5_A4_FA";
                        break;
                    case 3:
                        scanTemplate = "Melvivia_AnswerSheet_Q225A4_A4_FA";
                        break;
                    case 4:
                        scanTemplate = "Melvivia_AnswerSheet_Q225A5_A4_FA";
                        break;
                }
                changeFormStatus(true);
                bgWorker.RunWorkerAsync(tbProcessPath.Text);
            }
            else
            {
                readCancelled = true;
                btnStartStop.Enabled = false;
            }
        }

        private void close_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Inputs are locked while isOperating, the start/stop button is enabled either way, and
        /// the progress bar returns to 0 of 100.
        /// </summary>
        private void changeFormStatus(Boolean isOperating)
        {
            cbSheetSize.Enabled = cbAnswerSheetType.Enabled = btnClose.Enabled = !isOperating;
            chbSendInfo2Server.Enabled = !String.IsNullOrEmpty(interfacePassword) && !isOperating;
            cbDeleteOldProcessedInfo.Enabled = chbDeleteProcessedFiles.Enabled = chbSendInfo2Server.Enabled;
            tbProcessPath.Enabled = btnChooseProcessPath.Enabled = !isOperating;
            btnStartStop.Text = isOperating ? "توقف عملیات" : "شروع عملیات";
            btnStartStop.Enabled = true;
            lblCurrentStatus.Text = isOperating ? "در حال شروع عملیات..." : "";
            progressBar.Value = 0;
            progressBar.Maximum = 100;
            sendInfo2Server = chbSendInfo2Server.Checked;
            readFinished = processFinished = sendInfoFinished = readCancelled = false;
        }

        /// <summary>
        /// Opens the scan folder in the shell, where each failed image has a .error.log file beside
        /// it.
        /// </summary>
        private void lblViewInvalidSheets_Click(object sender, EventArgs e)
        {
            Process.Start(new ProcessStartInfo
            {
                FileName = tbProcessPath.Text,
                UseShellExecute = true,
                Verb = "open"
            });
        }

        private void btnChooseProcessPath_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                fbd.SelectedPath = tbProcessPath.Text;
                if ((fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK) && !String.IsNullOrWhiteSpace(fbd.SelectedPath))
                {
                    tbProcessPath.Text = fbd.SelectedPath;
                }
            }
        }

        /// <summary>
        /// Start is allowed only while the text names an existing directory.
        /// </summary>
        private void tbProcessPath_TextChanged(object sender, EventArgs e)
        {
            btnStartStop.Enabled = Directory.Exists(tbProcessPath.Text);
        }
        #endregion

        #region BackgroundWorker Events
        /// <summary>
        /// Runs on the worker thread with the folder path as argument. Directory.GetFiles lists
        /// only the top level, and every file whose name ends in .jpg in any letter case gets its
        /// own thread, with no limit on how many run at once.
        /// </summary>
        private void bgWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            lastreadSheetCount = 0;

            // Started before the old data is deleted, so the UI keeps ticking during that step
            // too.
            Thread progressThread = new Thread(new ThreadStart(delegate
            {
                // This thread only ticks the UI every 100 ms. It stops on cancel, on both flags
                // being set, when the worker has ended, or when ReportProgress throws.
                while (!readCancelled && (!readFinished || !processFinished) && bgWorker.IsBusy)
                {
                    try
                    {
                        Thread.Sleep(100);
                        bgWorker.ReportProgress(1);
                    }
                    catch
                    {
                        break;
                    }
                }
            }));
            progressThread.Start();

            // Clears the profile's stored answer sheets before this run stores any new ones.
            if (cbDeleteOldProcessedInfo.Checked)
            {
                OMRSystemInterface.deleteAllAnswerSheets(lp);
            }

            readStatus = ReadStatus.OK;
            String[] sheetPaths = Directory.GetFiles((String)e.Argument);

            int i = 0;

            while (!readCancelled && !readFinished)
            {
                // Reaching the end of the list ends reading; e.g. two .jpg files and one .txt
                // leave lastreadSheetCount at 2, so readStatus stays OK.
                if (i == sheetPaths.Length)
                {
                    if (lastreadSheetCount == 0)
                        readStatus = ReadStatus.noSheetAvailable;
                    // A sheet thread that ends before readFinished is set leaves processFinished
                    // to this check, which comes after it. An example is a folder with no .jpg
                    // files.
                    readFinished = true;
                    if (Interlocked.CompareExchange(ref processingSheetCount, 0, 0) == 0)
                        processFinished = true;
                    break;
                }
                String sheetPath = sheetPaths[i++];
                if (sheetPath.ToLower().EndsWith(".jpg"))
                {
                    // All three counters rise before the thread starts, so processingSheetCount
                    // cannot reach zero while this sheet is still pending.
                    Interlocked.Increment(ref lastreadSheetCount);
                    Interlocked.Increment(ref readSheetCount);
                    Interlocked.Increment(ref processingSheetCount);
                    new Thread(new ParameterizedThreadStart(delegate(object answerSheetFilename)
                    {
                        try
                        {
                            // A null result counts as a parse failure and takes the invalid path
                            // below.
                            MelviviaAnswerSheet answerSheet = OMRSystemInterface.parseAnswerSheet(answerSheetFilename.ToString(), scanTemplate, true);
                            if (answerSheet == null)
                            {
                                throw new Exception("Could not parse datasheet correctly: " + answerSheetFilename);
                            }
                            // Store errors are rewrapped so the log names the database step.
                            try
                            {
                                Boolean repetitive;
                                OMRSystemInterface.storeAnswerSheet(lp, answerSheet, out repetitive, Path.GetFileName(answerSheetFilename.ToString()));
                                if (repetitive)
                                {
                                    Interlocked.Increment(ref repititiveSheetCount);
                                }
                            }
                            catch (Exception ex)
                            {
                                throw new Exception("Could not save datasheet info into the database: " + ex.Message);
                            }

                            // Deleting the image is optional and any failure is ignored; the sheet
                            // still counts as processed.
                            try
                            {
                                if (chbDeleteProcessedFiles.Checked)
                                {
                                    File.Delete(answerSheetFilename.ToString());
                                }
                            }
                            catch
                            {

                            }

                            Interlocked.Increment(ref processedSheetCount);
                        }
                        catch (Exception ex)
                        {
                            // The exception text goes to a .error.log beside the image; if that
                            // write fails the sheet is still counted invalid.
                            try
                            {
                                File.WriteAllText(answerSheetFilename.ToString() + ".error.log", ex.ToString());
                            }
                            catch
                            {

                            }
                            Interlocked.Increment(ref invalidSheetCount);
                        }
                        // Only the thread that brings the in-flight count to zero after the listing
                        // ended marks processing finished.
                        if (Interlocked.Decrement(ref processingSheetCount) == 0 && readFinished)
                            processFinished = true;
                    })).Start(sheetPath);
                }
            }
            // Waits for the ticker, which ends once reading and processing are both finished or
            // the run is cancelled; after a cancel, sheet threads may still be running past this
            // point.
            progressThread.Join();

            // Upload runs only for an uncancelled run with sending chosen at start and a nonzero
            // processedSheetCount, which includes earlier runs in this form; a second ticker
            // reports until beginSendInfoToServer returns.
            if (!readCancelled && sendInfo2Server && (processedSheetCount > 0))
            {
                progressThread = new Thread(new ThreadStart(delegate
                {
                    while (!sendInfoFinished)
                    {
                        try
                        {
                            Thread.Sleep(100);
                            bgWorker.ReportProgress(1);
                        }
                        catch
                        {
                            break;
                        }
                    }
                }));
                progressThread.Start();
                OMRSystemInterface.beginSendInfoToServer(lp);
                sendInfoFinished = true;
                progressThread.Join();
            }
        }

        /// <summary>
        /// Runs on the UI thread for each tick; the reported value is ignored and the bar steps 0
        /// to 99 and wraps, e.g. 99 goes to 0. Counters are read without locks, and the status text
        /// prefers cancel, then processing, then sending, then reading.
        /// </summary>
        private void bgWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            if (!IsDisposed)
            {
                progressBar.Value = (progressBar.Value + 1) % 100;
                lblScannedSheetCount.Text = readSheetCount.ToString();
                lblProcessingSheetCount.Text = processingSheetCount.ToString();
                lblProcessedSheetCount.Text = processedSheetCount + (repititiveSheetCount > 0 ? String.Format(" ({0} مورد تکراری)", repititiveSheetCount) : "");
                lblInvalidSheetCount.Text = invalidSheetCount.ToString();
                lblViewInvalidSheets.Enabled = invalidSheetCount > 0;
                lblCurrentStatus.Text = readCancelled ? "در حال لغو عملیات..." :
                                        (processingSheetCount > 0 ? "در حال پردازش اطلاعات..." :
                                        (readFinished && sendInfo2Server && processedSheetCount > 0 ? "در حال ارسال اطلاعات به سرور..." : "در حال خواندن پاسخنامه ها..."));
                Update();
            }
        }

        /// <summary>
        /// An exception from DoWork becomes unknownError. A message appears only when the run read
        /// no .jpg, so errors after some sheets were read show no dialog; the form returns to idle
        /// either way.
        /// </summary>
        private void bgWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (!IsDisposed)
            {
                if (e.Error != null)
                    readStatus = ReadStatus.unknownError;
                if ((lastreadSheetCount == 0) && (readStatus != ReadStatus.OK))
                {
                    MessageBox.Show(this, readStatus == ReadStatus.noPathAvailable ? "مسیر انتخابی اشتباه است" :
                                          readStatus == ReadStatus.noSheetAvailable ? "هیچ فایلی در مسیر تعیین شده یافت نشد، لطفا مطمئن شوید برگه های پاسخنامه با فرمت jpg و به صورت سیاه و سفید اسکن شده و در مسیر موردنظر قرار دارند" :
                                          "خطای ناشناس حین پردازش", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                changeFormStatus(false);
            }
        }
        #endregion
    }
}

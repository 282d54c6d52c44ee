namespace TaltaDex
{
    partial class OMRSystemParserForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && rk != null)
            {
                rk.Close();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblSheetSize = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnStartStop = new System.Windows.Forms.Button();
            this.lblAnswerSheetType = new System.Windows.Forms.Label();
            this.cbSheetSize = new System.Windows.Forms.ComboBox();
            this.cbAnswerSheetType = new System.Windows.Forms.ComboBox();
            this.lblReadSheets = new System.Windows.Forms.Label();
            this.lblProcessedSheets = new System.Windows.Forms.Label();
            this.lblProcessingSheets = new System.Windows.Forms.Label();
            this.lblInvalidSheets = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lblScannedSheetCount = new System.Windows.Forms.Label();
            this.lblProcessingSheetCount = new System.Windows.Forms.Label();
            this.lblProcessedSheetCount = new System.Windows.Forms.Label();
            this.lblInvalidSheetCount = new System.Windows.Forms.Label();
            this.lblViewInvalidSheets = new System.Windows.Forms.Label();
            this.chbSendInfo2Server = new System.Windows.Forms.CheckBox();
            this.lblCurrentStatus = new System.Windows.Forms.Label();
            this.bgWorker = new System.ComponentModel.BackgroundWorker();
            this.label1 = new System.Windows.Forms.Label();
            this.tbProcessPath = new System.Windows.Forms.TextBox();
            this.btnChooseProcessPath = new System.Windows.Forms.Button();
            this.chbDeleteProcessedFiles = new System.Windows.Forms.CheckBox();
            this.cbDeleteOldProcessedInfo = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // lblSheetSize
            // 
            this.lblSheetSize.AutoSize = true;
            this.lblSheetSize.Location = new System.Drawing.Point(324, 32);
            this.lblSheetSize.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSheetSize.Name = "lblSheetSize";
            this.lblSheetSize.Size = new System.Drawing.Size(75, 17);
            this.lblSheetSize.TabIndex = 0;
            this.lblSheetSize.Text = "سایز برگه ها :";
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(160, 435);
            this.btnClose.Margin = new System.Windows.Forms.Padding(4);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(105, 28);
            this.btnClose.TabIndex = 12;
            this.btnClose.Text = "بستن";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.close_Click);
            // 
            // btnStartStop
            // 
            this.btnStartStop.Enabled = false;
            this.btnStartStop.Location = new System.Drawing.Point(277, 435);
            this.btnStartStop.Margin = new System.Windows.Forms.Padding(4);
            this.btnStartStop.Name = "btnStartStop";
            this.btnStartStop.Size = new System.Drawing.Size(105, 28);
            this.btnStartStop.TabIndex = 11;
            this.btnStartStop.Text = "شروع پردازش";
            this.btnStartStop.UseVisualStyleBackColor = true;
            this.btnStartStop.Click += new System.EventHandler(this.startStop_Click);
            // 
            // lblAnswerSheetType
            // 
            this.lblAnswerSheetType.AutoSize = true;
            this.lblAnswerSheetType.Location = new System.Drawing.Point(324, 69);
            this.lblAnswerSheetType.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblAnswerSheetType.Name = "lblAnswerSheetType";
            this.lblAnswerSheetType.Size = new System.Drawing.Size(75, 17);
            this.lblAnswerSheetType.TabIndex = 13;
            this.lblAnswerSheetType.Text = "نوع پاسخنامه :";
            // 
            // cbSheetSize
            // 
            this.cbSheetSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSheetSize.DropDownWidth = 150;
            this.cbSheetSize.FormattingEnabled = true;
            this.cbSheetSize.Items.AddRange(new object[] {
            "A4",
            "A5"});
            this.cbSheetSize.Location = new System.Drawing.Point(104, 29);
            this.cbSheetSize.Name = "cbSheetSize";
            this.cbSheetSize.Size = new System.Drawing.Size(213, 24);
            this.cbSheetSize.TabIndex = 14;
            // 
            // cbAnswerSheetType
            // 
            this.cbAnswerSheetType.Cursor = System.Windows.Forms.Cursors.Default;
            this.cbAnswerSheetType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAnswerSheetType.DropDownWidth = 150;
            this.cbAnswerSheetType.FormattingEnabled = true;
            this.cbAnswerSheetType.Items.AddRange(new object[] {
            "60 سوال 4 گزینه ای",
            "120 سوال 4 گزینه ای",
            "120 سوال 5 گزینه ای",
            "225 سوال 4 گزینه ای",
            "225 سوال 5 گزینه ای"});
            this.cbAnswerSheetType.Location = new System.Drawing.Point(104, 66);
            this.cbAnswerSheetType.Name = "cbAnswerSheetType";
            this.cbAnswerSheetType.Size = new System.Drawing.Size(213, 24);
            this.cbAnswerSheetType.TabIndex = 15;
            // 
            // lblReadSheets
            // 
            this.lblReadSheets.AutoSize = true;
            this.lblReadSheets.Location = new System.Drawing.Point(324, 153);
            this.lblReadSheets.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblReadSheets.Name = "lblReadSheets";
            this.lblReadSheets.Size = new System.Drawing.Size(155, 17);
            this.lblReadSheets.TabIndex = 16;
            this.lblReadSheets.Text = "تعداد پاسخنامه های خوانده شده :";
            // 
            // lblProcessedSheets
            // 
            this.lblProcessedSheets.AutoSize = true;
            this.lblProcessedSheets.Location = new System.Drawing.Point(325, 225);
            this.lblProcessedSheets.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblProcessedSheets.Name = "lblProcessedSheets";
            this.lblProcessedSheets.Size = new System.Drawing.Size(213, 17);
            this.lblProcessedSheets.TabIndex = 17;
            this.lblProcessedSheets.Text = "تعداد پاسخ نامه های با موفقیت پردازش شده :";
            // 
            // lblProcessingSheets
            // 
            this.lblProcessingSheets.AutoSize = true;
            this.lblProcessingSheets.Location = new System.Drawing.Point(324, 188);
            this.lblProcessingSheets.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblProcessingSheets.Name = "lblProcessingSheets";
            this.lblProcessingSheets.Size = new System.Drawing.Size(184, 17);
            this.lblProcessingSheets.TabIndex = 18;
            this.lblProcessingSheets.Text = "تعداد پاسخ نامه های در حال پردازش :";
            // 
            // lblInvalidSheets
            // 
            this.lblInvalidSheets.AutoSize = true;
            this.lblInvalidSheets.Location = new System.Drawing.Point(325, 261);
            this.lblInvalidSheets.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblInvalidSheets.Name = "lblInvalidSheets";
            this.lblInvalidSheets.Size = new System.Drawing.Size(185, 17);
            this.lblInvalidSheets.TabIndex = 19;
            this.lblInvalidSheets.Text = "تعداد پاسخ نامه های غیرقابل پردازش :";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(160, 405);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(222, 23);
            this.progressBar.TabIndex = 20;
            // 
            // lblScannedSheetCount
            // 
            this.lblScannedSheetCount.Location = new System.Drawing.Point(119, 153);
            this.lblScannedSheetCount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblScannedSheetCount.Name = "lblScannedSheetCount";
            this.lblScannedSheetCount.Size = new System.Drawing.Size(198, 17);
            this.lblScannedSheetCount.TabIndex = 21;
            this.lblScannedSheetCount.Text = "0";
            this.lblScannedSheetCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblProcessingSheetCount
            // 
            this.lblProcessingSheetCount.Location = new System.Drawing.Point(119, 189);
            this.lblProcessingSheetCount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblProcessingSheetCount.Name = "lblProcessingSheetCount";
            this.lblProcessingSheetCount.Size = new System.Drawing.Size(197, 17);
            this.lblProcessingSheetCount.TabIndex = 22;
            this.lblProcessingSheetCount.Text = "0";
            this.lblProcessingSheetCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblProcessedSheetCount
            // 
            this.lblProcessedSheetCount.Location = new System.Drawing.Point(119, 225);
            this.lblProcessedSheetCount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblProcessedSheetCount.Name = "lblProcessedSheetCount";
            this.lblProcessedSheetCount.Size = new System.Drawing.Size(198, 17);
            this.lblProcessedSheetCount.TabIndex = 23;
            this.lblProcessedSheetCount.Text = "0";
            this.lblProcessedSheetCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblInvalidSheetCount
            // 
            this.lblInvalidSheetCount.Location = new System.Drawing.Point(273, 262);
            this.lblInvalidSheetCount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblInvalidSheetCount.Name = "lblInvalidSheetCount";
            this.lblInvalidSheetCount.Size = new System.Drawing.Size(43, 17);
            this.lblInvalidSheetCount.TabIndex = 24;
            this.lblInvalidSheetCount.Text = "0";
            this.lblInvalidSheetCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblViewInvalidSheets
            // 
            this.lblViewInvalidSheets.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblViewInvalidSheets.Enabled = false;
            this.lblViewInvalidSheets.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblViewInvalidSheets.Location = new System.Drawing.Point(190, 263);
            this.lblViewInvalidSheets.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblViewInvalidSheets.Name = "lblViewInvalidSheets";
            this.lblViewInvalidSheets.Size = new System.Drawing.Size(62, 17);
            this.lblViewInvalidSheets.TabIndex = 25;
            this.lblViewInvalidSheets.Text = "مشاهده";
            this.lblViewInvalidSheets.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblViewInvalidSheets.Click += new System.EventHandler(this.lblViewInvalidSheets_Click);
            // 
            // chbSendInfo2Server
            // 
            this.chbSendInfo2Server.AutoSize = true;
            this.chbSendInfo2Server.Location = new System.Drawing.Point(103, 349);
            this.chbSendInfo2Server.Name = "chbSendInfo2Server";
            this.chbSendInfo2Server.Size = new System.Drawing.Size(243, 21);
            this.chbSendInfo2Server.TabIndex = 26;
            this.chbSendInfo2Server.Text = "ارسال اطلاعات به سرور پس از پایان پردازش";
            this.chbSendInfo2Server.UseVisualStyleBackColor = true;
            // 
            // lblCurrentStatus
            // 
            this.lblCurrentStatus.Location = new System.Drawing.Point(74, 378);
            this.lblCurrentStatus.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblCurrentStatus.Name = "lblCurrentStatus";
            this.lblCurrentStatus.Size = new System.Drawing.Size(400, 20);
            this.lblCurrentStatus.TabIndex = 27;
            this.lblCurrentStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // bgWorker
            // 
            this.bgWorker.WorkerReportsProgress = true;
            this.bgWorker.WorkerSupportsCancellation = true;
            this.bgWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorker_DoWork);
            this.bgWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgWorker_ProgressChanged);
            this.bgWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorker_RunWorkerCompleted);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(326, 116);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(192, 17);
            this.label1.TabIndex = 28;
            this.label1.Text = "مسیر پوشه فایل های تصویر اسکن شده :";
            // 
            // tbProcessPath
            // 
            this.tbProcessPath.Location = new System.Drawing.Point(104, 113);
            this.tbProcessPath.Name = "tbProcessPath";
            this.tbProcessPath.Size = new System.Drawing.Size(210, 22);
            this.tbProcessPath.TabIndex = 29;
            this.tbProcessPath.TextChanged += new System.EventHandler(this.tbProcessPath_TextChanged);
            // 
            // btnChooseProcessPath
            // 
            this.btnChooseProcessPath.Location = new System.Drawing.Point(23, 113);
            this.btnChooseProcessPath.Name = "btnChooseProcessPath";
            this.btnChooseProcessPath.Size = new System.Drawing.Size(75, 23);
            this.btnChooseProcessPath.TabIndex = 30;
            this.btnChooseProcessPath.Text = "Browse";
            this.btnChooseProcessPath.UseVisualStyleBackColor = true;
            this.btnChooseProcessPath.Click += new System.EventHandler(this.btnChooseProcessPath_Click);
            // 
            // chbDeleteProcessedFiles
            // 
            this.chbDeleteProcessedFiles.AutoSize = true;
            this.chbDeleteProcessedFiles.Location = new System.Drawing.Point(191, 322);
            this.chbDeleteProcessedFiles.Name = "chbDeleteProcessedFiles";
            this.chbDeleteProcessedFiles.Size = new System.Drawing.Size(159, 21);
            this.chbDeleteProcessedFiles.TabIndex = 31;
            this.chbDeleteProcessedFiles.Text = "حذف فایل های پردازش شده";
            this.chbDeleteProcessedFiles.UseVisualStyleBackColor = true;
            // 
            // cbDeleteOldProcessedInfo
            // 
            this.cbDeleteOldProcessedInfo.AutoSize = true;
            this.cbDeleteOldProcessedInfo.Location = new System.Drawing.Point(43, 295);
            this.cbDeleteOldProcessedInfo.Name = "cbDeleteOldProcessedInfo";
            this.cbDeleteOldProcessedInfo.Size = new System.Drawing.Size(300, 21);
            this.cbDeleteOldProcessedInfo.TabIndex = 32;
            this.cbDeleteOldProcessedInfo.Text = "حذف اطلاعات مربوط به پردازش قبلی (در صورت وجود)";
            this.cbDeleteOldProcessedInfo.UseVisualStyleBackColor = true;
            // 
            // OMRSystemParserForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(632, 508);
            this.ControlBox = false;
            this.Controls.Add(this.cbDeleteOldProcessedInfo);
            this.Controls.Add(this.chbDeleteProcessedFiles);
            this.Controls.Add(this.btnChooseProcessPath);
            this.Controls.Add(this.tbProcessPath);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblCurrentStatus);
            this.Controls.Add(this.chbSendInfo2Server);
            this.Controls.Add(this.lblViewInvalidSheets);
            this.Controls.Add(this.lblInvalidSheetCount);
            this.Controls.Add(this.lblProcessedSheetCount);
            this.Controls.Add(this.lblProcessingSheetCount);
            this.Controls.Add(this.lblScannedSheetCount);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.lblInvalidSheets);
            this.Controls.Add(this.lblProcessingSheets);
            this.Controls.Add(this.lblProcessedSheets);
            this.Controls.Add(this.lblReadSheets);
            this.Controls.Add(this.cbAnswerSheetType);
            this.Controls.Add(this.cbSheetSize);
            this.Controls.Add(this.lblAnswerSheetType);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnStartStop);
            this.Controls.Add(this.lblSheetSize);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OMRSystemParserForm";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "پردازش برگه های امتحانی";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblSheetSize;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnStartStop;
        private System.Windows.Forms.Label lblAnswerSheetType;
        private System.Windows.Forms.ComboBox cbSheetSize;
        private System.Windows.Forms.ComboBox cbAnswerSheetType;
        private System.Windows.Forms.Label lblReadSheets;
        private System.Windows.Forms.Label lblProcessedSheets;
        private System.Windows.Forms.Label lblProcessingSheets;
        private System.Windows.Forms.Label lblInvalidSheets;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label lblScannedSheetCount;
        private System.Windows.Forms.Label lblProcessingSheetCount;
        private System.Windows.Forms.Label lblProcessedSheetCount;
        private System.Windows.Forms.Label lblInvalidSheetCount;
        private System.Windows.Forms.Label lblViewInvalidSheets;
        private System.Windows.Forms.CheckBox chbSendInfo2Server;
        private System.Windows.Forms.Label lblCurrentStatus;
        private System.ComponentModel.BackgroundWorker bgWorker;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbProcessPath;
        private System.Windows.Forms.Button btnChooseProcessPath;
        private System.Windows.Forms.CheckBox chbDeleteProcessedFiles;
        private System.Windows.Forms.CheckBox cbDeleteOldProcessedInfo;
    }
}

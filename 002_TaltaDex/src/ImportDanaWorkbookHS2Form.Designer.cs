namespace TaltaDex
{
    partial class ImportDanaWorkbookHS2Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label passwordLabel;
        private System.Windows.Forms.TextBox password;
        private System.Windows.Forms.Button cancel;
        private System.Windows.Forms.Button save;
        private System.Windows.Forms.Label eduYearLabel;
        private System.Windows.Forms.ComboBox eduYear;
        private System.Windows.Forms.Button confirmPassBtn;
        private System.Windows.Forms.Label wTemplateLabel;
        private System.Windows.Forms.ComboBox wTemplate;
        private System.Windows.Forms.TextBox DanaSystemIP;
        private System.Windows.Forms.Label DanaIPLabel;
        private System.Windows.Forms.TextBox DanaSchoolCode;
        private System.Windows.Forms.Label DanaSchoolCodeLabel;
        private System.Windows.Forms.Label mostamar1Label;
        private System.Windows.Forms.ComboBox mostamar1;
        private System.Windows.Forms.Label payani1Label;
        private System.Windows.Forms.ComboBox payani1;
        private System.Windows.Forms.Label payani2Label;
        private System.Windows.Forms.ComboBox payani2;
        private System.Windows.Forms.Label mostamar2Label;
        private System.Windows.Forms.ComboBox mostamar2;
        private System.Windows.Forms.Label finalLabel;
        private System.Windows.Forms.ComboBox final;
        private System.Windows.Forms.Label yearLabel;
        private System.Windows.Forms.ComboBox year;
        private System.Windows.Forms.Label tajdidLabel;
        private System.Windows.Forms.ComboBox tajdid;
        private System.Windows.Forms.Label termLabel;
        private System.Windows.Forms.ComboBox term;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.passwordLabel = new System.Windows.Forms.Label();
            this.password = new System.Windows.Forms.TextBox();
            this.cancel = new System.Windows.Forms.Button();
            this.save = new System.Windows.Forms.Button();
            this.eduYearLabel = new System.Windows.Forms.Label();
            this.eduYear = new System.Windows.Forms.ComboBox();
            this.confirmPassBtn = new System.Windows.Forms.Button();
            this.wTemplateLabel = new System.Windows.Forms.Label();
            this.wTemplate = new System.Windows.Forms.ComboBox();
            this.DanaSystemIP = new System.Windows.Forms.TextBox();
            this.DanaIPLabel = new System.Windows.Forms.Label();
            this.DanaSchoolCode = new System.Windows.Forms.TextBox();
            this.DanaSchoolCodeLabel = new System.Windows.Forms.Label();
            this.mostamar1Label = new System.Windows.Forms.Label();
            this.mostamar1 = new System.Windows.Forms.ComboBox();
            this.payani1Label = new System.Windows.Forms.Label();
            this.payani1 = new System.Windows.Forms.ComboBox();
            this.payani2Label = new System.Windows.Forms.Label();
            this.payani2 = new System.Windows.Forms.ComboBox();
            this.mostamar2Label = new System.Windows.Forms.Label();
            this.mostamar2 = new System.Windows.Forms.ComboBox();
            this.finalLabel = new System.Windows.Forms.Label();
            this.final = new System.Windows.Forms.ComboBox();
            this.yearLabel = new System.Windows.Forms.Label();
            this.year = new System.Windows.Forms.ComboBox();
            this.tajdidLabel = new System.Windows.Forms.Label();
            this.tajdid = new System.Windows.Forms.ComboBox();
            this.termLabel = new System.Windows.Forms.Label();
            this.term = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // passwordLabel
            // 
            this.passwordLabel.AutoSize = true;
            this.passwordLabel.Location = new System.Drawing.Point(298, 87);
            this.passwordLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new System.Drawing.Size(114, 17);
            this.passwordLabel.TabIndex = 4;
            this.passwordLabel.Text = "رمز دسترسی به سرور";
            // 
            // password
            // 
            this.password.Location = new System.Drawing.Point(102, 83);
            this.password.Margin = new System.Windows.Forms.Padding(4);
            this.password.Name = "password";
            this.password.PasswordChar = '*';
            this.password.Size = new System.Drawing.Size(187, 22);
            this.password.TabIndex = 5;
            // 
            // cancel
            // 
            this.cancel.Location = new System.Drawing.Point(103, 513);
            this.cancel.Margin = new System.Windows.Forms.Padding(4);
            this.cancel.Name = "cancel";
            this.cancel.Size = new System.Drawing.Size(96, 28);
            this.cancel.TabIndex = 28;
            this.cancel.Text = "لغو";
            this.cancel.UseVisualStyleBackColor = true;
            this.cancel.Click += new System.EventHandler(this.cancel_Click);
            // 
            // save
            // 
            this.save.Location = new System.Drawing.Point(226, 513);
            this.save.Margin = new System.Windows.Forms.Padding(4);
            this.save.Name = "save";
            this.save.Size = new System.Drawing.Size(101, 28);
            this.save.TabIndex = 27;
            this.save.Text = "ذخیره";
            this.save.UseVisualStyleBackColor = true;
            this.save.Click += new System.EventHandler(this.save_Click);
            // 
            // eduYearLabel
            // 
            this.eduYearLabel.AutoSize = true;
            this.eduYearLabel.Location = new System.Drawing.Point(298, 121);
            this.eduYearLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.eduYearLabel.Name = "eduYearLabel";
            this.eduYearLabel.Size = new System.Drawing.Size(67, 17);
            this.eduYearLabel.TabIndex = 7;
            this.eduYearLabel.Text = "سال تحصیلی";
            // 
            // eduYear
            // 
            this.eduYear.FormattingEnabled = true;
            this.eduYear.Location = new System.Drawing.Point(102, 118);
            this.eduYear.Margin = new System.Windows.Forms.Padding(4);
            this.eduYear.Name = "eduYear";
            this.eduYear.Size = new System.Drawing.Size(187, 24);
            this.eduYear.TabIndex = 8;
            this.eduYear.SelectedIndexChanged += new System.EventHandler(this.eduYear_SelectedIndexChanged);
            this.eduYear.SelectedValueChanged += new System.EventHandler(this.eduYear_SelectedValueChanged);
            this.eduYear.TextChanged += new System.EventHandler(this.eduYear_TextChanged);
            // 
            // confirmPassBtn
            // 
            this.confirmPassBtn.Location = new System.Drawing.Point(25, 81);
            this.confirmPassBtn.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.confirmPassBtn.Name = "confirmPassBtn";
            this.confirmPassBtn.Size = new System.Drawing.Size(67, 26);
            this.confirmPassBtn.TabIndex = 6;
            this.confirmPassBtn.Text = "تأیید";
            this.confirmPassBtn.UseVisualStyleBackColor = true;
            this.confirmPassBtn.Click += new System.EventHandler(this.confirmPassBtn_Click);
            // 
            // wTemplateLabel
            // 
            this.wTemplateLabel.AutoSize = true;
            this.wTemplateLabel.Location = new System.Drawing.Point(298, 193);
            this.wTemplateLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.wTemplateLabel.Name = "wTemplateLabel";
            this.wTemplateLabel.Size = new System.Drawing.Size(64, 17);
            this.wTemplateLabel.TabIndex = 11;
            this.wTemplateLabel.Text = "قالب کارنامه";
            // 
            // wTemplate
            // 
            this.wTemplate.FormattingEnabled = true;
            this.wTemplate.Location = new System.Drawing.Point(102, 190);
            this.wTemplate.Margin = new System.Windows.Forms.Padding(4);
            this.wTemplate.Name = "wTemplate";
            this.wTemplate.Size = new System.Drawing.Size(187, 24);
            this.wTemplate.TabIndex = 12;
            this.wTemplate.SelectedIndexChanged += new System.EventHandler(this.wTemplate_SelectedIndexChanged);
            this.wTemplate.SelectedValueChanged += new System.EventHandler(this.wTemplate_SelectedValueChanged);
            this.wTemplate.TextChanged += new System.EventHandler(this.wTemplate_TextChanged);
            // 
            // DanaSystemIP
            // 
            this.DanaSystemIP.Location = new System.Drawing.Point(102, 13);
            this.DanaSystemIP.Margin = new System.Windows.Forms.Padding(4);
            this.DanaSystemIP.MaxLength = 16;
            this.DanaSystemIP.Name = "DanaSystemIP";
            this.DanaSystemIP.Size = new System.Drawing.Size(187, 22);
            this.DanaSystemIP.TabIndex = 1;
            this.DanaSystemIP.Text = "127.0.0.1";
            // 
            // DanaIPLabel
            // 
            this.DanaIPLabel.AutoSize = true;
            this.DanaIPLabel.Location = new System.Drawing.Point(298, 17);
            this.DanaIPLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.DanaIPLabel.Name = "DanaIPLabel";
            this.DanaIPLabel.Size = new System.Drawing.Size(84, 17);
            this.DanaIPLabel.TabIndex = 0;
            this.DanaIPLabel.Text = "آی پی سیستم دانا";
            // 
            // DanaSchoolCode
            // 
            this.DanaSchoolCode.Location = new System.Drawing.Point(102, 47);
            this.DanaSchoolCode.Margin = new System.Windows.Forms.Padding(4);
            this.DanaSchoolCode.MaxLength = 10;
            this.DanaSchoolCode.Name = "DanaSchoolCode";
            this.DanaSchoolCode.Size = new System.Drawing.Size(187, 22);
            this.DanaSchoolCode.TabIndex = 3;
            this.DanaSchoolCode.TextChanged += new System.EventHandler(this.DanaSchoolCode_TextChanged);
            this.DanaSchoolCode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DanaSchoolCode_KeyPress);
            // 
            // DanaSchoolCodeLabel
            // 
            this.DanaSchoolCodeLabel.AutoSize = true;
            this.DanaSchoolCodeLabel.Location = new System.Drawing.Point(298, 51);
            this.DanaSchoolCodeLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.DanaSchoolCodeLabel.Name = "DanaSchoolCodeLabel";
            this.DanaSchoolCodeLabel.Size = new System.Drawing.Size(87, 17);
            this.DanaSchoolCodeLabel.TabIndex = 2;
            this.DanaSchoolCodeLabel.Text = "کد مدرسه در دانا";
            // 
            // mostamar1Label
            // 
            this.mostamar1Label.AutoSize = true;
            this.mostamar1Label.Location = new System.Drawing.Point(298, 231);
            this.mostamar1Label.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.mostamar1Label.Name = "mostamar1Label";
            this.mostamar1Label.Size = new System.Drawing.Size(48, 17);
            this.mostamar1Label.TabIndex = 13;
            this.mostamar1Label.Text = "مستمر 1";
            // 
            // mostamar1
            // 
            this.mostamar1.FormattingEnabled = true;
            this.mostamar1.Location = new System.Drawing.Point(102, 228);
            this.mostamar1.Margin = new System.Windows.Forms.Padding(4);
            this.mostamar1.Name = "mostamar1";
            this.mostamar1.Size = new System.Drawing.Size(187, 24);
            this.mostamar1.TabIndex = 14;
            // 
            // payani1Label
            // 
            this.payani1Label.AutoSize = true;
            this.payani1Label.Location = new System.Drawing.Point(297, 270);
            this.payani1Label.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.payani1Label.Name = "payani1Label";
            this.payani1Label.Size = new System.Drawing.Size(43, 17);
            this.payani1Label.TabIndex = 15;
            this.payani1Label.Text = "پایانی 1";
            // 
            // payani1
            // 
            this.payani1.FormattingEnabled = true;
            this.payani1.Location = new System.Drawing.Point(101, 267);
            this.payani1.Margin = new System.Windows.Forms.Padding(4);
            this.payani1.Name = "payani1";
            this.payani1.Size = new System.Drawing.Size(187, 24);
            this.payani1.TabIndex = 16;
            // 
            // payani2Label
            // 
            this.payani2Label.AutoSize = true;
            this.payani2Label.Location = new System.Drawing.Point(298, 353);
            this.payani2Label.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.payani2Label.Name = "payani2Label";
            this.payani2Label.Size = new System.Drawing.Size(43, 17);
            this.payani2Label.TabIndex = 19;
            this.payani2Label.Text = "پایانی 2";
            // 
            // payani2
            // 
            this.payani2.FormattingEnabled = true;
            this.payani2.Location = new System.Drawing.Point(102, 350);
            this.payani2.Margin = new System.Windows.Forms.Padding(4);
            this.payani2.Name = "payani2";
            this.payani2.Size = new System.Drawing.Size(187, 24);
            this.payani2.TabIndex = 20;
            // 
            // mostamar2Label
            // 
            this.mostamar2Label.AutoSize = true;
            this.mostamar2Label.Location = new System.Drawing.Point(299, 312);
            this.mostamar2Label.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.mostamar2Label.Name = "mostamar2Label";
            this.mostamar2Label.Size = new System.Drawing.Size(48, 17);
            this.mostamar2Label.TabIndex = 17;
            this.mostamar2Label.Text = "مستمر 2";
            // 
            // mostamar2
            // 
            this.mostamar2.FormattingEnabled = true;
            this.mostamar2.Location = new System.Drawing.Point(103, 309);
            this.mostamar2.Margin = new System.Windows.Forms.Padding(4);
            this.mostamar2.Name = "mostamar2";
            this.mostamar2.Size = new System.Drawing.Size(187, 24);
            this.mostamar2.TabIndex = 18;
            // 
            // finalLabel
            // 
            this.finalLabel.AutoSize = true;
            this.finalLabel.Location = new System.Drawing.Point(299, 432);
            this.finalLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.finalLabel.Name = "finalLabel";
            this.finalLabel.Size = new System.Drawing.Size(30, 17);
            this.finalLabel.TabIndex = 23;
            this.finalLabel.Text = "نهایی";
            // 
            // final
            // 
            this.final.FormattingEnabled = true;
            this.final.Location = new System.Drawing.Point(103, 429);
            this.final.Margin = new System.Windows.Forms.Padding(4);
            this.final.Name = "final";
            this.final.Size = new System.Drawing.Size(187, 24);
            this.final.TabIndex = 24;
            // 
            // yearLabel
            // 
            this.yearLabel.AutoSize = true;
            this.yearLabel.Location = new System.Drawing.Point(300, 393);
            this.yearLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.yearLabel.Name = "yearLabel";
            this.yearLabel.Size = new System.Drawing.Size(36, 17);
            this.yearLabel.TabIndex = 21;
            this.yearLabel.Text = "سالیانه";
            // 
            // year
            // 
            this.year.FormattingEnabled = true;
            this.year.Location = new System.Drawing.Point(104, 390);
            this.year.Margin = new System.Windows.Forms.Padding(4);
            this.year.Name = "year";
            this.year.Size = new System.Drawing.Size(187, 24);
            this.year.TabIndex = 22;
            // 
            // tajdidLabel
            // 
            this.tajdidLabel.AutoSize = true;
            this.tajdidLabel.Location = new System.Drawing.Point(299, 470);
            this.tajdidLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.tajdidLabel.Name = "tajdidLabel";
            this.tajdidLabel.Size = new System.Drawing.Size(32, 17);
            this.tajdidLabel.TabIndex = 25;
            this.tajdidLabel.Text = "تجدید";
            // 
            // tajdid
            // 
            this.tajdid.FormattingEnabled = true;
            this.tajdid.Location = new System.Drawing.Point(103, 467);
            this.tajdid.Margin = new System.Windows.Forms.Padding(4);
            this.tajdid.Name = "tajdid";
            this.tajdid.Size = new System.Drawing.Size(187, 24);
            this.tajdid.TabIndex = 26;
            // 
            // termLabel
            // 
            this.termLabel.AutoSize = true;
            this.termLabel.Location = new System.Drawing.Point(298, 157);
            this.termLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.termLabel.Name = "termLabel";
            this.termLabel.Size = new System.Drawing.Size(64, 17);
            this.termLabel.TabIndex = 9;
            this.termLabel.Text = "ترم تحصیلی";
            // 
            // term
            // 
            this.term.FormattingEnabled = true;
            this.term.Location = new System.Drawing.Point(102, 154);
            this.term.Margin = new System.Windows.Forms.Padding(4);
            this.term.Name = "term";
            this.term.Size = new System.Drawing.Size(187, 24);
            this.term.TabIndex = 10;
            // 
            // ImportDanaWorkbookForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(457, 578);
            this.ControlBox = false;
            this.Controls.Add(this.termLabel);
            this.Controls.Add(this.term);
            this.Controls.Add(this.tajdidLabel);
            this.Controls.Add(this.tajdid);
            this.Controls.Add(this.finalLabel);
            this.Controls.Add(this.final);
            this.Controls.Add(this.yearLabel);
            this.Controls.Add(this.year);
            this.Controls.Add(this.payani2Label);
            this.Controls.Add(this.payani2);
            this.Controls.Add(this.mostamar2Label);
            this.Controls.Add(this.mostamar2);
            this.Controls.Add(this.payani1Label);
            this.Controls.Add(this.payani1);
            this.Controls.Add(this.mostamar1Label);
            this.Controls.Add(this.mostamar1);
            this.Controls.Add(this.DanaSchoolCode);
            this.Controls.Add(this.DanaSchoolCodeLabel);
            this.Controls.Add(this.DanaSystemIP);
            this.Controls.Add(this.DanaIPLabel);
            this.Controls.Add(this.wTemplateLabel);
            this.Controls.Add(this.wTemplate);
            this.Controls.Add(this.confirmPassBtn);
            this.Controls.Add(this.eduYearLabel);
            this.Controls.Add(this.eduYear);
            this.Controls.Add(this.cancel);
            this.Controls.Add(this.save);
            this.Controls.Add(this.password);
            this.Controls.Add(this.passwordLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportDanaWorkbookForm";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ورود کارنامه دانا (متوسطه دوره دوم)";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}

using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace TaltaDex
{
    /// <summary>
    /// Fetches students, teachers and courses from the Dana system at the given IP and school code.
    /// It passes them with the chosen education year to DanaInterface.submitDanaInfo for this
    /// profile.
    /// </summary>
    public class ImportDanaInfoHS1Form : Form
    {
        /// <summary>
        /// Opened writable when the form is built, held for the form's lifetime and closed in
        /// Dispose.
        /// </summary>
        RegistryKey rk;
        LauncherProfile lp;
        Dictionary<string, object>[] eduYears;

        public ImportDanaInfoHS1Form(LauncherProfile lp)
        {
            this.lp = lp;
            this.InitializeComponent();
            this.Text += " - " + lp.name;
            this.loadRegistry();
        }

        void loadRegistry()
        {
            rk = DanaInterface.getRegistryKey(lp, true);
            try
            {
                DanaSystemIP.Text = rk.GetValue("DanaSystemIP").ToString();
                DanaSchoolCode.Text = rk.GetValue("DanaSchoolCode").ToString();
                password.Text = SymmetricEncryption.decrypt(rk.GetValue("DanaInterfacePassword").ToString());
            }
            catch
            {
            }
        }

        /// <summary>
        /// Called only after fetchSettings has returned education years, so settings that failed
        /// are not stored. The password is kept encrypted.
        /// </summary>
        void saveRegistry()
        {
            rk.SetValue("DanaSystemIP", DanaSystemIP.Text.Trim());
            rk.SetValue("DanaSchoolCode", DanaSchoolCode.Text.Trim());
            rk.SetValue("DanaInterfacePassword", SymmetricEncryption.encrypt(password.Text.Trim()));
        }

        private void save_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Both buttons stay disabled during the blocking calls. The finally block enables
                // them again, even after the early returns.
                save.Enabled = cancel.Enabled = false;
                if (eduYear.SelectedItem == null)
                {
                    MessageBox.Show("یک سال تحصیلی را از لیست انتخاب کنید", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.eduYear.Focus();
                    return;
                }
                if (!importStudentsInfo.Checked && !importTeachersInfo.Checked && !importCoursesInfo.Checked)
                {
                    MessageBox.Show("دست کم یک گزینه را جهت ورود اطلاعات انتخاب کنید", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // The ComboboxItem value holds the numeric year id added when the list was filled.
                int eduYearId = int.Parse(((ComboboxItem)this.eduYear.SelectedItem).Value.ToString()),
                    eduLevel = -1, eduType = -1;
                Dictionary<string, object>[] students = importStudentsInfo.Checked ? DanaInterface.loadStudents(DanaSystemIP.Text, DanaSchoolCode.Text, false) : null;
                Dictionary<string, object>[] teachers = importTeachersInfo.Checked ? DanaInterface.loadTeachers(DanaSystemIP.Text, DanaSchoolCode.Text, false) : null;
                Dictionary<string, object>[] courses = importCoursesInfo.Checked ? DanaInterface.loadCourses(DanaSystemIP.Text, DanaSchoolCode.Text, false, eduLevel, eduType) : null;
                // Stops when every list comes back empty. An unchecked option counts as empty.
                if ((students == null || students.Length == 0) && (teachers == null || teachers.Length == 0) && (courses == null || courses.Length == 0))
                {
                    MessageBox.Show("هیچ اطلاعاتی با توجه به گزینه های انتخابی یافت نشد", "اطلاعات یافت نشد", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                DanaInterface.submitDanaInfo(this.lp, password.Text, eduYearId, students, teachers, courses);
                MessageBox.Show("اطلاعات با موفقیت واکشی و به سرور ارسال و ثبت شد", "", MessageBoxButtons.OK);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "خطای سرور", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                save.Enabled = cancel.Enabled = true;
            }
        }

        private void cancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void eduYear_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.save.Enabled = this.eduYear.SelectedItem != null;
        }

        private void eduYear_SelectedValueChanged(object sender, System.EventArgs e)
        {
            this.eduYear_TextChanged(sender, e);
        }

        private void eduYear_TextChanged(object sender, System.EventArgs e)
        {
            this.save.Enabled = this.eduYear.SelectedItem != null;
        }

        private void DanaSchoolCode_TextChanged(object sender, System.EventArgs e)
        {
            // Any non-digit clears the whole field. KeyPress stops typed non-digits, so this
            // covers pasted text, such as "12a" becoming empty.
            if (!System.Text.RegularExpressions.Regex.IsMatch(DanaSchoolCode.Text, "^[0-9]+$"))
            {
                this.DanaSchoolCode.Text = "";
            }
        }

        private void DanaSchoolCode_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Control keys such as Backspace pass through. Every other non-digit key is dropped.
            if (!char.IsControl(e.KeyChar))
            {
                if ((e.KeyChar > '9' || e.KeyChar < '0'))
                {
                    e.Handled = true;
                }
            }
        }

        private void confirmPassBtn_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (this.DanaSystemIP.Text.Trim().Length == 0 || this.DanaSchoolCode.Text.Trim().Length == 0)
                {
                    throw new System.Exception("آی پی سیستم دانا و کد مدرسه را وارد کنید");
                }
                // The list is cleared before the fetch, so a failed fetch leaves no stale years.
                // Save stays off until a year is selected, because the finally block re-enables
                // only cancel and confirm.
                this.save.Enabled = this.cancel.Enabled = this.confirmPassBtn.Enabled = false;
                this.eduYear.Enabled = false;
                this.eduYear.Items.Clear();
                this.eduYear.SelectedText = this.eduYear.Text = "";
                DanaInterface.fetchSettings(this.lp, this.DanaSystemIP.Text.Trim(), this.DanaSchoolCode.Text, false, this.password.Text, out eduYears);
                if (eduYears == null || eduYears.Length == 0)
                {
                    throw new System.Exception("هیچ سال تحصیلی در سامانه یافت نشد");
                }
                // show edu years list
                foreach (Dictionary<string, object> eduYear in eduYears)
                {
                    // Each year row needs a "name" and a numeric "id". A bad row throws and the
                    // list stays disabled.
                    this.eduYear.Items.Add(new ComboboxItem(eduYear["name"].ToString(), int.Parse(eduYear["id"].ToString())));
                }
                MessageBox.Show("لطفا سال تحصیلی را انتخاب نمایید", "موفقیت", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.eduYear.Enabled = true;
                this.eduYear.Focus();
                this.saveRegistry();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "خطای سرور", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.cancel.Enabled = this.confirmPassBtn.Enabled = true;
            }
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            // Closes the key opened in loadRegistry.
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
            this.DanaSystemIP = new System.Windows.Forms.TextBox();
            this.DanaIPLabel = new System.Windows.Forms.Label();
            this.DanaSchoolCode = new System.Windows.Forms.TextBox();
            this.DanaSchoolCodeLabel = new System.Windows.Forms.Label();
            this.importStudentsInfo = new System.Windows.Forms.CheckBox();
            this.importTeachersInfo = new System.Windows.Forms.CheckBox();
            this.importCoursesInfo = new System.Windows.Forms.CheckBox();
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
            this.cancel.Location = new System.Drawing.Point(110, 286);
            this.cancel.Margin = new System.Windows.Forms.Padding(4);
            this.cancel.Name = "cancel";
            this.cancel.Size = new System.Drawing.Size(96, 28);
            this.cancel.TabIndex = 17;
            this.cancel.Text = "لغو";
            this.cancel.UseVisualStyleBackColor = true;
            this.cancel.Click += new System.EventHandler(this.cancel_Click);
            // 
            // save
            // 
            this.save.Enabled = false;
            this.save.Location = new System.Drawing.Point(233, 286);
            this.save.Margin = new System.Windows.Forms.Padding(4);
            this.save.Name = "save";
            this.save.Size = new System.Drawing.Size(101, 28);
            this.save.TabIndex = 16;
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
            this.eduYear.Enabled = false;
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
            // importStudentsInfo
            // 
            this.importStudentsInfo.AutoSize = true;
            this.importStudentsInfo.Checked = true;
            this.importStudentsInfo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.importStudentsInfo.Location = new System.Drawing.Point(147, 161);
            this.importStudentsInfo.Name = "importStudentsInfo";
            this.importStudentsInfo.Size = new System.Drawing.Size(160, 21);
            this.importStudentsInfo.TabIndex = 9;
            this.importStudentsInfo.Text = "ورود اطلاعات دانش آموزان";
            this.importStudentsInfo.UseVisualStyleBackColor = true;
            // 
            // importTeachersInfo
            // 
            this.importTeachersInfo.AutoSize = true;
            this.importTeachersInfo.Checked = true;
            this.importTeachersInfo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.importTeachersInfo.Location = new System.Drawing.Point(177, 198);
            this.importTeachersInfo.Name = "importTeachersInfo";
            this.importTeachersInfo.Size = new System.Drawing.Size(130, 21);
            this.importTeachersInfo.TabIndex = 10;
            this.importTeachersInfo.Text = "ورود اطلاعات معلمین";
            this.importTeachersInfo.UseVisualStyleBackColor = true;
            // 
            // importCoursesInfo
            // 
            this.importCoursesInfo.AutoSize = true;
            this.importCoursesInfo.Checked = true;
            this.importCoursesInfo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.importCoursesInfo.Location = new System.Drawing.Point(175, 234);
            this.importCoursesInfo.Name = "importCoursesInfo";
            this.importCoursesInfo.Size = new System.Drawing.Size(132, 21);
            this.importCoursesInfo.TabIndex = 11;
            this.importCoursesInfo.Text = "ورود اطلاعات دروس";
            this.importCoursesInfo.UseVisualStyleBackColor = true;
            // 
            // ImportDanaInfoHS1Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(457, 353);
            this.ControlBox = false;
            this.Controls.Add(this.importCoursesInfo);
            this.Controls.Add(this.importTeachersInfo);
            this.Controls.Add(this.importStudentsInfo);
            this.Controls.Add(this.DanaSchoolCode);
            this.Controls.Add(this.DanaSchoolCodeLabel);
            this.Controls.Add(this.DanaSystemIP);
            this.Controls.Add(this.DanaIPLabel);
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
            this.Name = "ImportDanaInfoHS1Form";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ورود اطلاعات از دانا (متوسطه دوره اول)";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private Label passwordLabel;
        private TextBox password;
        private Button cancel;
        private Button save;
        private Label eduYearLabel;
        private ComboBox eduYear;
        private Button confirmPassBtn;
        private TextBox DanaSystemIP;
        private Label DanaIPLabel;
        private TextBox DanaSchoolCode;
        private Label DanaSchoolCodeLabel;
        private CheckBox importStudentsInfo;
        private CheckBox importTeachersInfo;
        private CheckBox importCoursesInfo;
    }
}

/*
 * Runs a dialog that pulls school data from a Dana system and submits it to the server for the
 * given launcher profile. The IP, school code and encrypted password are read from a registry key
 * on open and written back after a successful settings fetch. The confirm button must run first:
 * it fills the year, branch and major arrays that the later selection handlers read. Choosing a
 * year fills the branch list, and choosing a branch fills the major list with that branch's
 * majors. Save then loads the checked kinds of data and submits them with the chosen year id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TaltaDex
{
    public class ImportDanaInfoHS2Form : Form
    {
        /// <summary>
        /// Opened in loadRegistry, written by saveRegistry and closed in Dispose.
        /// </summary>
        Microsoft.Win32.RegistryKey rk;
        LauncherProfile lp = null;
        /// <summary>
        /// Filled by fetchSettings in confirmPassBtn_Click; entries are read by their "id" and
        /// "name" keys.
        /// </summary>
        Dictionary<string, object>[] eduYears = null;
        /// <summary>
        /// Entries are read by "description" and "code"; every entry is offered whatever year is
        /// chosen.
        /// </summary>
        Dictionary<string, object>[] branches = null;
        /// <summary>
        /// Entries are read by "name", "majorCode" and "branch", the last matched against the
        /// chosen branch code.
        /// </summary>
        Dictionary<string, object>[] majors = null;
        private IContainer components;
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
        private Label branchLabel;
        private ComboBox branch;
        private Label majorLabel;
        private ComboBox major;

        /// <summary>
        /// InitializeComponent has to run before the title is extended and the registry is read,
        /// because both touch controls it creates.
        /// </summary>
        public ImportDanaInfoHS2Form(LauncherProfile lp)
        {
            this.lp = lp;
            InitializeComponent();
            this.Text += " - " + lp.name;
            loadRegistry();
        }

        /// <summary>
        /// RegistryKey.GetValue returns null for a missing name, so ToString throws and the empty
        /// catch stops there. Earlier fields keep what they read, and later ones keep their
        /// designer defaults, such as the IP box's 127.0.0.1.
        /// </summary>
        private void loadRegistry()
        {
            rk = DanaInterface.getRegistryKey(lp, true);
            try
            {
                DanaSystemIP.Text = rk.GetValue("DanaSystemIP").ToString();
                DanaSchoolCode.Text = rk.GetValue("DanaSchoolCode").ToString();
                password.Text = SymmetricEncryption.decrypt(rk.GetValue("DanaInterfacePassword").ToString());
            }
            catch { }
        }

        /// <summary>
        /// Values are trimmed before storing, and the password is stored only in encrypted form.
        /// </summary>
        private void saveRegistry()
        {
            rk.SetValue("DanaSystemIP", DanaSystemIP.Text.Trim());
            rk.SetValue("DanaSchoolCode", DanaSchoolCode.Text.Trim());
            rk.SetValue("DanaInterfacePassword", SymmetricEncryption.encrypt(password.Text.Trim()));
        }

        /// <summary>
        /// Both buttons are disabled while this runs, and the finally block turns them back on,
        /// including after each early validation return.
        /// </summary>
        private void save_Click(object sender, EventArgs e)
        {
            try
            {
                save.Enabled = cancel.Enabled = false;
                if (eduYear.SelectedItem == null)
                {
                    MessageBox.Show("یک سال تحصیلی را از لیست انتخاب کنید", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    eduYear.Focus();
                    return;
                }
                if (!importStudentsInfo.Checked && !importTeachersInfo.Checked && !importCoursesInfo.Checked)
                {
                    MessageBox.Show("دست کم یک گزینه را جهت ورود اطلاعات انتخاب کنید", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (importCoursesInfo.Checked)
                {
                    if(branch.SelectedItem == null)
                    {
                        MessageBox.Show("یک شاخه تحصیلی را از لیست انتخاب کنید", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        branch.Focus();
                        return;
                    }
                    if (major.SelectedItem == null)
                    {
                        MessageBox.Show("یک رشته تحصیلی را از لیست انتخاب کنید", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        major.Focus();
                        return;
                    }
                }
                var eduYearId = int.Parse(((ComboboxItem)eduYear.SelectedItem).Value.ToString());
                // The -1 values are sent only when courses are unchecked, because loadCourses is
                // not called then.
                var branchID = -1;
                var majorID = -1;
                if (importCoursesInfo.Checked)
                {
                    branchID = int.Parse(((ComboboxItem)branch.SelectedItem).Value.ToString());
                    majorID = int.Parse(((ComboboxItem)major.SelectedItem).Value.ToString());
                }
                // Each list is loaded only when its box is checked and is null otherwise, so the
                // empty check below treats null and zero length alike.
                var students = importStudentsInfo.Checked ? DanaInterface.loadStudents(DanaSystemIP.Text, DanaSchoolCode.Text, true) : null;
                var teachers = importTeachersInfo.Checked ? DanaInterface.loadTeachers(DanaSystemIP.Text, DanaSchoolCode.Text, true) : null;
                var courses = importCoursesInfo.Checked ? DanaInterface.loadCourses(DanaSystemIP.Text, DanaSchoolCode.Text, true, branchID, majorID) : null;
                // Submits nothing when every requested list is missing or empty, for example when
                // only teachers is checked and none come back.
                if ((students == null || students.Length == 0) && (teachers == null || teachers.Length == 0) && (courses == null || courses.Length == 0))
                {
                    MessageBox.Show("هیچ اطلاعاتی با توجه به گزینه های انتخابی یافت نشد", "اطلاعات یافت نشد", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                DanaInterface.submitDanaInfo(lp, password.Text, eduYearId, students, teachers, courses);
                MessageBox.Show("اطلاعات با موفقیت واکشی و به سرور ارسال و ثبت شد", "", MessageBoxButtons.OK);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "خطای سرور", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                save.Enabled = cancel.Enabled = true;
            }
        }

        private void cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void eduYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Save needs a year, and a branch and a major only when courses are checked.
            save.Enabled = eduYear.SelectedItem != null && (!importCoursesInfo.Checked || (branch.SelectedItem != null && major.SelectedItem != null));
            // The branch box opens only when a year is chosen and courses are to be imported.
            branch.Enabled = eduYear.SelectedItem != null && importCoursesInfo.Checked;
        }

        /// <summary>
        /// Routes value changes to the same list rebuild that text changes trigger.
        /// </summary>
        private void eduYear_SelectedValueChanged(object sender, EventArgs e)
        {
            eduYear_TextChanged(sender, e);
        }

        /// <summary>
        /// Disables save and empties both dependent lists, then looks up the selected year by id in
        /// eduYears. With year value 7 and an entry whose "id" is "7", every branch is added with
        /// its trimmed description as text and its code as value. The loop variables hide the
        /// fields, so the controls are reached through this.
        /// </summary>
        private void eduYear_TextChanged(object sender, EventArgs e)
        {
            save.Enabled = false;
            if(eduYear.SelectedItem != null)
            {
                branch.Items.Clear();
                major.Items.Clear();
                major.SelectedText = major.Text = branch.Text = branch.SelectedText = "";
                foreach (var eduYear in eduYears)
                    if (int.Parse(((ComboboxItem)this.eduYear.SelectedItem).Value.ToString()) == int.Parse(eduYear["id"].ToString()))
                    {
                        foreach (var branch in branches)
                            this.branch.Items.Add(new ComboboxItem(branch["description"].ToString().Trim(), branch["code"].ToString()));
                        this.branch.Enabled = true;
                        return;
                    }
            }
        }

        /// <summary>
        /// Any text that is not all digits, such as a pasted "12a", clears the whole box.
        /// </summary>
        private void DanaSchoolCode_TextChanged(object sender, EventArgs e)
        {
            if (!System.Text.RegularExpressions.Regex.IsMatch(DanaSchoolCode.Text, @"^[0-9]+$"))
                DanaSchoolCode.Text = "";
        }

        /// <summary>
        /// Control keys such as Backspace pass; any other non-digit key is swallowed by setting
        /// Handled.
        /// </summary>
        private void DanaSchoolCode_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Char.IsControl(e.KeyChar)) return;
            if (e.KeyChar > '9' || e.KeyChar < '0')
                e.Handled = true;
        }
        
        /// <summary>
        /// Needs a non-blank IP and school code, then locks the inputs and clears all three lists
        /// before fetching. fetchSettings fills the year, branch and major arrays, and each year is
        /// added with its name as text and its parsed integer id as value. Settings are saved to
        /// the registry only after the fetch and list fill succeed.
        /// </summary>
        private void confirmPassBtn_Click(object sender, EventArgs e)
        {
            try
            {
                if (DanaSystemIP.Text.Trim().Length == 0 || DanaSchoolCode.Text.Trim().Length == 0)
                    throw new Exception("آی پی سیستم دانا و کد مدرسه را وارد کنید");
                save.Enabled = cancel.Enabled = confirmPassBtn.Enabled = false;
                eduYear.Enabled = branch.Enabled = major.Enabled = false;
                eduYear.Items.Clear();
                branch.Items.Clear();
                major.Items.Clear();
                eduYear.SelectedText = eduYear.Text = branch.SelectedText = branch.Text = major.Text = major.SelectedText = "";
                
                // The out arguments replace the contents of all three array fields on each
                // confirm.
                DanaInterface.fetchSettings(lp, DanaSystemIP.Text.Trim(), DanaSchoolCode.Text, true, password.Text, out eduYears, out branches, true, out majors);
                if (eduYears == null || eduYears.Length == 0)
                    throw new Exception("هیچ سال تحصیلی در سامانه یافت نشد");
                foreach (var eduYear in eduYears)
                    this.eduYear.Items.Add(new ComboboxItem(eduYear["name"].ToString(), int.Parse(eduYear["id"].ToString())));
                MessageBox.Show("لطفا سال تحصیلی را انتخاب نمایید", "موفقیت", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.eduYear.Enabled = true;
                this.eduYear.Focus();
                saveRegistry();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "خطای سرور", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Save stays disabled here, so a year has to be chosen before it can be enabled
                // again.
                cancel.Enabled = confirmPassBtn.Enabled = true;
            }
        }

        /// <summary>
        /// Keeps only majors whose "branch" equals the chosen branch code; branch value 3 keeps the
        /// majors whose branch is 3. Save stays off until a major is picked.
        /// </summary>
        private void branch_SelectedIndexChanged(object sender, EventArgs e)
        {
            save.Enabled = major.Enabled = false;
            if (branch.SelectedItem != null)
            {
                major.Items.Clear();
                major.Text = major.SelectedText = "";
                foreach(var major in majors)
                    if (int.Parse(((ComboboxItem)branch.SelectedItem).Value.ToString()) == int.Parse(major["branch"] + ""))
                        this.major.Items.Add(new ComboboxItem(major["name"].ToString().Trim(), major["majorCode"] + ""));
                this.major.Enabled = true;
            }
        }

        /// <summary>
        /// Recomputes every dependent state. Unchecking courses disables branch and major and
        /// leaves save depending only on the year.
        /// </summary>
        private void importCoursesInfo_CheckedChanged(object sender, EventArgs e)
        {
            branch.Enabled = importCoursesInfo.Checked && eduYear.SelectedItem != null;
            major.Enabled = importCoursesInfo.Checked && eduYear.SelectedItem != null && branch.SelectedItem != null;
            save.Enabled = eduYear.SelectedItem != null && (!importCoursesInfo.Checked || (branch.SelectedItem != null && major.SelectedItem != null));
        }

        /// <summary>
        /// Save follows the major selection alone, since a major can only be listed after a year
        /// and a branch are chosen.
        /// </summary>
        private void major_SelectedIndexChanged(object sender, EventArgs e)
        {
            save.Enabled = major.SelectedItem != null;
        }

        /// <summary>
        /// The registry key is closed along with the form's components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            if (disposing && rk != null)
                rk.Close();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Save, year, branch and major start disabled, and all three import boxes start checked.
        /// The IP box is limited to 16 characters and the school code to 10. The form is a fixed
        /// right-to-left dialog with no control box, so the Cancel button is what closes it.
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
            this.branchLabel = new System.Windows.Forms.Label();
            this.branch = new System.Windows.Forms.ComboBox();
            this.majorLabel = new System.Windows.Forms.Label();
            this.major = new System.Windows.Forms.ComboBox();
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
            this.cancel.Location = new System.Drawing.Point(102, 366);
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
            this.save.Location = new System.Drawing.Point(225, 366);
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
            this.eduYear.TextChanged += new System.EventHandler(this.eduYear_TextChanged);
            this.eduYear.SelectedValueChanged += new System.EventHandler(this.eduYear_SelectedValueChanged);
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
            this.importCoursesInfo.CheckedChanged += new System.EventHandler(this.importCoursesInfo_CheckedChanged);
            // 
            // branchLabel
            // 
            this.branchLabel.AutoSize = true;
            this.branchLabel.Location = new System.Drawing.Point(298, 276);
            this.branchLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.branchLabel.Name = "branchLabel";
            this.branchLabel.Size = new System.Drawing.Size(73, 17);
            this.branchLabel.TabIndex = 12;
            this.branchLabel.Text = "شاخه تحصیلی";
            // 
            // branch
            // 
            this.branch.Enabled = false;
            this.branch.FormattingEnabled = true;
            this.branch.Location = new System.Drawing.Point(102, 273);
            this.branch.Margin = new System.Windows.Forms.Padding(4);
            this.branch.Name = "branch";
            this.branch.Size = new System.Drawing.Size(187, 24);
            this.branch.TabIndex = 13;
            this.branch.SelectedIndexChanged += new System.EventHandler(this.branch_SelectedIndexChanged);
            // 
            // majorLabel
            // 
            this.majorLabel.AutoSize = true;
            this.majorLabel.Location = new System.Drawing.Point(298, 318);
            this.majorLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.majorLabel.Name = "majorLabel";
            this.majorLabel.Size = new System.Drawing.Size(72, 17);
            this.majorLabel.TabIndex = 14;
            this.majorLabel.Text = "رشته تحصیلی";
            // 
            // major
            // 
            this.major.Enabled = false;
            this.major.FormattingEnabled = true;
            this.major.Location = new System.Drawing.Point(102, 315);
            this.major.Margin = new System.Windows.Forms.Padding(4);
            this.major.Name = "major";
            this.major.Size = new System.Drawing.Size(187, 24);
            this.major.TabIndex = 15;
            this.major.SelectedIndexChanged += new System.EventHandler(this.major_SelectedIndexChanged);
            // 
            // ImportDanaInfoHS2Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(457, 438);
            this.ControlBox = false;
            this.Controls.Add(this.majorLabel);
            this.Controls.Add(this.major);
            this.Controls.Add(this.branchLabel);
            this.Controls.Add(this.branch);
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
            this.Name = "ImportDanaInfoHS2Form";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ورود اطلاعات از دانا (متوسطه دوره دوم)";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}

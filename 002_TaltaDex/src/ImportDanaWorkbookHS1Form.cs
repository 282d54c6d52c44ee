/*
 * A dialog that pulls workbook grades from a Dana system and posts them to the server for one
 * launcher profile. The constructor reads the saved Dana address, school code and encrypted
 * password from a registry key that stays open for the form's life. Confirming the password calls
 * DanaInterface.fetchSettings, which fills the shared eduYears, terms and wTemplates arrays; the
 * combo boxes are built from them, and the settings are written back to the registry. Picking an
 * education year filters the terms, and picking a template fills the seven column boxes. Save then
 * reads the selections, loads grades from Dana and submits them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Text.RegularExpressions;

namespace TaltaDex
{
    public partial class ImportDanaWorkbookHS1Form : Form
    {

        /// <summary>
        /// Opened by loadRegistry and kept open so saveRegistry can write to it later; the Dispose
        /// method in the designer part closes it.
        /// </summary>
        private RegistryKey rk;
        private LauncherProfile lp;
        /// <summary>
        /// Stay null until confirmPassBtn_Click receives them from fetchSettings; the selection
        /// handlers and save_Click read them afterwards.
        /// </summary>
        private Dictionary<String, object>[] eduYears, terms, wTemplates;

        /// <summary>
        /// InitializeComponent must run first, because the title suffix and loadRegistry both use
        /// controls it creates. Save starts disabled until settings are fetched and selections are
        /// made.
        /// </summary>
        public ImportDanaWorkbookHS1Form(LauncherProfile lp)
        {
            this.lp = lp;
            InitializeComponent();
            Text += " - " + lp.name;
            save.Enabled = false;
            loadRegistry();
        }

        /// <summary>
        /// RegistryKey.GetValue returns null for a missing name, so ToString throws and the empty
        /// catch swallows it. Fields filled before the missing value keep what was read; later ones
        /// keep their designer defaults, such as the preset IP.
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
        /// Text fields are trimmed, and the password is passed through SymmetricEncryption.encrypt
        /// before it is stored; loadRegistry reverses this with decrypt.
        /// </summary>
        private void saveRegistry()
        {
            rk.SetValue("DanaSystemIP", DanaSystemIP.Text.Trim());
            rk.SetValue("DanaSchoolCode", DanaSchoolCode.Text.Trim());
            rk.SetValue("DanaInterfacePassword", SymmetricEncryption.encrypt(password.Text.Trim()));
        }

        private void save_Click(object sender, EventArgs e)
        {
            try
            {
                // The finally block turns both buttons back on, even after a validation return or
                // an exception.
                save.Enabled = cancel.Enabled = false;
                if (eduYear.SelectedItem == null)
                {
                    MessageBox.Show("یک سال تحصیلی را از لیست انتخاب کنید", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    eduYear.Focus();
                    return;
                }
                if (term.SelectedItem == null)
                {
                    MessageBox.Show("یک ترم تحصیلی را از لیست انتخاب کنید", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    term.Focus();
                    return;
                }
                if (wTemplate.SelectedItem == null)
                {
                    MessageBox.Show("یک قالب کارنامه را از لیست انتخاب کنید", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    wTemplate.Focus();
                    return;
                }
                // The order is Dana's evaluation types: control k holds the template column for
                // evaluation type k.
                ComboBox[] columnControls = { mostamar1, payani1, mostamar2, payani2, year, final, tajdid };
                int[] columnEvalTypeIndexes = new int[7];
                // The -1 values are still passed to loadWorkbookGrades if no term code matches the
                // selected term.
                int yearTerm = -1, yearOfStudy = -1, idEduYear = -1, idWTemplate = -1;
                int realColsNo = 0;
                idEduYear = int.Parse(((ComboboxItem) eduYear.SelectedItem).Value.ToString());
                idWTemplate = int.Parse(((ComboboxItem) wTemplate.SelectedItem).Value.ToString());
                // Term items store t["code"] as their value, so the match compares string forms.
                // The matching term supplies the year and dore values sent to Dana.
                foreach (Dictionary<String, Object> t in terms)
                {
                    if (((ComboboxItem) term.SelectedItem).Value.ToString() == t["code"].ToString())
                    {
                        yearTerm = (Int32)t["year"];
                        yearOfStudy = (Int32)t["dore"];
                        break;
                    }
                }
                // If the selected template id matches no entry, nothing is counted, and the
                // realColsNo check below rejects the save.
                foreach (Dictionary<String, Object> wt in wTemplates )
                {
                    if ((Int32) ((ComboboxItem) wTemplate.SelectedItem).Value == int.Parse(wt["id"].ToString()))
                    {
                        for (int j = 1; j <= 7; j++)
                        {
                            if (columnControls[j - 1].SelectedItem != null)
                            {
                                // Each slot j-1 gets the template column chosen in control j-1.
                                // Other slots stay 0, and realColsNo counts the filled ones.
                                columnEvalTypeIndexes[j - 1] = (int)((ComboboxItem)columnControls[j - 1].SelectedItem).Value;
                                realColsNo++;
                            }
                        }
                    }
                }
                // Reached when none of the seven column boxes has a selection.
                if (realColsNo == 0)
                {
                    MessageBox.Show("دست کم مقدار متناظر یک ستون کارنامه را از لیست انتخاب کنید", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    columnControls[0].Focus();
                    return;
                }
                // Each slot of columnEvalTypeIndexes holds a chosen column id, or 0 for an
                // unchosen evaluation type. For example, choosing only mostamar1 and payani1 gives
                // {id, id, 0, 0, 0, 0, 0}.
                Dictionary<String, Object>[] grades = DanaInterface.loadWorkbookGrades(DanaSystemIP.Text, DanaSchoolCode.Text, false, yearTerm, yearOfStudy, columnEvalTypeIndexes);
                if (grades.Length == 0)
                {
                    MessageBox.Show("هیچ نمره ای با توجه به گزینه های انتخابی یافت نشد", "اطلاعات یافت نشد", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // Runs only when Dana returned at least one grade. The password comes from the
                // box, not from the registry.
                DanaInterface.submitWorkbookGrades(lp, password.Text, idEduYear, idWTemplate, grades);
                MessageBox.Show("نمرات با موفقیت واکشی و به سرور ارسال و ثبت شد", "", MessageBoxButtons.OK);
                Close();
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
            this.Close();
        }

        private void eduYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            save.Enabled = eduYear.SelectedItem != null && term.SelectedItem != null && wTemplate.SelectedItem != null;
        }

        /// <summary>
        /// Changing the template clears all seven column boxes, because their items are columns of
        /// the previously selected template.
        /// </summary>
        private void wTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
            save.Enabled = eduYear.SelectedItem != null && term.SelectedItem != null && wTemplate.SelectedItem != null;
            ComboBox[] columnControls = {mostamar1, payani1, mostamar2, payani2, year, final, tajdid };
            foreach (ComboBox columnControl in columnControls)
            {
                columnControl.Items.Clear();
                columnControl.Text = columnControl.SelectedText = null;
            }
            if (wTemplate.SelectedItem != null)
            {
                foreach (Dictionary<String, Object> wt in wTemplates)
                {
                    if ((Int32)((ComboboxItem)wTemplate.SelectedItem).Value == int.Parse(wt["id"].ToString()))
                    {
                        int columnCount = 0;
                        // Counts consecutive columns from 1 and stops at the first missing or null
                        // columnId. If columnId1 and columnId2 exist and columnId3 is absent, the
                        // count is 2, and columnId4 is ignored even if present.
                        for (int j = 1; j <= 7; j++)
                        {
                            if (!wt.ContainsKey("columnId" + j) || wt["columnId" + j] == null)
                                break;
                            columnCount++;
                        }
                        // Every column box gets the same list of template columns, with the column
                        // title as text and the parsed column id as value.
                        for (int j = 1; j <= columnCount; j++)
                        {
                            foreach (ComboBox columnControl in columnControls)
                            {
                                columnControl.Items.Add(new ComboboxItem(wt["columnTitle" + j].ToString(), int.Parse(wt["columnId" + j].ToString())));
                            }
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Both change events lead to one handler, so the term list is rebuilt however the year is
        /// changed.
        /// </summary>
        private void eduYear_SelectedValueChanged(object sender, EventArgs e)
        {
            eduYear_TextChanged(sender, e);
        }

        private void wTemplate_SelectedValueChanged(object sender, EventArgs e)
        {
            wTemplate_TextChanged(sender, e);
        }

        /// <summary>
        /// Save is switched off because the term list is emptied here, and the term box then has no
        /// selection.
        /// </summary>
        private void eduYear_TextChanged(object sender, EventArgs e)
        {
            save.Enabled = false;
            term.Items.Clear();
            term.Text = term.SelectedText = "";
            if (eduYear.SelectedItem != null)
            {
                foreach (Dictionary<String, Object> ey in eduYears)
                {
                    if (int.Parse(((ComboboxItem)eduYear.SelectedItem).Value.ToString()) == int.Parse(ey["id"].ToString()))
                    {
                        foreach (Dictionary<String, Object> t in terms)
                        {
                            // Characters 2 and 3 of beginDate are parsed and matched against each
                            // term's year. For example, a beginDate starting "1234" gives "34",
                            // which is 34.
                            if (int.Parse(ey["beginDate"].ToString().Substring(2, 2)) == (Int32)t["year"])
                                term.Items.Add(new ComboboxItem(t["description"].ToString(), t["code"]));
                        }
                        break;
                    }
                }
            }
        }
        
        private void wTemplate_TextChanged(object sender, EventArgs e)
        {
            save.Enabled = eduYear.SelectedItem != null && term.SelectedItem != null && wTemplate.SelectedItem != null;
        }

        /// <summary>
        /// Clears the box if its text holds any non-digit, which covers pasted text that KeyPress
        /// never sees.
        /// </summary>
        private void DanaSchoolCode_TextChanged(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(DanaSchoolCode.Text, "^[0-9]+$"))
            {
                DanaSchoolCode.Text = "";
            }
        }

        /// <summary>
        /// Rejects printable characters outside '0'..'9'; control keys such as backspace pass
        /// through.
        /// </summary>
        private void DanaSchoolCode_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!Char.IsControl(e.KeyChar))
            {
                if ((e.KeyChar > '9') || (e.KeyChar < '0'))
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Each failure, including empty results, is raised as an exception and shown in the catch
        /// with the same title.
        /// </summary>
        private void confirmPassBtn_Click(object sender, EventArgs e)
        {
            try
            {
                if (DanaSystemIP.Text.Trim().Length == 0 || DanaSchoolCode.Text.Trim().Length == 0)
                    throw new Exception("آی پی سیستم دانا و کد مدرسه را وارد کنید");
                save.Enabled = cancel.Enabled = confirmPassBtn.Enabled = false;
                eduYear.Items.Clear();
                term.Items.Clear();
                wTemplate.Items.Clear();
                // The three out arrays replace any earlier ones, so the year and template
                // selections rebuilt below match the data that save_Click reads later.
                DanaInterface.fetchSettings(lp, DanaSystemIP.Text.Trim(), DanaSchoolCode.Text, false, password.Text, out eduYears, out terms, out wTemplates);
                if (eduYears == null || eduYears.Length == 0)
                    throw new Exception("هیچ سال تحصیلی در سامانه یافت نشد");
                if (terms == null || terms.Length == 0)
                    throw new Exception("هیچ ترم تحصیلی در نرم افزار دانا یافت نشد");
                if (wTemplates == null || wTemplates.Length == 0)
                    throw new Exception("هیچ قالب کارنامه ای در سامانه یافت نشد");
                foreach (Dictionary<String, Object> ey in eduYears)
                {
                    eduYear.Items.Add(new ComboboxItem(ey["name"].ToString(), int.Parse(ey["id"].ToString())));
                }
                foreach (Dictionary<String, Object> wt in wTemplates)
                {
                    wTemplate.Items.Add(new ComboboxItem(wt["name"].ToString(), int.Parse(wt["id"].ToString())));
                }
                MessageBox.Show("لطفا سال و ترم تحصیلی، قالب کارنامه و نوع آزمون متناظر با هر ستون را انتخاب نمایید", "موفقیت", MessageBoxButtons.OK, MessageBoxIcon.Information);
                eduYear.Focus();
                // Reached only after a successful fetch, so values that failed are never saved to
                // the registry.
                saveRegistry();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "خطای سرور", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Save is left off here; the selection handlers turn it on once a year, term and
                // template are all chosen.
                cancel.Enabled = confirmPassBtn.Enabled = true;
            }
        }
    }
}

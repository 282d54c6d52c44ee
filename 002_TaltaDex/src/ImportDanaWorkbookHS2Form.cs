/*
 * Connects to a Dana system at a typed IP and school code, fetches education years, terms and
 * workbook templates, and lets the user map template columns onto seven grade columns before
 * loading grades and submitting them. The constructor fills the connection fields from a
 * per-profile registry key, and the confirm button calls fetchSettings, fills the year and
 * template lists and writes the fields back to the registry. Picking a year fills the term list,
 * picking a template fills all seven column boxes, and save_Click reads those choices, loads
 * matching grades and submits them. The three settings arrays and the open registry key are shared
 * state across these handlers.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TaltaDex
{
    public partial class ImportDanaWorkbookHS2Form : System.Windows.Forms.Form
    {
        /// <summary>
        /// Opened in loadRegistry and kept open for the form's lifetime so saveRegistry can write
        /// to it; Dispose closes it.
        /// </summary>
        private RegistryKey rk = null;
        private LauncherProfile lp;

        /// <summary>
        /// Assigned only by fetchSettings in confirmPassBtn_Click. The handlers that loop over them
        /// do so only once a year or template is selected, and those lists get items only after a
        /// fetch.
        /// </summary>
        private Dictionary<string, object>[] eduYears = null, terms = null, wTemplates = null;
        
        public ImportDanaWorkbookHS2Form(LauncherProfile lp)
        {
            this.lp = lp;

            InitializeComponent();

            // The window title gains the launcher profile's name.
            this.Text += " - " + lp.name;
            // Save stays off until a year, a term and a template are all selected.
            save.Enabled = false;
            loadRegistry();
        }
        
        private void loadRegistry()
        {
            rk = DanaInterface.getRegistryKey(lp, true);

            // If a value is missing, ToString on the null result throws and the catch ends
            // loading, so a missing IP also leaves the school code and password untouched.
            try
            {
                DanaSystemIP.Text = rk.GetValue("DanaSystemIP").ToString();
                DanaSchoolCode.Text = rk.GetValue("DanaSchoolCode").ToString();
                // The password is stored encrypted and decrypted only for the textbox.
                password.Text = SymmetricEncryption.decrypt(rk.GetValue("DanaInterfacePassword").ToString());
            }
            catch { }
        }

        /// <summary>
        /// Called only after a successful fetch, so unverified settings are never stored.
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
                // The finally block turns both buttons back on, including after the early
                // validation returns.
                cancel.Enabled = save.Enabled = false;

                if(eduYear.SelectedItem == null)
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
                if( wTemplate.SelectedItem == null)
                {
                    MessageBox.Show("یک قالب کارنامه را از لیست انتخاب کنید", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    wTemplate.Focus();
                    return;
                }

                ComboBox[] columnControls = {
                    mostamar1, payani1, mostamar2, payani2, year, final, tajdid
                };
                int[] columnIds = new int[7];
                int yearTerm = -1, yearOfStudy = -1, eduYearCode = -1, wTemplateCode = -1, count = 0;
                
                eduYearCode = int.Parse(((ComboboxItem)eduYear.SelectedItem).Value.ToString());
                wTemplateCode = int.Parse(((ComboboxItem)wTemplate.SelectedItem).Value.ToString());
                // The loop variable hides the term field, so the combo box is reached through
                // this.term.
                foreach (Dictionary<string, object> term in terms)
                {
                    if (((ComboboxItem)this.term.SelectedItem).Value.ToString() == term["code"].ToString())
                    {
                        // The matched term's "year" and "dore" values go to the grade query. If
                        // no term matches, both stay -1.
                        yearTerm = (int)term["year"];
                        yearOfStudy = (int)term["dore"];
                        break;
                    }
                }
                foreach (Dictionary<string, object> wt in wTemplates)
                {
                    // The direct int cast works because template items are built with int.Parse
                    // values. Example: with only payani1 and final chosen, columnIds becomes {0,
                    // a, 0, 0, 0, b, 0} and count is 2.
                    if ((int)((ComboboxItem)wTemplate.SelectedItem).Value == int.Parse(wt["id"].ToString()))
                    {
                        // Slot j-1 of columnIds gets the template column chosen in the j-th mapping
                        // box. Other slots stay 0, and count is the number of filled slots.
                        for(int j = 1; j <= 7; j++)
                            if(columnControls[j-1].SelectedItem != null)
                            {
                                columnIds[j - 1] = (int)((ComboboxItem)columnControls[j-1].SelectedItem).Value;
                                count++;
                            }
                    }
                }
                // At least one of the seven grade columns must be mapped before any grades are
                // fetched.
                if(count == 0)
                {
                    MessageBox.Show("دست کم مقدار متناظر یک ستون کارنامه را از لیست انتخاب کنید", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    columnControls[0].Focus();
                    return;
                }

                // The term's year and dore values and the seven column ids select which grades are
                // read from the Dana system.
                Dictionary<string, object>[] wbGrades = DanaInterface.loadWorkbookGrades(DanaSystemIP.Text, DanaSchoolCode.Text, true, yearTerm, yearOfStudy, columnIds);

                if (wbGrades.Length == 0)
                {
                    MessageBox.Show("هیچ نمره ای با توجه به گزینه های انتخابی یافت نشد", "اطلاعات یافت نشد", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // The password is taken from the textbox as typed, not from the registry.
                DanaInterface.submitWorkbookGrades(lp, password.Text, eduYearCode, wTemplateCode, wbGrades); 
                
                MessageBox.Show("نمرات با موفقیت واکشی و به سرور ارسال و ثبت شد", "", MessageBoxButtons.OK);
                // The form closes only after grades are both found and submitted; any exception
                // keeps it open for another try.
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "خطای سرور", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally { cancel.Enabled = save.Enabled = true; }
        }

        private void cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void eduYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same enable rule as in wTemplate_SelectedIndexChanged and wTemplate_TextChanged.
            save.Enabled = (eduYear.SelectedItem != null && term.SelectedItem != null && wTemplate.SelectedItem != null);
        }

        private void wTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
            save.Enabled = (eduYear.SelectedItem != null && term.SelectedItem != null && wTemplate.SelectedItem != null);

            ComboBox[] columnControls = {
                mostamar1, payani1, mostamar2, payani2, year, final, tajdid
            };

            foreach (ComboBox c in columnControls)
            {
                c.Items.Clear();
                // Clearing the items and the text removes any mapping left over from the previous
                // template.
                c.SelectedText = c.Text = null;
            }

            if (wTemplate.SelectedItem != null)
            {
                foreach (Dictionary<string, object> wt in wTemplates)
                {
                    if ((int)((ComboboxItem)wTemplate.SelectedItem).Value == int.Parse(wt["id"].ToString()))
                    {
                        int count = 0;
                        // Counts consecutive columnId keys from 1 up to the first missing or null
                        // one. Example: columnId1 to columnId3 present and columnId4 absent gives
                        // 3, and any columnId5 is ignored.
                        for (int j = 1; j <= 7; j++)
                            if (wt.ContainsKey("columnId" + j) && wt["columnId" + j] != null)
                                count++;
                            else break;
                        
                        // All seven boxes get the same list, so one template column can be mapped
                        // to several grade columns.
                        for (int i = 1; i <= count; i++)
                            foreach (ComboBox c in columnControls)
                                c.Items.Add(new ComboboxItem(wt["columnTitle" + i].ToString(), int.Parse(wt["columnId" + i].ToString())));
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Selection changes run the same reset as typing in the box.
        /// </summary>
        private void eduYear_SelectedValueChanged(object sender, EventArgs e)
        {
            eduYear_TextChanged(sender, e);
        }

        private void wTemplate_SelectedValueChanged(object sender, EventArgs e)
        {
            wTemplate_TextChanged(sender, e);
        }

        private void eduYear_TextChanged(object sender, EventArgs e)
        {
            // Any change of year invalidates the term list, so save is turned off until a term is
            // picked again.
            save.Enabled = false;
            term.Items.Clear();
            term.Text = term.SelectedText = "";
            
            if (eduYear.SelectedItem != null)
            {
                foreach(Dictionary<string, object> ey in eduYears)
                    if(int.Parse(((ComboboxItem)eduYear.SelectedItem).Value.ToString()) == int.Parse(ey["id"].ToString()))
                    {
                        foreach (Dictionary<string, object> t in terms)
                            if (int.Parse(ey["beginDate"].ToString().Substring(2, 2)) == ((int)t["year"]))
                            {
                                term.Items.Add(new ComboboxItem(t["description"].ToString(), t["code"]));
                            }
                        break;
                    }
            }
        }

        private void wTemplate_TextChanged(object sender, EventArgs e)
        {
            save.Enabled = (eduYear.SelectedItem != null && term.SelectedItem != null && wTemplate.SelectedItem != null);
        }
        
        /// <summary>
        /// Pasted text with any non-digit clears the whole field; setting it to empty raises no
        /// further change, so this does not repeat.
        /// </summary>
        private void DanaSchoolCode_TextChanged(object sender, EventArgs e)
        {
            if (!System.Text.RegularExpressions.Regex.IsMatch(DanaSchoolCode.Text, "^[0-9]+$"))
                DanaSchoolCode.Text = "";
        }

        /// <summary>
        /// Only digits and control keys such as backspace reach the box.
        /// </summary>
        private void DanaSchoolCode_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && (e.KeyChar > '9'
            || e.KeyChar < '0'))
                e.Handled = true;
        }

        private void confirmPassBtn_Click(object sender, EventArgs e)
        {
            try
            {
                if (DanaSystemIP.Text.Trim().Length == 0 || DanaSchoolCode.Text.Trim().Length == 0)
                    throw new Exception("آی پی سیستم دانا و کد مدرسه را وارد کنید");

                // Save is not turned back on in the finally block; it waits for new selections in
                // the freshly filled lists.
                save.Enabled = cancel.Enabled = confirmPassBtn.Enabled = false;
                eduYear.Items.Clear();
                term.Items.Clear();
                wTemplate.Items.Clear();

                // The three out arrays replace whatever an earlier fetch stored, and each is
                // checked for null or empty below.
                DanaInterface.fetchSettings(lp, DanaSystemIP.Text.Trim(), DanaSchoolCode.Text, true, password.Text, out eduYears, out terms, out wTemplates);
                if (eduYears == null || eduYears.Length == 0)
                    throw new Exception("هیچ سال تحصیلی در سامانه یافت نشد");
                if (terms == null || terms.Length == 0)
                    throw new Exception("هیچ ترم تحصیلی در نرم افزار دانا یافت نشد");
                if (wTemplates == null || wTemplates.Length == 0)
                    throw new Exception("هیچ قالب کارنامه ای در سامانه یافت نشد");
                
                foreach (Dictionary<string, object> ey in eduYears)
                    eduYear.Items.Add(new ComboboxItem(ey["name"].ToString(), int.Parse(ey["id"].ToString())));
                
                foreach (Dictionary<string, object> wt in wTemplates)
                    wTemplate.Items.Add(new ComboboxItem(wt["name"].ToString(), int.Parse(wt["id"].ToString())));
                
                MessageBox.Show("لطفا سال و ترم تحصیلی، قالب کارنامه و نوع آزمون متناظر با هر ستون را انتخاب نمایید", "موفقیت", MessageBoxButtons.OK, MessageBoxIcon.Information);
                eduYear.Focus();
                // The registry is written only after all three lists are non-empty and the combo
                // boxes are filled.
                saveRegistry();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "خطای سرور", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally { cancel.Enabled = confirmPassBtn.Enabled = true; }
        }
    }
}

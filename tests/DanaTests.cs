/*
 * Tests TaltaDex's Dana interface against the stub site on port 9901. One test fetches years,
 * terms, templates, branches and majors directly. The others drive the import windows through
 * Confirm, which fills in the school code and password and presses confirm before running the
 * given steps, then read what the site stored in danaInfo.json or danaGrades.json. Results are
 * checked only by counts, names and keys.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using TaltaDex;
using Xunit;

namespace Tests
{
    /// <summary>The site stand-in on 127.0.0.1:9901 with a copy of stubs/data/site/dana.json.</summary>
    public class DanaSite : SiteStandIn
    {
        /// <summary>
        /// Unlike the other test profiles, this url ends with a slash.
        /// </summary>
        public readonly LauncherProfile lp = new LauncherProfile(9, "9", "dana", "http://127.0.0.1:9901/");

        public DanaSite() : base(9901)
        {
        }

        public JObject stored(string table)
        {
            // Reads the JSON that the site wrote for a table; this throws if the site has not
            // written that file yet.
            return JObject.Parse(File.ReadAllText(Path.Combine(dataDir, table + ".json")));
        }
    }

    public class DanaTests : IClassFixture<DanaSite>
    {
        /// <summary>
        /// The same ip, school code "1001" and password go to every call and window here.
        /// </summary>
        const string ip = "127.0.0.1", password = "dana123";
        readonly DanaSite site;

        public DanaTests(DanaSite site)
        {
            this.site = site;
        }

        [Fact]
        public void ConfirmFetchesYearsTermsTemplatesBranchesAndMajors()
        {
            Dictionary<string, object>[] years, terms, templates, branches, majors;
            // Without the flag the call returns years, terms and templates; the second overload,
            // called with true, returns years, branches and majors. The expected counts are those
            // of the site's dana.json.
            DanaInterface.fetchSettings(site.lp, ip, "1001", false, password, out years, out terms, out templates);
            Assert.Equal(new[] { "1402-1403", "1403-1404" }, Array.ConvertAll(years, y => y["name"].ToString()));
            Assert.Equal(3, terms.Length);
            Assert.Equal(2, (int)terms[0]["year"]);
            Assert.Equal(2, templates.Length);
            DanaInterface.fetchSettings(site.lp, ip, "1001", true, password, out years, out branches, true, out majors);
            Assert.Equal(3, branches.Length);
            Assert.Equal(3, Array.FindAll(majors, m => m["branch"].ToString() == "1").Length);
        }

        /// <summary>
        /// Shows the window, types the school code and password, confirms, then runs the steps;
        /// a timer closes the window's message boxes as the user's OK would.
        /// </summary>
        void Confirm(Form form, Action<Func<string, Control>> steps)
        {
            // the profile's HSMS subkey, where the window keeps the Dana IP, school code and password
            Registry.CurrentUser.CreateSubKey(@"Software\Selvotor\Hamkelasi\HSMS9").Close();
            // This Timer is the Windows Forms timer, whose Tick runs on the UI thread. Every 200
            // ms it closes any open modal form, so a click that opens a modal dialog returns
            // control to the test.
            using (form)
            using (var closer = new Timer { Interval = 200 })
            {
                closer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(m => m.Modal).ToArray()) f.Close(); };
                form.Show();
                closer.Start();
                // Searches nested child controls too; [0] throws if no control has that name.
                Func<string, Control> c = name => form.Controls.Find(name, true)[0];
                c("DanaSchoolCode").Text = "1001";
                c("password").Text = password;
                ((Button)c("confirmPassBtn")).PerformClick();
                steps(c);
            }
            // Removes the subkey again, so the next Confirm starts without the values the window
            // stored.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Selvotor\Hamkelasi\HSMS9");
        }

        [Fact]
        public void InfoImportWindowSubmitsTheSchoolsRecords()
        {
            Confirm(new ImportDanaInfoHS1Form(site.lp), c =>
            {
                ((ComboBox)c("eduYear")).SelectedIndex = 0;
                ((Button)c("save")).PerformClick();
            });
            // The first year is stored under "1402" with 3 students, 2 teachers and 3 courses.
            JObject year = (JObject)site.stored("danaInfo")["1402"];
            Assert.Equal(new[] { 3, 2, 3 }, new[] { "students", "teachers", "courses" }.Select(t => ((JArray)year[t]).Count));

            // second period without courses: a year alone enables save
            Confirm(new ImportDanaInfoHS2Form(site.lp), c =>
            {
                ((CheckBox)c("importCoursesInfo")).Checked = false;
                ((ComboBox)c("eduYear")).SelectedIndex = 1;
                // With courses unticked, choosing a year is enough to enable save, and the stored
                // year then has an empty courses list.
                Assert.True(c("save").Enabled);
                ((Button)c("save")).PerformClick();
            });
            year = (JObject)site.stored("danaInfo")["1403"];
            Assert.Equal(new[] { 2, 2, 0 }, new[] { "students", "teachers", "courses" }.Select(t => ((JArray)year[t]).Count));
        }

        [Fact]
        public void ImportWorkbookSubmitsTheTermsChosenColumns()
        {
            // Column ids 101 and 102 fill the first two slots and the rest are 0. These arguments
            // yield four grades, two of them in column 102, while changing the 2 to 3 yields none.
            var grades = DanaInterface.loadWorkbookGrades(ip, "1001", false, 2, 1, new[] { 101, 102, 0, 0, 0, 0, 0 });
            Assert.Equal(4, grades.Length);
            Assert.Equal(2, Array.FindAll(grades, g => (int)g["columnId"] == 102).Length);
            Assert.Empty(DanaInterface.loadWorkbookGrades(ip, "1001", false, 3, 1, new[] { 101, 102, 0, 0, 0, 0, 0 }));
            // Submitted grades are stored under "year/term", here "1402/1".
            DanaInterface.submitWorkbookGrades(site.lp, password, 1402, 1, grades);
            Assert.Equal(4, ((JArray)site.stored("danaGrades")["1402/1"]).Count);

            // the window sends the template column chosen for each evaluation type
            Confirm(new ImportDanaWorkbookHS1Form(site.lp), c =>
            {
                ((ComboBox)c("eduYear")).SelectedIndex = 0;
                ((ComboBox)c("term")).SelectedIndex = 0;
                ((ComboBox)c("wTemplate")).SelectedIndex = 1;
                ((ComboBox)c("mostamar1")).SelectedIndex = 1;
                ((Button)c("save")).PerformClick();
            });
            // The window's choices end up under "1402/2", and both grades carry column 202 from
            // the chosen template.
            Assert.Equal(new[] { 202, 202 }, ((JArray)site.stored("danaGrades")["1402/2"]).Select(g => (int)g["columnId"]));
        }
    }
}

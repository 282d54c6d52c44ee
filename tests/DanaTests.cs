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
        public readonly LauncherProfile lp = new LauncherProfile(9, "9", "dana", "http://127.0.0.1:9901/");

        public DanaSite() : base(9901)
        {
        }

        public JObject stored(string table)
        {
            return JObject.Parse(File.ReadAllText(Path.Combine(dataDir, table + ".json")));
        }
    }

    public class DanaTests : IClassFixture<DanaSite>
    {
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
            DanaInterface.fetchSettings(site.lp, ip, "1001", false, password, out years, out terms, out templates);
            Assert.Equal(new[] { "1402-1403", "1403-1404" }, Array.ConvertAll(years, y => y["name"].ToString()));
            Assert.Equal(3, terms.Length);
            Assert.Equal(2, (int)terms[0]["year"]);
            Assert.Equal(2, templates.Length);
            DanaInterface.fetchSettings(site.lp, ip, "1001", true, password, out years, out branches, true, out majors);
            Assert.Equal(3, branches.Length);
            Assert.Equal(3, Array.FindAll(majors, m => m["branch"].ToString() == "1").Length);
        }

        [Fact]
        public void InfoImportWindowSubmitsTheSchoolsRecords()
        {
            // the profile's HSMS subkey, where the window keeps the Dana IP, school code and password
            Registry.CurrentUser.CreateSubKey(@"Software\Selvotor\Hamkelasi\HSMS9").Close();
            using (var form = new ImportDanaInfoHS1Form(site.lp))
            using (var closer = new Timer { Interval = 200 })
            {
                // closes the window's message boxes as the user's OK would
                closer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(m => m.Modal).ToArray()) f.Close(); };
                form.Show();
                closer.Start();
                Func<string, Control> c = name => form.Controls.Find(name, true)[0];
                c("DanaSchoolCode").Text = "1001";
                c("password").Text = password;
                ((Button)c("confirmPassBtn")).PerformClick();
                ((ComboBox)c("eduYear")).SelectedIndex = 0;
                ((Button)c("save")).PerformClick();
            }
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Selvotor\Hamkelasi\HSMS9");
            JObject year = (JObject)site.stored("danaInfo")["1402"];
            Assert.Equal(new[] { 3, 2, 3 }, new[] { "students", "teachers", "courses" }.Select(t => ((JArray)year[t]).Count));
        }

        [Fact]
        public void ImportWorkbookSubmitsTheTermsChosenColumns()
        {
            var grades = DanaInterface.loadWorkbookGrades(ip, "1001", false, 2, 1, new[] { 101, 102, 0, 0, 0, 0, 0 });
            Assert.Equal(4, grades.Length);
            Assert.Equal(2, Array.FindAll(grades, g => (int)g["columnId"] == 102).Length);
            Assert.Empty(DanaInterface.loadWorkbookGrades(ip, "1001", false, 3, 1, new[] { 101, 102, 0, 0, 0, 0, 0 }));
            DanaInterface.submitWorkbookGrades(site.lp, password, 1402, 1, grades);
            Assert.Equal(4, ((JArray)site.stored("danaGrades")["1402/1"]).Count);
        }
    }
}

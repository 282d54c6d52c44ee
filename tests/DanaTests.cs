using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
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
        public void LoadsReadTheSchoolsPeriod()
        {
            Assert.Equal(3, DanaInterface.loadStudents(ip, "1001", false).Length);
            Assert.Equal(new[] { "140201", "140202" }, Array.ConvertAll(DanaInterface.loadStudents(ip, "1001", true), s => s["stdno"].ToString()));
            Assert.Single(DanaInterface.loadStudents(ip, "2002", false));
            Assert.Equal(3, DanaInterface.loadCourses(ip, "1001", false, -1, -1).Length);
            Assert.Equal(2, DanaInterface.loadCourses(ip, "1001", true, 1, 11).Length);
        }

        [Fact]
        public void ImportInfoIsSubmittedAndStored()
        {
            DanaInterface.submitDanaInfo(site.lp, password, 1402, DanaInterface.loadStudents(ip, "1001", false), DanaInterface.loadTeachers(ip, "1001", false), null);
            DanaInterface.submitDanaInfo(site.lp, password, 1402, DanaInterface.loadStudents(ip, "1001", true), null, null);
            JObject year = (JObject)site.stored("danaInfo")["1402"];
            Assert.Equal(5, ((JArray)year["students"]).Count);
            Assert.Equal(2, ((JArray)year["teachers"]).Count);
            Assert.Empty((JArray)year["courses"]);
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

        [Fact]
        public void WrongPasswordIsRefused()
        {
            Dictionary<string, object>[] years;
            var ex = Assert.Throws<Exception>(() => DanaInterface.fetchSettings(site.lp, ip, "1001", false, "wrong", out years));
            Assert.Contains("رمز", ex.Message);
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using MySql.Data.MySqlClient;

namespace TaltaDex
{
    /// <summary>
    /// Import from the Dana school system: the load* methods read the school's records from the
    /// Dana database at the typed IP (login and database from app.ini [Dana]); isHS2 picks
    /// the second high-school period (period 2) instead of the first. The fetch and submit calls
    /// talk to the site's dana.dsi with the Dana interface password.
    /// </summary>
    public class DanaInterface : ServiceInterface
    {
        public static RegistryKey getRegistryKey(LauncherProfile lp, bool writable)
        {
            return openRegistryKey("HSMS", lp, writable);
        }

        /// <summary>
        /// The rows of a query on the Dana database: @school is the school code, @period its
        /// period (1 or 2), @p0, @p1, ... the args.
        /// </summary>
        private static Dictionary<string, object>[] query(string ip, string schoolCode, bool isHS2, string sql, params object[] args)
        {
            try
            {
                using (MySqlConnection con = new MySqlConnection(DBInterface.getMySqlConnectionString("Dana", ip.Trim(), DBInterface.getSetting("Dana", "database", "dana"))))
                using (MySqlCommand cmd = new MySqlCommand(sql, con))
                {
                    con.Open();
                    cmd.Parameters.AddWithValue("@school", schoolCode.Trim());
                    cmd.Parameters.AddWithValue("@period", isHS2 ? 2 : 1);
                    for (int i = 0; i < args.Length; i++)
                        cmd.Parameters.AddWithValue("@p" + i, args[i]);
                    return DBInterface.readRows(cmd);
                }
            }
            catch (MySqlException ex)
            {
                throw new Exception("خطا در ارتباط با پایگاه داده سیستم دانا\n" + ex.Message);
            }
        }

        /// <summary>Posts action to the site's dana.dsi with the password and vars.</summary>
        private static Dictionary<string, string> post(LauncherProfile lp, string password, string action, Dictionary<string, string> vars)
        {
            vars["password"] = password;
            vars["action"] = action;
            return sendInfo2Server(lp, lp.url.TrimEnd('/') + "/dana.dsi", vars);
        }

        /// <summary>Adds rows (all their columns) as vars[name] unless there are none.</summary>
        private static void addTable(Dictionary<string, string> vars, string name, Dictionary<string, object>[] rows)
        {
            if (rows != null && rows.Length > 0)
                vars[name] = serializeTableContents(rows, rows[0].Keys.ToArray());
        }

        public static Dictionary<string, object>[] loadStudents(string ip, string schoolCode, bool isHS2)
        {
            return query(ip, schoolCode, isHS2, "SELECT stdno, firstName, lastName, fatherName, nationalCode, level, className, branch, major FROM students WHERE schoolCode = @school AND period = @period ORDER BY stdno");
        }

        public static Dictionary<string, object>[] loadTeachers(string ip, string schoolCode, bool isHS2)
        {
            return query(ip, schoolCode, isHS2, "SELECT code, firstName, lastName, nationalCode FROM teachers WHERE schoolCode = @school AND period = @period ORDER BY code");
        }

        /// <summary>branch and major -1: every course of the period.</summary>
        public static Dictionary<string, object>[] loadCourses(string ip, string schoolCode, bool isHS2, int branch, int major)
        {
            return query(ip, schoolCode, isHS2, "SELECT code, name, level, units, branch, major FROM courses WHERE schoolCode = @school AND period = @period AND (@p0 = -1 OR branch = @p0) AND (@p1 = -1 OR major = @p1) ORDER BY code", branch, major);
        }

        public static void submitDanaInfo(LauncherProfile lp, string password, int eduYearId, Dictionary<string, object>[] students, Dictionary<string, object>[] teachers, Dictionary<string, object>[] courses)
        {
            Dictionary<string, string> vars = new Dictionary<string, string>();
            vars["eduYearId"] = eduYearId.ToString();
            addTable(vars, "students", students);
            addTable(vars, "teachers", teachers);
            addTable(vars, "courses", courses);
            post(lp, password, "submitInfo", vars);
        }

        public static void fetchSettings(LauncherProfile lp, string ip, string schoolCode, bool isHS2, string password, out Dictionary<string, object>[] eduYears)
        {
            Dictionary<string, object>[] terms, wTemplates;
            fetchSettings(lp, ip, schoolCode, isHS2, password, out eduYears, out terms, out wTemplates);
        }

        public static void fetchSettings(LauncherProfile lp, string ip, string schoolCode, bool isHS2, string password, out Dictionary<string, object>[] eduYears, out Dictionary<string, object>[] branches, bool loadMajors, out Dictionary<string, object>[] majors)
        {
            fetchSettings(lp, ip, schoolCode, isHS2, password, out eduYears);
            branches = query(ip, schoolCode, isHS2, "SELECT code, description FROM branches ORDER BY code");
            majors = loadMajors ? query(ip, schoolCode, isHS2, "SELECT branch, majorCode, name FROM majors ORDER BY branch, majorCode") : null;
        }

        /// <summary>
        /// Years and the period's workbook templates from the site (which checks the password),
        /// then the school's terms from Dana.
        /// </summary>
        public static void fetchSettings(LauncherProfile lp, string ip, string schoolCode, bool isHS2, string password, out Dictionary<string, object>[] eduYears, out Dictionary<string, object>[] terms, out Dictionary<string, object>[] wTemplates)
        {
            Dictionary<string, string> vars = new Dictionary<string, string>();
            vars["period"] = isHS2 ? "2" : "1";
            Dictionary<string, string> ret = post(lp, password, "fetchSettings", vars);
            eduYears = deserializeTableContents(ret.ContainsKey("eduYears") ? ret["eduYears"] : null);
            wTemplates = deserializeTableContents(ret.ContainsKey("wTemplates") ? ret["wTemplates"] : null);
            terms = query(ip, schoolCode, isHS2, "SELECT code, year, dore, description FROM terms WHERE schoolCode = @school AND period = @period ORDER BY year, dore");
        }

        /// <summary>
        /// The grades of the term (year, dore); columnIds[k] is the workbook column for Dana's
        /// evaluation type k (mostamar1, payani1, mostamar2, payani2, year, final, tajdid), 0 when
        /// not imported.
        /// </summary>
        public static Dictionary<string, object>[] loadWorkbookGrades(string ip, string schoolCode, bool isHS2, int yearTerm, int yearOfStudy, int[] columnIds)
        {
            List<Dictionary<string, object>> grades = new List<Dictionary<string, object>>();
            for (int k = 0; k < columnIds.Length; k++)
                if (columnIds[k] != 0)
                    foreach (Dictionary<string, object> g in query(ip, schoolCode, isHS2, "SELECT stdno, courseCode, score FROM grades WHERE schoolCode = @school AND period = @period AND year = @p0 AND dore = @p1 AND evalType = @p2 ORDER BY stdno, courseCode", yearTerm, yearOfStudy, k))
                    {
                        g["columnId"] = columnIds[k];
                        grades.Add(g);
                    }
            return grades.ToArray();
        }

        public static void submitWorkbookGrades(LauncherProfile lp, string password, int eduYearId, int wTemplateId, Dictionary<string, object>[] grades)
        {
            Dictionary<string, string> vars = new Dictionary<string, string>();
            vars["eduYearId"] = eduYearId.ToString();
            vars["wTemplateId"] = wTemplateId.ToString();
            addTable(vars, "grades", grades);
            post(lp, password, "submitGrades", vars);
        }
    }
}

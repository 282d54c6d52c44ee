using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace TaltaDex
{
    public class DanaInterface : ServiceInterface
    {
        public static RegistryKey getRegistryKey(LauncherProfile lp, bool writable)
        {
            return openRegistryKey("HSMS", lp, writable);
        }

        public static Dictionary<string, object>[] loadStudents(string ip, string schoolCode, bool isHS2)
        {
            throw new NotImplementedException("issue 9");
        }

        public static Dictionary<string, object>[] loadTeachers(string ip, string schoolCode, bool isHS2)
        {
            throw new NotImplementedException("issue 9");
        }

        public static Dictionary<string, object>[] loadCourses(string ip, string schoolCode, bool isHS2, int branch, int major)
        {
            throw new NotImplementedException("issue 9");
        }

        public static void submitDanaInfo(LauncherProfile lp, string password, int eduYearId, Dictionary<string, object>[] students, Dictionary<string, object>[] teachers, Dictionary<string, object>[] courses)
        {
            throw new NotImplementedException("issue 9");
        }

        public static void fetchSettings(LauncherProfile lp, string ip, string schoolCode, bool isHS2, string password, out Dictionary<string, object>[] eduYears)
        {
            throw new NotImplementedException("issue 9");
        }

        public static void fetchSettings(LauncherProfile lp, string ip, string schoolCode, bool isHS2, string password, out Dictionary<string, object>[] eduYears, out Dictionary<string, object>[] branches, bool loadMajors, out Dictionary<string, object>[] majors)
        {
            throw new NotImplementedException("issue 9");
        }

        public static void fetchSettings(LauncherProfile lp, string ip, string schoolCode, bool isHS2, string password, out Dictionary<string, object>[] eduYears, out Dictionary<string, object>[] terms, out Dictionary<string, object>[] wTemplates)
        {
            throw new NotImplementedException("issue 9");
        }

        public static Dictionary<string, object>[] loadWorkbookGrades(string ip, string schoolCode, bool isHS2, int yearTerm, int yearOfStudy, int[] columnIds)
        {
            throw new NotImplementedException("issue 9");
        }

        public static void submitWorkbookGrades(LauncherProfile lp, string password, int eduYearId, int wTemplateId, Dictionary<string, object>[] grades)
        {
            throw new NotImplementedException("issue 9");
        }
    }
}

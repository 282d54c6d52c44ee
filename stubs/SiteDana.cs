// Stand-in for the school site's Dana import endpoint `dana.dsi` (DESIGN §3), part of `site`.
// dana.json holds the endpoint's password, the education years and the workbook templates (each
// for period 1 or 2). Submitted records are merged into danaInfo.json (per year: students by
// stdno, teachers and courses by code) and danaGrades.json (per year/template: one grade per
// stdno, courseCode and columnId); each submit answers how many rows of each kind it got.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;

namespace Stubs
{
    static partial class Site
    {
        static string Dana(HttpListenerContext ctx, NameValueCollection form)
        {
            JObject dana = Load("dana", new JObject());
            if (form["password"] != (string)dana["password"])
                return "result=ERROR&error=رمز دسترسی به سرور نادرست است";
            JArray years = (JArray)dana["eduYears"] ?? new JArray();
            if (form["action"] == "fetchSettings")
                return Ok("eduYears", Table(years), "wTemplates",
                    Table(new JArray(((JArray)dana["wTemplates"] ?? new JArray()).Where(t => (string)t["period"] == form["period"]))));
            if (!years.Any(y => (string)y["id"] == form["eduYearId"]))
                return "result=ERROR&error=سال تحصیلی نامعتبر است";
            if (form["action"] == "submitInfo")
            {
                JObject info = Load("danaInfo", new JObject());
                JObject year = (JObject)(info[form["eduYearId"]] ?? (info[form["eduYearId"]] = new JObject()));
                var counts = new List<string>();
                foreach (var set in new[] { new[] { "students", "stdno" }, new[] { "teachers", "code" }, new[] { "courses", "code" } })
                {
                    JArray rows = ParseTable(form[set[0]]);
                    year[set[0]] = Merge((JArray)year[set[0]], rows, set[1]);
                    counts.Add(set[0]);
                    counts.Add(rows.Count.ToString());
                }
                Save("danaInfo", info);
                return Ok(counts.ToArray());
            }
            if (form["action"] == "submitGrades")
            {
                JObject all = Load("danaGrades", new JObject());
                string key = form["eduYearId"] + "/" + form["wTemplateId"];
                JArray grades = ParseTable(form["grades"]);
                all[key] = Merge((JArray)all[key], grades, "stdno", "courseCode", "columnId");
                Save("danaGrades", all);
                return Ok("grades", grades.Count.ToString());
            }
            return "result=ERROR&error=unknown action";
        }

        /// <summary>Adds rows to stored, each replacing the stored row with the same keys.</summary>
        static JArray Merge(JArray stored, JArray rows, params string[] keys)
        {
            stored = stored ?? new JArray();
            foreach (JToken row in rows)
            {
                JToken same = stored.FirstOrDefault(s => keys.All(k => JToken.DeepEquals(s[k], row[k])));
                if (same != null)
                    same.Replace(row.DeepClone());
                else
                    stored.Add(row.DeepClone());
            }
            return stored;
        }
    }
}

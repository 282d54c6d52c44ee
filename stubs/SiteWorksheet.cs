// Stand-in for the school site's class-worksheet endpoint `worksheet.cwi` (ClassWorksheetInterface).
// worksheet.json in the data folder holds the interface password and the site's classes and
// students; the records that TaltaDex sends are kept in worksheetRecords.json.
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;

namespace Stubs
{
    static partial class Site
    {
        static string Worksheet(HttpListenerContext ctx, NameValueCollection form)
        {
            JObject site = Load("worksheet", new JObject());
            if (form["password"] == null || form["password"] != (string)site["interfacePassword"])
                return "result=ERROR&error=رمز عبور ارتباط با سامانه دفاتر کلاسی نادرست است";
            switch (form["action"])
            {
                case "syncInfo":
                    return Ok("classes", Table(site["classes"] ?? new JArray()), "students", Table(site["students"] ?? new JArray()),
                        "datetime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
                case "sendInfo":
                case "sendFirstClassInfo":
                    // A record sent again (same student, class hour and time) replaces the stored one.
                    JArray received = ParseTable(form["records"]);
                    Func<JToken, string> key = r => r["stdno"] + "|" + r["classHour"] + "|" + r["recordDatetime"];
                    var keys = received.Select(key).ToList();
                    JArray stored = new JArray(Load("worksheetRecords", new JArray()).Where(r => !keys.Contains(key(r))));
                    foreach (JToken r in received)
                        stored.Add(r);
                    Save("worksheetRecords", stored);
                    return Ok("insertedRows", received.Count.ToString());
                default:
                    return "result=ERROR&error=unknown action";
            }
        }
    }
}

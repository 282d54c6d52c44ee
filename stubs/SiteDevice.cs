// Stand-in for the school site's attendance endpoints (part of `Stubs.exe site`):
// device.adi checks a device account against devices.json, stores the punches it accepts in
// punches.json and hands out classes.json, students.json and userMaps.json on syncInfo;
// image.gdnld serves a student photo from the images folder by its ticket.
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;

namespace Stubs
{
    static partial class Site
    {
        static string Device(HttpListenerContext ctx, NameValueCollection form)
        {
            if (form["action"] == "syncInfo" || form["validateDeviceInfoOnly"] == "1")
            {
                string err = CheckDevice(form, "");
                if (err != null)
                    return "result=ERROR&error=" + err;
                return form["action"] == "syncInfo" ? SyncInfo(form) : Ok();
            }

            // traffic: "yyyy/MM/dd HH:mm:ss|userId|inout|verify" records, comma separated, per device
            JArray punches = Load("punches", new JArray());
            JArray userMaps = Load("userMaps", new JArray());
            int inserted = 0, devices = 0;
            foreach (string index in new[] { "", "2", "3" })
            {
                string traffic = form["trafficInfo" + index];
                if (string.IsNullOrEmpty(traffic))
                    continue;
                string err = CheckDevice(form, index);
                if (err != null)
                    return "result=ERROR&error=" + err;
                devices++;
                string deviceId = form["deviceId" + index];
                if (form["replaceTodayInfo"] == "1" && form["clientDatetime"] != null)
                    foreach (JToken old in punches.Where(p => (string)p["deviceId"] == deviceId
                        && ((string)p["datetime"]).StartsWith(form["clientDatetime"].Substring(0, 10))).ToList())
                        old.Remove();
                foreach (string rec in traffic.Split(','))
                {
                    string[] f = rec.Split('|');
                    if (f.Length < 4 || !userMaps.Any(m => (string)m["userId"] == f[1])
                        || punches.Any(p => (string)p["deviceId"] == deviceId && (string)p["datetime"] == f[0] && (string)p["userId"] == f[1]))
                        continue;
                    punches.Add(new JObject { ["deviceId"] = deviceId, ["datetime"] = f[0], ["userId"] = f[1], ["inout"] = f[2], ["verify"] = f[3] });
                    inserted++;
                }
            }
            if (devices == 0)
                return "result=ERROR&error=اطلاعات ترددی دریافت نشد";
            Save("punches", punches);
            return Ok("insertedRows", inserted + "");
        }

        /// <summary>null when deviceId/deviceUsername/devicePassword (with the index) name an account of devices.json.</summary>
        static string CheckDevice(NameValueCollection form, string index)
        {
            foreach (JToken d in Load("devices", new JArray()))
                if ((string)d["id"] == form["deviceId" + index] && (string)d["username"] == form["deviceUsername" + index]
                    && (string)d["password"] == form["devicePassword" + index])
                    return null;
            return "شناسه، نام کاربری یا رمز عبور دستگاه " + form["deviceId" + index] + " نامعتبر است";
        }

        static string SyncInfo(NameValueCollection form)
        {
            JArray classes = Load("classes", new JArray()), students = Load("students", new JArray());
            var classIds = classes.Select(c => c["id"].ToString()).ToList();
            var stdnos = students.Select(s => s["stdno"].ToString()).ToList();
            PersianCalendar pc = new PersianCalendar();
            DateTime now = DateTime.Now;
            return Ok("classes", Table(classes), "students", Table(students), "userMaps", Table(Load("userMaps", new JArray())),
                "deletedClasses", Table(new JArray(ParseTable(form["allClassIds"]).Where(c => !classIds.Contains(c["id"].ToString())))),
                "deletedStudents", Table(new JArray(ParseTable(form["allStdnos"]).Where(s => !stdnos.Contains(s["stdno"].ToString())))),
                "datetime", string.Format("{0}/{1:00}/{2:00} {3:00}:{4:00}:{5:00}", pc.GetYear(now), pc.GetMonth(now), pc.GetDayOfMonth(now), now.Hour, now.Minute, now.Second));
        }

        /// <summary>image.gdnld?ticketId=: the file images/&lt;ticketId&gt; of the data folder.</summary>
        static string Image(HttpListenerContext ctx, NameValueCollection form)
        {
            string path = Path.Combine(dataDir, "images", Path.GetFileName(form["ticketId"] ?? ""));
            if (!File.Exists(path))
                return "result=ERROR&error=تصویر یافت نشد";
            byte[] bytes = File.ReadAllBytes(path);
            ctx.Response.ContentType = "image/" + Path.GetExtension(path).TrimStart('.');
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
            return null;
        }
    }
}

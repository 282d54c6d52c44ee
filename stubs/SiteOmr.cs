// Stand-in for the school site's answer-sheet endpoint omr.osi (OMRSystemInterface). omr.json in
// the data folder holds {"password": <the OMR interface password>, "answerSheets": {<id>: sheet}}.
using System.Collections.Specialized;
using System.Net;
using Newtonsoft.Json.Linq;

namespace Stubs
{
    static partial class Site
    {
        /// <summary>action=sendInfo: keeps the posted answerSheets by id; count = sheets new to the site.</summary>
        static string Omr(HttpListenerContext ctx, NameValueCollection form)
        {
            JObject omr = Load("omr", new JObject());
            if (form["password"] != (string)omr["password"])
                return "result=ERROR&error=invalid password";
            if (form["action"] != "sendInfo")
                return "result=ERROR&error=unknown action";
            JObject sheets = (JObject)omr["answerSheets"] ?? new JObject();
            int count = 0;
            foreach (JObject sheet in ParseTable(form["answerSheets"]))
            {
                if (sheets[(string)sheet["id"]] == null)
                    count++;
                sheets[(string)sheet["id"]] = sheet;
            }
            omr["answerSheets"] = sheets;
            Save("omr", omr);
            return Ok("count", count.ToString());
        }
    }
}

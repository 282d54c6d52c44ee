// Stand-in for the school site's buffet.bsi, food.fsi and library.lsi endpoints (see Site.cs).
// Each keeps its data in <dataDir>/<buffet|food|library>.json: {"password": ..., "<list>": [...]}.
// action=syncInfo with the right password returns the list (kiosks, organizations, pools) as a
// table; a wrong password gets the site's error.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using Newtonsoft.Json.Linq;

namespace Stubs
{
    static partial class Site
    {
        /// <summary>Endpoint → (data file, name of the list in it and in the reply).</summary>
        static readonly Dictionary<string, string[]> services = new Dictionary<string, string[]>
        {
            { "buffet.bsi", new[] { "buffet", "kiosks" } },
            { "food.fsi", new[] { "food", "organizations" } },
            { "library.lsi", new[] { "library", "pools" } },
        };

        static string Services(HttpListenerContext ctx, NameValueCollection form)
        {
            string[] service = services[ctx.Request.Url.AbsolutePath.Substring(ctx.Request.Url.AbsolutePath.LastIndexOf('/') + 1).ToLower()];
            JObject data = Load(service[0], new JObject());
            if (data["password"] == null || (string)data["password"] != form["password"])
                return "result=ERROR&error=رمز عبور ارتباط با سرور نادرست است";
            if (form["action"] != "syncInfo")
                return "result=ERROR&error=unknown action " + form["action"];
            return Ok(service[1], Table(data[service[1]] ?? new JArray()));
        }
    }
}

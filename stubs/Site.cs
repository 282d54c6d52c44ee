// Stand-in for the school web site (LauncherProfile.url) that TaltaDex posts to: a server that
// can't be had here. `Stubs.exe site <port> <dataDir>` listens on http://127.0.0.1:<port>/ and
// keeps its tables as JSON files in dataDir (school.json holds {"name": ...}). Each endpoint
// computes its reply from what it holds and receives: `k=v&k=v` with result=OK, or result=ERROR and error=<text>.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Stubs
{
    static partial class Site
    {
        static string dataDir;

        /// <summary>Endpoints by the last part of the path; each returns the reply body.</summary>
        static readonly Dictionary<string, Func<HttpListenerContext, NameValueCollection, string>> endpoints =
            new Dictionary<string, Func<HttpListenerContext, NameValueCollection, string>>(StringComparer.OrdinalIgnoreCase);

        static Site()
        {
            // One line per endpoint; each lives in its own file (SiteDevice.cs, ...).
            endpoints["dana.dsi"] = Dana;
            endpoints["omr.osi"] = Omr;
            endpoints["worksheet.cwi"] = Worksheet;
            endpoints["device.adi"] = Device;
            endpoints["image.gdnld"] = Image;
            endpoints["buffet.bsi"] = endpoints["food.fsi"] = endpoints["library.lsi"] = Services;
        }

        public static int Run(string[] args)
        {
            dataDir = args.Length > 2 ? args[2] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "data", "site");
            Directory.CreateDirectory(dataDir);
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + (args.Length > 1 ? args[1] : "8590") + "/");
            listener.Start();
            Console.WriteLine("site: listening on " + string.Join(" ", listener.Prefixes) + ", data in " + dataDir);
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                try
                {
                    Handle(ctx);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("site: " + ex);
                    try { Reply(ctx, 500, "result=ERROR&error=" + ex.Message); } catch { }
                }
            }
        }

        static void Handle(HttpListenerContext ctx)
        {
            NameValueCollection form = new NameValueCollection(ctx.Request.QueryString);
            if (ctx.Request.HasEntityBody)
                using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                    form.Add(HttpUtility.ParseQueryString(reader.ReadToEnd()));
            string name = ctx.Request.Url.AbsolutePath.TrimEnd('/');
            name = name.Substring(name.LastIndexOf('/') + 1);
            Console.WriteLine("site: " + ctx.Request.HttpMethod + " " + ctx.Request.Url.PathAndQuery + " action=" + form["action"]);
            if (form["checkAddress"] == "1")
                Reply(ctx, 200, "School-Name: " + (string)Load("school", new JObject())["name"]);
            else if (endpoints.ContainsKey(name))
            {
                string body = endpoints[name](ctx, form);
                if (body != null)   // null: the endpoint has written its own reply
                    Reply(ctx, 200, body);
            }
            else
                Reply(ctx, 404, "result=ERROR&error=not found");
        }

        static void Reply(HttpListenerContext ctx, int status, string body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "text/plain; charset=utf-8";
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        /// <summary>A reply in TaltaDex's k=v&amp;k=v form; values go as they are.</summary>
        static string Ok(params string[] pairs)
        {
            var sb = new StringBuilder("result=OK");
            for (int i = 0; i + 1 < pairs.Length; i += 2)
                sb.Append('&').Append(pairs[i]).Append('=').Append(pairs[i + 1]);
            return sb.ToString();
        }

        /// <summary>A table as TaltaDex's ServiceInterface.deserializeTableContents reads it.</summary>
        static string Table(JToken rows)
        {
            return Uri.EscapeDataString(rows.ToString(Formatting.None));
        }

        /// <summary>Reverses TaltaDex's ServiceInterface.serializeTableContents.</summary>
        static JArray ParseTable(string value)
        {
            return string.IsNullOrEmpty(value) ? new JArray() : JArray.Parse(Uri.UnescapeDataString(value));
        }

        static readonly object fileLock = new object();

        static T Load<T>(string table, T empty) where T : JToken
        {
            lock (fileLock)
            {
                string path = Path.Combine(dataDir, table + ".json");
                return File.Exists(path) ? (T)JToken.Parse(File.ReadAllText(path)) : empty;
            }
        }

        static void Save(string table, JToken value)
        {
            lock (fileLock)
                File.WriteAllText(Path.Combine(dataDir, table + ".json"), value.ToString());
        }
    }
}

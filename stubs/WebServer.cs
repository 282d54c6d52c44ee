// Stand-in for the local web server (Apache with PHP) that TaltaDex's Launcher starts from
// app.ini's webServerExeRelPath, which serves the local web apps (BuffetPath, LibraryPath,
// HSASPath, HFPSPath, HOFFMPath). `Stubs.exe webserver <port>` listens on http://127.0.0.1:<port>/
// and answers every page with a plain page naming the path and query it was asked for.
using System;
using System.Net;
using System.Text;

namespace Stubs
{
    static class WebServer
    {
        public static int Run(string[] args)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + (args.Length > 1 ? args[1] : "8580") + "/");
            listener.Start();
            Console.WriteLine("webserver: listening on " + string.Join(" ", listener.Prefixes));
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                string path = WebUtility.HtmlEncode(ctx.Request.Url.AbsolutePath);
                string query = WebUtility.HtmlEncode(ctx.Request.Url.Query.TrimStart('?'));
                byte[] bytes = Encoding.UTF8.GetBytes("<html><body><p>path: " + path + "</p><p>query: " + query + "</p></body></html>");
                ctx.Response.ContentType = "text/html; charset=utf-8";
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }
    }
}

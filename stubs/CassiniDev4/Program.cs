// Stand-in for the ASP.NET development web server "CassiniDev4.exe" that SetupUtils.StartDevServer
// starts beside the setup program. Takes /port:N /portMode:Specific /path:"dir" and serves the
// folder's files (no ASP.NET pages run) on 127.0.0.1 until it is stopped.
using System;
using System.IO;
using System.Net;
using System.Text;

namespace CassiniDev4
{
    static class Program
    {
        static int Main(string[] args)
        {
            int port = 0;
            string root = null;
            foreach (string arg in args)
            {
                // Only /port and /path are read, and /portMode and any other switch are ignored,
                // so the stub always binds the given port, as the real server does with
                // /portMode:Specific.
                if (arg.StartsWith("/port:", StringComparison.OrdinalIgnoreCase)) port = int.Parse(arg.Substring(6));
                else if (arg.StartsWith("/path:", StringComparison.OrdinalIgnoreCase)) root = arg.Substring(6).Trim('"');
            }
            if (port == 0 || root == null || !Directory.Exists(root))
            {
                Console.Error.WriteLine("Usage: CassiniDev4 /port:N /portMode:Specific /path:\"folder\"");
                return 1;
            }
            root = Path.GetFullPath(root);

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Start();
            Console.WriteLine("Serving " + root + " on http://localhost:" + port + "/");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try { serve(context, root); }
                catch (Exception ex) { Console.Error.WriteLine(ex.Message); }
                finally { context.Response.Close(); }
            }
        }

        static void serve(HttpListenerContext context, string root)
        {
            string relative = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/').Replace('/', Path.DirectorySeparatorChar);
            string path = Path.GetFullPath(Path.Combine(root, relative));
            if (!path.StartsWith(root, StringComparison.OrdinalIgnoreCase))
            {
                context.Response.StatusCode = 403;
                return;
            }
            if (Directory.Exists(path))
            {
                // Default.aspx is picked as a default document but is sent as raw file bytes,
                // where the real server would run the page.
                foreach (string name in new string[] { "Default.htm", "Default.html", "index.htm", "index.html", "Default.aspx" })
                {
                    if (File.Exists(Path.Combine(path, name)))
                    {
                        path = Path.Combine(path, name);
                        break;
                    }
                }
            }
            if (Directory.Exists(path))
            {
                StringBuilder html = new StringBuilder("<html><body><h1>" + WebUtility.HtmlEncode(context.Request.Url.AbsolutePath) + "</h1><ul>");
                foreach (string entry in Directory.GetFileSystemEntries(path))
                {
                    string name = Path.GetFileName(entry) + (Directory.Exists(entry) ? "/" : "");
                    html.Append("<li><a href=\"" + Uri.EscapeDataString(Path.GetFileName(entry)) + (Directory.Exists(entry) ? "/" : "") + "\">" + WebUtility.HtmlEncode(name) + "</a></li>");
                }
                html.Append("</ul></body></html>");
                write(context.Response, "text/html", Encoding.UTF8.GetBytes(html.ToString()));
            }
            else if (File.Exists(path))
            {
                write(context.Response, System.Web.MimeMapping.GetMimeMapping(path), File.ReadAllBytes(path));
            }
            else
            {
                context.Response.StatusCode = 404;
            }
        }

        static void write(HttpListenerResponse response, string contentType, byte[] body)
        {
            response.ContentType = contentType;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
        }
    }
}

// Stand-in for the vendor's update service that the setup program reaches through
// TELTETEC.NorrovioLicenseService.Service (setting TELTETEC.Setup.UpdateServiceUrl).
// Usage: UpdateService.exe [folder] [port]   (defaults: current folder, 8092; binds 127.0.0.1 only)
// The folder holds update packages named <build>.<channel>.<guid>.zip ("website" projects) and
// <build>.<channel>.<guid>.app.zip (web application projects); channel 0 pre-alpha, 1 alpha,
// 2 beta, 3 release. Answers, as plain text:
//   GET /GetLatestBuildNumber?channel=N  newest build whose channel is N or more stable (0 if none)
//   GET /GetUrlOfUpdateFile?build=B      URL of build B's website package
//   GET /GetUrlOfUpdateAppFile?build=B   URL of build B's web application package
//   GET /GetBuildNumberFromGuid?guid=G   build of the package with that GUID
//   GET /files/<name>                    the package itself
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

class Program
{
    class Package { public string Name; public int Build; public int Channel; public Guid Guid; public bool App; }

    static Package[] packages(string folder)
    {
        return Directory.GetFiles(folder, "*.zip").Select(p => Path.GetFileName(p)).Select(n =>
        {
            string[] parts = n.Split('.');
            int build, channel; Guid guid;
            if (parts.Length < 4 || !int.TryParse(parts[0], out build) || !int.TryParse(parts[1], out channel) || !Guid.TryParse(parts[2], out guid)) return null;
            return new Package { Name = n, Build = build, Channel = channel, Guid = guid, App = parts[3] == "app" };
        }).Where(p => p != null).ToArray();
    }

    static void Main(string[] args)
    {
        string folder = Path.GetFullPath(args.Length > 0 ? args[0] : ".");
        int port = args.Length > 1 ? int.Parse(args[1]) : 8092;
        string baseUrl = "http://127.0.0.1:" + port + "/";
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(baseUrl);
        listener.Start();
        Console.WriteLine("Update service stand-in on " + baseUrl + " serving " + folder);
        while (true)
        {
            HttpListenerContext ctx = listener.GetContext();
            int status = 200;
            byte[] body;
            try
            {
                string path = ctx.Request.Url.AbsolutePath;
                Package[] all = packages(folder);
                Package found = null;
                string text = null;
                switch (path)
                {
                    case "/GetLatestBuildNumber":
                        int channel = int.Parse(ctx.Request.QueryString["channel"]);
                        text = all.Where(p => p.Channel >= channel).Select(p => p.Build).DefaultIfEmpty(0).Max().ToString();
                        break;
                    case "/GetUrlOfUpdateFile":
                    case "/GetUrlOfUpdateAppFile":
                        int build = int.Parse(ctx.Request.QueryString["build"]);
                        found = all.FirstOrDefault(p => p.Build == build && p.App == (path == "/GetUrlOfUpdateAppFile"));
                        if (found != null) text = baseUrl + "files/" + Uri.EscapeDataString(found.Name);
                        break;
                    case "/GetBuildNumberFromGuid":
                        Guid guid = Guid.Parse(ctx.Request.QueryString["guid"]);
                        found = all.FirstOrDefault(p => p.Guid == guid);
                        if (found != null) text = found.Build.ToString();
                        break;
                    default:
                        if (path.StartsWith("/files/"))
                        {
                            found = all.FirstOrDefault(p => p.Name == Uri.UnescapeDataString(path.Substring(7)));
                            if (found != null)
                            {
                                ctx.Response.ContentType = "application/zip";
                                body = File.ReadAllBytes(Path.Combine(folder, found.Name));
                                ctx.Response.ContentLength64 = body.Length;
                                ctx.Response.OutputStream.Write(body, 0, body.Length);
                                ctx.Response.Close();
                                Console.WriteLine("200 " + ctx.Request.RawUrl);
                                continue;
                            }
                        }
                        break;
                }
                if (text == null) { status = 404; text = "Not found"; }
                body = Encoding.UTF8.GetBytes(text);
            }
            catch (Exception ex)
            {
                status = 400;
                body = Encoding.UTF8.GetBytes(ex.Message);
            }
            Console.WriteLine(status + " " + ctx.Request.RawUrl);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "text/plain";
            ctx.Response.ContentLength64 = body.Length;
            ctx.Response.OutputStream.Write(body, 0, body.Length);
            ctx.Response.Close();
        }
    }
}

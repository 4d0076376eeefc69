// Stand-in for the vendor's installation service that the setup program calls through
// SetupUtils.ServiceUrl (setting TELTETEC.Setup.ServiceUrl: http://127.0.0.1:8091/license/installation.aspx?).
// Usage: InstallationService.exe [port] [folder]   (defaults: 8091, the "data" folder beside the
// program; binds 127.0.0.1 only). Every request's query (as sent, URL-encoded) is appended
// to <folder>/received.log.
// Answers by ?ACTION=:
//   GETLATESTSETUPPROGRAMVERSION  text of setup/version.txt (404 without it)
//   GETSETUP                      setup/TELTETEC.Setup.exe (the newer setup program)
//   GENERATEDOWNLOADID            a new GUID (with '_' for '-'), the download id
//   SETUPREG, LOG                 "OK" (the details are in received.log)
//   GETINSTALLSCRIPT              Default.aspx (the install script placed in an IIS folder)
//   GETICON                       icon.ico (404 without it)
//   GETTEMPLATE&TEMPLATE=EMPTY|SAMPLE  templates/empty.site or templates/sample.site (frmDownloadFile modes 2 and 3)
using System;
using System.IO;
using System.Net;
using System.Text;

class Program
{
    static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8091;
        string folder = Path.GetFullPath(args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"));
        string prefix = "http://127.0.0.1:" + port + "/";
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(prefix);
        listener.Start();
        Console.WriteLine("Installation service stand-in on " + prefix + " serving " + folder);
        while (true)
        {
            HttpListenerContext ctx = listener.GetContext();
            int status = 200;
            byte[] body;
            try
            {
                File.AppendAllText(Path.Combine(folder, "received.log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + ctx.Request.Url.Query.TrimStart('?') + Environment.NewLine);
                string action = (ctx.Request.QueryString["ACTION"] ?? "").ToUpperInvariant();
                string file = null, text = null;
                switch (action)
                {
                    case "GETLATESTSETUPPROGRAMVERSION":
                        if (File.Exists(Path.Combine(folder, "setup", "version.txt")))
                            text = File.ReadAllText(Path.Combine(folder, "setup", "version.txt")).Trim();
                        break;
                    case "GETSETUP": file = Path.Combine("setup", "TELTETEC.Setup.exe"); break;
                    case "GENERATEDOWNLOADID": text = Guid.NewGuid().ToString().Replace("-", "_"); break;
                    case "SETUPREG":
                    case "LOG": text = "OK"; break;
                    case "GETINSTALLSCRIPT": file = "Default.aspx"; break;
                    case "GETICON": file = "icon.ico"; break;
                    case "GETTEMPLATE":
                        string template = (ctx.Request.QueryString["TEMPLATE"] ?? "").ToLowerInvariant();
                        if (template == "empty" || template == "sample")
                            file = Path.Combine("templates", template + ".site");
                        break;
                    default:
                        status = 400;
                        text = "Unknown action: " + action;
                        break;
                }
                if (file != null && File.Exists(Path.Combine(folder, file)))
                    body = File.ReadAllBytes(Path.Combine(folder, file));
                else if (text != null)
                    body = Encoding.UTF8.GetBytes(text);
                else
                {
                    status = 404;
                    body = Encoding.UTF8.GetBytes("Not found");
                }
            }
            catch (Exception e)
            {
                status = 500;
                body = Encoding.UTF8.GetBytes(e.Message);
            }
            ctx.Response.StatusCode = status;
            ctx.Response.ContentLength64 = body.Length;
            ctx.Response.OutputStream.Write(body, 0, body.Length);
            ctx.Response.Close();
        }
    }
}

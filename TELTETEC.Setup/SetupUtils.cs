/*
 * Helpers for a desktop setup program. They start and stop local development web server processes,
 * keep per-user settings under one registry subkey, and send fire-and-forget or blocking requests
 * to a license service whose query strings all start from ServiceUrl and usually carry the cached
 * DownloadId. StartUp is meant to run first: it finishes or starts a self-update through a
 * ".tmp.exe" copy of the executable. Two pieces of static state are shared: the server map is used
 * by StartDevServer and the Stop methods, and the download id is cached by the synchronized
 * DownloadId getter. Other members write solution files, format sizes, durations and names,
 * round-trip objects through BinaryFormatter and gzip, and encrypt with a Rijndael key derived
 * from a password.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Text;
using System.Net;
using System.Threading;
using System.Diagnostics;
using TELTETEC.Common;
using System.Web;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO.Compression;
using System.Security.Cryptography;

namespace TELTETEC{
    public class SetupUtils {



        /// <summary>
        /// Running servers keyed by lowercased site path. StartDevServer adds to it, StopDevServer
        /// removes from it, and StopAllDevServers replaces it. It has no locking, so it is only
        /// used from one thread.
        /// </summary>
        private static Dictionary<String, DevServer> _runningWebservers = new Dictionary<string, DevServer>();
        /// <summary>
        /// Build number of this setup program. StartUp compares it with the service's latest
        /// version, and GetThisBuild returns it.
        /// </summary>
        private static int _externalVersion = 85;


        /// <summary>
        /// Every request appends "ACTION=..." straight after this value, so a configured URL must
        /// end with "?". The default is used when the app setting is absent.
        /// </summary>
        public static String ServiceUrl = System.Configuration.ConfigurationManager.AppSettings["TELTETEC.Setup.ServiceUrl"] ?? "https://license-services.example/license/installation.aspx?";



        /// <summary>
        /// One started server process with its port, URL and site path. Browsers collects the
        /// browser processes started for it, and nothing here closes them.
        /// </summary>
        private class DevServer {
            public Process Process;
            public int Port;
            public Uri Url;
            public string Path;
            public List<Process> Browsers = new List<Process>();
        }





        /// <summary>
        /// Subkey under HKEY_CURRENT_USER shared by GetRegValue and SetRegValue.
        /// </summary>
        private const string regname = "SOFTWARE\\Norrovio\\Setup\\";


        /// <summary>
        /// Cache behind DownloadId. It stays null until the getter first resolves a value.
        /// </summary>
        private static string _downloadId = null;

        /// <summary>
        /// Returns true, if the file contains TELTETEC_Database.archive.
        /// </summary>

        public static bool DoesSiteFileContainDatabase(string path) {
            // This is a substring match, so an entry at any folder depth counts. The loop stops at
            // the first match.
            foreach (ArchiveEntry e in TELTETEC.Common.ArchiveExpander.GetEntries(path)) {
                if (e.PathInArchive.Contains("TELTETEC_Database.archive"))
                    return true;
            }

            return false;
        }


        /// <summary>
        /// Reports whether TELTETEC.dll can be used by constructing a TestAssemblyPresence
        /// instance. Any exception thrown while doing so, including a failure to load its assembly,
        /// gives false.
        /// </summary>
        public static bool IsTELTETECDllPresent() {

            try {
                new TestAssemblyPresence();
            } catch {
                return false;
            }

            return true;
        }



        /// <summary>
        /// True only for an archive with exactly one entry whose path contains the database name.
        /// An archive holding the database plus any other file gives false.
        /// </summary>
        public static bool ContainsDatabaseOnly(string path) {

            ArchiveEntry[] entries = TELTETEC.Common.ArchiveExpander.GetEntries(path);

            if (entries.Length == 1 && entries[0].PathInArchive.Contains("TELTETEC_Database.archive"))
                return true;
            else
                return false;

        }

        /// <summary>
        /// True until Reg has stored "Yes". A missing value defaults to "No", so a fresh user sees
        /// the registration.
        /// </summary>
        public static bool ShowReg() {

            string val = GetRegValue("HasRegi", "No");
            if (val != "Yes")
                return true;

            return false;
        }

        /// <summary>
        /// The flag is stored before the request is sent, so the registration is not offered again
        /// even if the request later fails. The request runs on a thread-pool thread, every failure
        /// is swallowed, and each user value is URL-encoded.
        /// </summary>
        public static void Reg(string name, string company, string email, bool subscribe) {

            SetRegValue("HasRegi", "Yes");

            ThreadPool.QueueUserWorkItem(delegate {

                try {
                    WebClient wc = new WebClient();
                    wc.DownloadString(ServiceUrl + "ACTION=SETUPREG&DOWNLOAD_ID=" + HttpUtility.UrlEncode(DownloadId) + "&NAME=" + HttpUtility.UrlEncode(name) + "&EMAIL=" + HttpUtility.UrlEncode(email) + "&COMPANY=" + HttpUtility.UrlEncode(company) + "&SUBSCRIBE=" + (subscribe ? "YES" : "NO"));
                } catch {
                }
            });

            // Log queues a separate request and does not wait for either send.
            SetupUtils.Log("SysInfo", SysInfo.getOSInfo());
        }


        /// <summary>
        /// Also reports a missing server to the license service as a side effect.
        /// </summary>
        public static bool HasDevServer() {
            bool hasIt = GetPathWebDevServer(false) != null;
            if (!hasIt) {
                SetupUtils.Log("SetupExe", "User does not have Dev Server.");
            }
            return hasIt;
        }


        /// <summary>
        /// Returns the localhost URL of the server for a site, starting one on first use. The path
        /// is lowercased so differently cased paths share one map entry. A repeat call reuses the
        /// running process and may only open another browser.
        /// </summary>
        public static Uri StartDevServer(string path, bool openBrowser) {

            path = path.ToLower();

            DevServer ser;
            if (_runningWebservers.ContainsKey(path)) {
                ser = _runningWebservers[path];
            } else {

                Random rand = new Random();
                // Next(60000) yields 0 to 59999, so the port falls in 1971 to 61970. It is not
                // checked for being free.
                int port = 1971 + rand.Next(60000);
                string serverApp;

                // check assembly version
                System.Reflection.AssemblyName aName = System.Reflection.AssemblyName.GetAssemblyName(path + "\\Bin\\TELTETEC.dll");

                // Sites whose TELTETEC.dll build number is below 1223 are shown a notice and
                // served by the older server executable.
                if (aName.Version.Build < 1223) {

                    MessageBox.Show("We recommend you update this website, so it supports .NET 4.0. " + Environment.NewLine +
                        "Please log in and update to the latest Norrovio Build. " + Environment.NewLine +
                        "Ignore the compilation error after the update. " + Environment.NewLine +
                        "Just close the browser and restart this setup program. " + Environment.NewLine +
                        "When it starts again the server will run in .NET 4.0 mode. ", "Please note", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    serverApp = GetPathWebDevServer(true);

                } else {
                    serverApp = GetPathWebDevServer(false);
                }

                ser = new DevServer();
                // The site path is quoted so folders with spaces reach the server as one argument.
                ser.Process = Process.Start(serverApp, "/port:" + port.ToString() + " /portMode:Specific /path:\"" + path + "\"");
                ser.Path = path;
                ser.Port = port;
                ser.Url = new Uri("http://localhost:" + port.ToString() + "/");
                // The entry is added only after Process.Start returns, so a failed start leaves
                // nothing registered.
                _runningWebservers.Add(path, ser);
            }

            // The three-second pause also applies to reused servers. It lets a new server start
            // listening before the browser requests the page.
            System.Threading.Thread.Sleep(3000);
            if (openBrowser) {
                // Starting a URL opens it in the shell's default browser.
                ser.Browsers.Add(Process.Start(ser.Url.ToString()));
            }

            return ser.Url;
        }

        private static void HttpServer_TimedOut(object sender, EventArgs e) {

        }

        /// <summary>
        /// Answering Yes leaves every process running and the map unchanged. Otherwise each process
        /// is killed, with errors such as an already-exited process ignored, and the map starts
        /// empty.
        /// </summary>
        public static void StopAllDevServers(bool showDialogue) {

            if (_runningWebservers.Count == 0)
                return;

            if (showDialogue) {
                DialogResult d = MessageBox.Show("Leave ASP.NET Development Servers running?", "Closing Norrovio", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (d == DialogResult.Yes)
                    return;
            }

            foreach (SetupUtils.DevServer ser in _runningWebservers.Values) {
                try {
                    ser.Process.Kill();
                } catch {
                }
            }

            _runningWebservers = new Dictionary<string, DevServer>();

        }

        /// <summary>
        /// Lowercases the path the same way StartDevServer does so the keys match. The entry is
        /// removed even when Kill fails.
        /// </summary>
        public static void StopDevServer(string path) {
            path = path.ToLower();
            if (_runningWebservers.ContainsKey(path)) {
                try {
                    _runningWebservers[path].Process.Kill();
                } catch {

                }
                _runningWebservers.Remove(path);
            }
        }


        /// <summary>
        /// CreateSubKey opens the subkey or creates it, so even a read leaves the subkey in place.
        /// A name that is absent returns defaultValue. A stored value of another type fails the
        /// cast.
        /// </summary>
        public static T GetRegValue<T>(string key, T defaultValue) {

            RegistryKey mkey = Registry.CurrentUser;
            mkey = mkey.CreateSubKey(regname);

            T value = (T)mkey.GetValue(key);
            mkey.Close();

            if (value == null)
                return defaultValue;

            return value;

        }

        /// <summary>
        /// The registry kind, such as string or DWORD, follows the runtime type of value.
        /// </summary>
        public static void SetRegValue(string key, object value) {
            RegistryKey mkey = Registry.CurrentUser;
            mkey = mkey.CreateSubKey(regname);
            mkey.SetValue(key, value);
            mkey.Close();
        }

        /// <summary>
        /// A value is valid when it parses as a Guid after underscores become hyphens. For example,
        /// "0f8fad5b_d9cb_469f_a165_70867728950e" passes and null fails.
        /// </summary>
        private static bool isDownloadIdValid(string downloadId) {

            if (downloadId == null)
                return false;

            try {
                new Guid(downloadId.Replace("_", "-"));
                return true;
            } catch {

            }

            return false;

        }


        /// <summary>
        /// Synchronized makes concurrent reads from thread-pool requests wait for one resolution.
        /// Sources are tried in order: cache, registry, a value embedded in the executable, an id
        /// generated by the service, then a random Guid. A newly found valid id is written to the
        /// registry. Network errors from GenerateDownloadId are not caught here and reach the
        /// caller.
        /// </summary>
        public static string DownloadId {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get {

                if (isDownloadIdValid(_downloadId))
                    return _downloadId;

                _downloadId = GetRegValue<string>("DownloadId", null);

                if (isDownloadIdValid(_downloadId))
                    return _downloadId;

                // finding by modified setup program
                string fileData = File.ReadAllText(Application.ExecutablePath);
                string tag = "JUHEFIUGFALJKF";
                int start = fileData.IndexOf(tag);
                if (start > 0) {
                    start = start + tag.Length;
                    int end = fileData.IndexOf(tag, start);

                    if (end > 0 && end - start < 100) {
                        string newDownloadId = fileData.Substring(start, end - start);

                        // A prefixed value carries a number that is sent to the service to
                        // generate an id. int.Parse throws if the rest is not numeric.
                        if (newDownloadId.StartsWith("CAMP_NODE_ID_")) {
                            _downloadId = GenerateDownloadId(int.Parse(newDownloadId.Substring("CAMP_NODE_ID_".Length)));
                        } else {
                            _downloadId = newDownloadId;
                        }

                    }
                }

                // Only values that pass the Guid check are stored, so a bad embedded value falls
                // through to the service.
                if (isDownloadIdValid(_downloadId)) {
                    SetRegValue("DownloadId", _downloadId);
                    return _downloadId;
                }

                // Request a new download id from the service
                _downloadId = GenerateDownloadId(0);

                if (isDownloadIdValid(_downloadId)) {
                    SetRegValue("DownloadId", _downloadId);
                    return _downloadId;
                }

                // If nothing else works use a random string
                _downloadId = Guid.NewGuid().ToString().Replace("-", "_");
                if (isDownloadIdValid(_downloadId)) {
                    SetRegValue("DownloadId", _downloadId);
                    return _downloadId;
                }

                // This fallback is returned but not cached, so the next read tries every source
                // again.
                return "NotPossibleToDetermine";
            }

        }

        public static string GetWebsiteName(string url) {
            string name = url;
            name = name.Replace("http://", "");
            name = name.Replace("https://", "");
            name = name.Replace("www.", "");
            if (name.EndsWith("/"))
                name = name.Substring(0, name.Length - 1);
            return name;
        }





        public static String CleanWebsiteUrl(String address) {

            if (address == null)
                address = "";

            address = address.ToLower().Trim();

            if (address.Length == 0)
                return address;

            address = address.Replace("\\", "/");

            if (address.Contains("?"))
                address = address.Substring(0, address.IndexOf("?"));

            if (!address.StartsWith("http://") && !address.StartsWith("https://"))
                address = "http://" + address;

            if (!address.EndsWith("/")) {
                address = address + "/";
            }

            // Cutting five characters removes "edit/" and keeps the slash before it.
            if (address.EndsWith("/edit/"))
                address = address.Substring(0, address.Length - 5);

            if (address.EndsWith("default.aspx/"))
                address = address.Substring(0, address.Length - "default.aspx/".Length);

            return address;
        }


        /// <summary>
        /// Returns nothing of its own. The address is normalized with CleanWebsiteUrl before
        /// TELTETECCom receives it.
        /// </summary>
        public static void TestCredentials(String address, String username, String password) {

            TELTETECCom com = new TELTETECCom(SetupUtils.CleanWebsiteUrl(address), username, password);
            com.TestConnection();

        }


        /// <summary>
        /// The old Default.aspx is deleted before the download runs, so a failed download leaves
        /// the folder without one.
        /// </summary>
        public static void SaveInstallScript(string folderPath) {

            string file = folderPath + "\\Default.aspx";
            WebClient wc = new WebClient();

            if (File.Exists(file)) {
                File.Delete(file);
            }

            File.WriteAllBytes(file, wc.DownloadData(ServiceUrl + "ACTION=GETINSTALLSCRIPT&DOWNLOAD_ID=" + DownloadId));
        }

        /// <summary>
        /// Sends one request on a thread-pool thread and ignores every failure. The extra
        /// parameters are normalized so they join the query. For example, "?A=1" becomes
        /// "&amp;A=1", and null appends nothing. The action text is not encoded.
        /// </summary>
        public static void QueueLicenseServerRequest(string action, string para) {
            ThreadPool.QueueUserWorkItem(delegate {

                try {
                    WebClient wc = new WebClient();

                    if (para != null) {
                        if (para.StartsWith("?")) {
                            para = para.Substring(1);
                        }
                        if (!para.StartsWith("&")) {
                            para = "&" + para;
                        }
                    }

                    wc.DownloadString(ServiceUrl + "ACTION=" + action + "&DOWNLOAD_ID=" + DownloadId + para);
                } catch {

                }

            });
        }

        /// <summary>
        /// Only eventData is URL-encoded, so eventID must already be safe in a query string.
        /// </summary>
        public static void Log(string eventID, string eventData) {
            QueueLicenseServerRequest("LOG", "EVENT_ID=" + eventID + "&EVENT_DATA=" + HttpUtility.UrlEncode(eventData));
        }




        public static int GetThisBuild() {
            return _externalVersion;
        }



        /// <summary>
        /// Gets the newest version of the setup program
        /// </summary>
        public static int GetLatestSetupVersion() {
            // Any network or parsing failure returns 1. That is below this build number, so
            // StartUp then skips the update.
            try {
                WebClient wc = new WebClient();
                string data = wc.DownloadString(ServiceUrl + "ACTION=GETLATESTSETUPPROGRAMVERSION");
                return Int32.Parse(data);
            } catch {
                return 1;
            }
        }

        /// <summary>
        /// Failure yields a one-byte array, not null or an empty array.
        /// </summary>
        public static byte[] GetIconData() {
            try {
                WebClient wc = new WebClient();
                return wc.DownloadData(ServiceUrl + "ACTION=GETICON");
            } catch {
                return new byte[1];
            }
        }


        /// <summary>
        /// Makes a change to a form's controls on the form's own thread, for work that runs on
        /// another; once the form is closed the work goes on without showing it.
        /// </summary>
        public static void OnFormThread(Control form, MethodInvoker change) {
            // When the form has no handle, for example after it was closed, the change is skipped
            // silently. Invoke waits until the form thread has run it.
            if (form.IsHandleCreated)
                form.Invoke(change);
        }

        public static bool IsWebAppProject(string webSitePath) {
            // Only the top folder is searched, so a .csproj in a subfolder is not found.
            string[] files = Directory.GetFiles(webSitePath, "*.csproj");
            return files.Length != 0;
        }

        /// <summary>
        /// Returns the response body unchanged, and network errors propagate. StartUp-related code
        /// passes 0 when no embedded number exists.
        /// </summary>
        public static string GenerateDownloadId(int campaignNodeId) {
            WebClient wc = new WebClient();

            return wc.DownloadString(ServiceUrl + "ACTION=GENERATEDOWNLOADID&CAMP_NODE_ID=" + campaignNodeId);
        }




        public static byte[] GetLatestSetup() {
            WebClient wc = new WebClient();

            // The tick count gives every request a distinct URL so no cached copy is returned.
            return wc.DownloadData(ServiceUrl + "ACTION=GETSETUP&DOWNLOAD_ID=" + DownloadId + "&timestamp=" + DateTime.Now.Ticks.ToString());
        }

        /// <summary>
        /// Two-phase self-update. Run as "X.exe.tmp.exe", it replaces X.exe with a copy of itself,
        /// starts that copy and exits. Otherwise it removes a leftover temp copy, runs the download
        /// form when the service reports a newer build, then starts the temp copy and exits. It
        /// returns true only when normal startup should go on.
        /// </summary>
        public static bool StartUp() {

            if (Application.ExecutablePath.EndsWith(".tmp.exe")) {
                try {
                    string exe = Application.ExecutablePath;
                    // For example, "C:\a\Setup.exe.tmp.exe" becomes "C:\a\Setup.exe".
                    exe = exe.Substring(0, exe.Length - ".tmp.exe".Length);
                    if (File.Exists(exe)) {
                        // The wait gives the launching process time to exit and release its file
                        // before the delete.
                        System.Threading.Thread.Sleep(1000);
                        File.Delete(exe);
                    }
                    // File.Copy does not overwrite, which is why the old file is deleted first.
                    File.Copy(Application.ExecutablePath, exe);
                    Process.Start(exe);
                    Application.Exit();
                } catch (Exception e) {
                    MessageBox.Show("Please quit all running instances of Norrovio.exe. " + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Application.Exit();
                }

                return false;
            }
            string newExe = Application.ExecutablePath + ".tmp.exe";
            if (File.Exists(newExe)) {
                // Same wait, for the temp copy whose process has just started this one.
                System.Threading.Thread.Sleep(1000);
                File.Delete(newExe);
            }
            try {
                int latestSetupVersion = SetupUtils.GetLatestSetupVersion();
                // Any failure in the version check or update is swallowed, and startup continues
                // with this build.
                if (latestSetupVersion > _externalVersion) {

                    frmDownloadFile f = new frmDownloadFile(1);

                    Application.EnableVisualStyles();
                    Application.Run(f);

                    Process.Start(newExe);
                    Application.Exit();
                    return false;
                }
            } catch {

            }

            SetupUtils.Log("SetupExe", "Starting");

            return true;
        }

        /// <summary>
        /// Writes "&lt;folder&gt;\&lt;folder name&gt;.sln" for a site folder, creating the folder
        /// if needed. The two checks together leave the path without a trailing backslash. For
        /// example, both "C:\Sites\Demo" and "C:\Sites\Demo\" become "C:\Sites\Demo".
        /// </summary>
        public static void CreateWebSiteSolutionFile(string websitePath, int version) {
            string name = (new DirectoryInfo(websitePath)).Name;

            if (!websitePath.EndsWith("\\"))
                websitePath += "\\";
            if (websitePath.EndsWith("\\"))
                websitePath = websitePath.Substring(0, websitePath.Length - 1);
            if (!Directory.Exists(websitePath))
                Directory.CreateDirectory(websitePath);

            createWebSiteSolutionFile(websitePath + "\\" + name + ".sln", websitePath, version);
        }

        /// <summary>
        /// Only version 2010 is written. Other versions throw after the StreamWriter has already
        /// created or emptied the file. In the template, {0} is the project type id, {1} the folder
        /// name, {2} the path, {3} a new uppercase Guid and {4} the port. Tripled braces print a
        /// Guid inside literal braces.
        /// </summary>
        private static void createWebSiteSolutionFile(string solutionFile, string websitePath, int version) {

            string name = (new DirectoryInfo(websitePath)).Name;
            string vsid = "{E24C65DC-7377-472B-9ABA-BC803B73C61A}";

            // The upper bound of Next is exclusive, giving ports 10000 to 65535.
            int port = new Random().Next(10000, 65536);

            using (StreamWriter swsln = new StreamWriter(solutionFile, false)) {

                if (version == 2010) {

                    swsln.WriteLine(@"Microsoft Visual Studio Solution File, Format Version 12.00
# Visual Studio 2013
VisualStudioVersion = 12.0.30110.0
MinimumVisualStudioVersion = 10.0.40219.1
Project(""{0}"") = ""Website {1}"", ""{2}"", ""{{{3}}}""
	ProjectSection(WebsiteProperties) = preProject
		UseIISExpress = ""true""
		TargetFrameworkMoniker = "".NETFramework,Version%3Dv4.5.1""
		Debug.AspNetCompiler.VirtualPath = ""/{1}""
		Debug.AspNetCompiler.PhysicalPath = ""..\{1}\""
		Debug.AspNetCompiler.TargetPath = ""PrecompiledWeb\{1}\""
		Debug.AspNetCompiler.Updateable = ""true""
		Debug.AspNetCompiler.ForceOverwrite = ""true""
		Debug.AspNetCompiler.FixedNames = ""false""
		Debug.AspNetCompiler.Debug = ""True""
		Release.AspNetCompiler.VirtualPath = ""/{1}""
		Release.AspNetCompiler.PhysicalPath = ""..\{1}\""
		Release.AspNetCompiler.TargetPath = ""PrecompiledWeb\{1}\""
		Release.AspNetCompiler.Updateable = ""true""
		Release.AspNetCompiler.ForceOverwrite = ""true""
		Release.AspNetCompiler.FixedNames = ""false""
		Release.AspNetCompiler.Debug = ""False""
		VWDPort = ""{4}""
		SlnRelativePath = ""..\{1}\""
	EndProjectSection
EndProject
Global
	GlobalSection(SolutionConfigurationPlatforms) = preSolution
		Debug|.NET = Debug|.NET
	EndGlobalSection
	GlobalSection(ProjectConfigurationPlatforms) = postSolution
		{{{3}}}.Debug|.NET.ActiveCfg = Debug|Any CPU
	EndGlobalSection
	GlobalSection(SolutionProperties) = preSolution
		HideSolutionNode = FALSE
	EndGlobalSection
EndGlobal
", vsid, name, websitePath, Guid.NewGuid().ToString().ToUpper(), port.ToString());
                } else {
                    throw new Exception("Visual Studio 2008 is no longer supported. ");
                }

                swsln.Close();
            }
        }

        /// <summary>
        /// Same path normalization and solution file as CreateWebSiteSolutionFile, then the file is
        /// opened through its shell association. If opening fails, a message is shown and a
        /// download page is opened instead. Each step is logged to the service.
        /// </summary>
        public static void CreateAndOpenProjectFile(string path, int version) {

            string name = (new DirectoryInfo(path)).Name;

            if (!path.EndsWith("\\"))
                path += "\\";
            if (path.EndsWith("\\"))
                path = path.Substring(0, path.Length - 1);
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);

            string solutionFile = path + "\\" + name + ".sln";
            createWebSiteSolutionFile(solutionFile, path, version);

            SetupUtils.Log("SetupExe", "Solution file created");

            try {
                SetupUtils.Log("SetupExe", "Opening solution file");

                Process.Start(solutionFile);

                SetupUtils.Log("SetupExe", "Success in opening solution file");

            } catch (Exception e) {
                MessageBox.Show("It seems you have not installed Visual Studio. " + Environment.NewLine + Environment.NewLine + "Please go to the microsoft developer website" + Environment.NewLine + "and download \"Visual Studio Express for Web\". " + Environment.NewLine + Environment.NewLine + "Run the Norrovio setup again once you have installed Visual Studio. " + Environment.NewLine + Environment.NewLine + "I will now open a browser window to Microsoft's website.", "Could not open solution file", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try {
                    SetupUtils.Log("SetupExe", "Failed to open solution file: " + e.Message);

                    Process.Start("http://www.microsoft.com/express/Web/");

                } catch {
                    SetupUtils.Log("SetupExe", "Failed to opened folder instead");
                }
            }
        }

        /// <summary>
        /// Both server executables are expected beside the setup executable. Their existence is not
        /// checked.
        /// </summary>
        public static string GetPathWebDevServer(bool useOldServer) {
            if (useOldServer) {
                return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "CassiniDev.exe");
            }
            return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "CassiniDev4.exe");
        }

        /// <summary>
        /// Math.Round rounds halves to even, so 2.5 bytes becomes 2 before formatting.
        /// </summary>
        public static string GetByteSizeString(double bytes) {
            return GetByteSizeString((long)Math.Round(bytes));
        }
        public static string GetByteSizeStringLong(double bytes) {
            return GetByteSizeStringLong((long)Math.Round(bytes));
        }

        /// <summary>
        /// Thresholds are strict, so exactly 1024 prints "1024 B" and 1536 prints "1.5 KB". The
        /// first bound is 1024 to the fourth power. TB and GB show two decimals, while MB and KB
        /// show one.
        /// </summary>
        public static string GetByteSizeString(long bytes) {
            if (bytes > 1099511627776)
                return (Math.Round(((double)bytes / 1099511627776), 2)).ToString("0.00") + " TB";
            else if (bytes > 1024 * 1024 * 1024)
                return ((double)bytes / (1024 * 1024 * 1024)).ToString("0.00") + " GB";
            else if (bytes > 1024 * 1024)
                return ((double)bytes / (1024 * 1024)).ToString("0.0") + " MB";
            else if (bytes > 1024)
                return ((double)bytes / (1024)).ToString("0.0") + " KB";
            else
                return bytes.ToString() + " B";
        }

        /// <summary>
        /// Adds "s" only when the magnitude is above 1, so 0 gives "0 second".
        /// </summary>
        static string pluralS(int n, string word) {
            return n.ToString() + " " + word + (n > 1 || n < -1 ? "s" : "");
        }

        /// <summary>
        /// Whole units are truncated. For example, 45 s gives "45 seconds", 3 min 20 s gives "3
        /// minutes and 20 seconds", and 30 min gives "30 minutes". Likewise 5 h 1 min gives "5
        /// hours and 1 minute", and 800 days gives "2 years and 70 days" using 365-day years. From
        /// 10000 days on, only years are shown.
        /// </summary>
        public static string GetTimespanString(TimeSpan span) {

            if (span.TotalMinutes < 1)
                return SetupUtils.pluralS((int)span.TotalSeconds, "second");

            if (span.TotalMinutes < 10)
                return SetupUtils.pluralS((int)span.TotalMinutes, "minute") + (span.Seconds > 0 ? " and " + SetupUtils.pluralS(span.Seconds, "second") : "");

            if (span.TotalMinutes < 60)
                return SetupUtils.pluralS((int)span.TotalMinutes, "minute");

            if (span.TotalHours < 24)
                return SetupUtils.pluralS((int)span.TotalHours, "hour") + (span.Minutes > 0 ? " and " + SetupUtils.pluralS(span.Minutes, "minute") : "");

            if (span.Days < 400)
                return SetupUtils.pluralS(span.Days, "day") + (span.Hours > 0 ? " and " + SetupUtils.pluralS(span.Hours, "hour") : "");

            if (span.Days < 10000) {
                int years = (int)Math.Floor(span.Days / 365.0);
                int days = span.Days - years * 365;

                return SetupUtils.pluralS(years, "year") + (days > 0 ? " and " + SetupUtils.pluralS(days, "day") : "");
            }

            return SetupUtils.pluralS((int)Math.Floor(span.Days / 365.0), "year");

        }




        /// <summary>
        /// Values are rounded by the "0" format. For example, 90 s gives "90 sec", 3 h gives "180
        /// min", and 30 days gives "720 hours". Days are used from 180 days, and years from 10000
        /// days.
        /// </summary>
        public static string GetTimespanStringShort(TimeSpan span) {

            if (span.TotalMinutes < 2)
                return span.TotalSeconds.ToString("0") + " sec";

            if (span.TotalMinutes < 600)
                return span.TotalMinutes.ToString("0") + " min";

            if (span.TotalHours < 24 * 180)
                return span.TotalHours.ToString("0") + " hours";

            if (span.TotalDays < 10000)
                return span.TotalDays.ToString("0") + " days";

            return (span.Days / 365).ToString("0") + " years";

        }

        #region Serialization

        /// <summary>
        /// Makes a clone with the same type as the original
        /// </summary>
        public static T CloneObject<T>(T graph) {
            // The copy is deep, made by a full BinaryFormatter round trip, so every type in the
            // graph must be serializable.
            using (MemoryStream ms = SetupUtils.Serialize(graph)) {
                return SetupUtils.DeSerialize<T>(ms);
            }
        }





        /// <summary>
        /// The stream is rewound so callers can read or compress it at once. The caller owns and
        /// disposes it.
        /// </summary>
        public static MemoryStream Serialize(object graph) {
            MemoryStream stream = new MemoryStream();

            BinaryFormatter bf = new BinaryFormatter();

            bf.Serialize(stream, graph);

            stream.Seek(0, SeekOrigin.Begin);

            return stream;
        }

        public static byte[] SerializeAndCompress(object graph) {

            // Produces gzip bytes of the serialized graph. DeCompressAndDeSerialize reverses this.
            using (MemoryStream ms1 = SetupUtils.Serialize(graph)) {
                using (MemoryStream ms2 = SetupUtils.Compress(ms1)) {
                    return ms2.ToArray();
                }
            }
        }


        /// <summary>
        /// The memory stream is null safe
        /// </summary>
        public static T DeCompressAndDeSerialize<T>(byte[] data, T nullValue) {
            // For null or empty data, DeCompress returns null, the using block accepts null, and
            // DeSerialize returns nullValue.
            using (MemoryStream ms1 = SetupUtils.DeCompress(data)) {
                return SetupUtils.DeSerialize<T>(ms1, nullValue);
            }
        }

        public static T DeCompressAndDeSerialize<T>(byte[] data) {
            return DeCompressAndDeSerialize<T>(data, default(T));
        }

        /// <summary>
        /// After this call the passed stream is closed by DeCompress.
        /// </summary>
        public static T DeCompressAndDeSerialize<T>(MemoryStream compressedAndSerialized, T nullValue) {
            using (MemoryStream ms = SetupUtils.DeCompress(compressedAndSerialized)) {
                return SetupUtils.DeSerialize<T>(ms, nullValue);
            }
        }


        public static T DeSerialize<T>(MemoryStream ms) {
            return DeSerialize<T>(ms, default(T));
        }

        /// <summary>
        /// A null or zero-length stream gives nullValue without deserializing. The stream is
        /// rewound before reading and again afterwards so it can be read once more.
        /// </summary>
        public static T DeSerialize<T>(MemoryStream ms, T nullValue) {

            if (ms == null)
                return nullValue;

            if (ms.Length == 0) {
                return nullValue;
            }

            BinaryFormatter bf = new BinaryFormatter();

            ms.Seek(0, SeekOrigin.Begin);

            T obj = (T)bf.Deserialize(ms);

            ms.Seek(0, SeekOrigin.Begin);

            return obj;

        }

        public static T DeSerialize<T>(byte[] data) {
            return DeSerialize<T>(data, default(T));
        }

        public static T DeSerialize<T>(byte[] data, T nullValue) {
            using (MemoryStream ms = new MemoryStream(data)) {
                return DeSerialize<T>(ms, nullValue);
            }
        }

        #endregion

        /// <summary>
        /// The input is rewound so the whole stream is compressed whatever its position. leaveOpen
        /// keeps outFile usable after the gzip stream is disposed, and that dispose writes the gzip
        /// trailer. Data moves in 1 MiB chunks.
        /// </summary>
        public static MemoryStream Compress(MemoryStream stream) {

            stream.Seek(0, SeekOrigin.Begin);

            MemoryStream outFile = new MemoryStream();
            int chunkSize = 1048576;


            byte[] buffer = new byte[chunkSize];
            using (GZipStream gzipStream = new GZipStream(outFile, CompressionMode.Compress, true)) {
                int len;
                while ((len = stream.Read(buffer, 0, chunkSize)) > 0) {
                    gzipStream.Write(buffer, 0, len);
                }
            }


            outFile.Position = 0;

            return outFile;
        }

        /// <summary>
        /// Null or empty input returns null rather than throwing.
        /// </summary>
        public static MemoryStream DeCompress(byte[] data) {
            if (data == null) {
                return null;
            }

            if (data.Length == 0) {
                return null;
            }

            return DeCompress(new MemoryStream(data));
        }

        /// <summary>
        /// The GZipStream is created without leaveOpen, so disposing it also closes the input
        /// stream. The returned stream is left positioned at its end, and DeSerialize rewinds it
        /// itself.
        /// </summary>
        public static MemoryStream DeCompress(MemoryStream stream) {


            stream.Position = 0;

            int chunkSize = 1048576;

            byte[] buffer = new byte[chunkSize];
            int len;

            MemoryStream outStreamDecompressed = new MemoryStream();

            using (GZipStream gzipStream = new GZipStream(stream, CompressionMode.Decompress)) {
                while ((len = gzipStream.Read(buffer, 0, chunkSize)) > 0) {
                    outStreamDecompressed.Write(buffer, 0, len);
                }
            }
            return outStreamDecompressed;
        }





        /// <summary>
        /// Converts a type name to a readable name and removes WD, PWM and WM
        /// </summary>
        /// <param name="typeName"></param>
        public static string GetFriendlyName(string typeName) {

            // Builds a readable name from a type name. For example, "Shop.WMProductList, Asm"
            // drops the assembly to give the last segment "WMProductList". Removing the markers
            // gives "ProductList", and the final result is "Product list". Digits get a leading
            // space, so "Item2" becomes "Item 2".
            StringBuilder sb = new StringBuilder();

            typeName = typeName.Split(',')[0];
            typeName = typeName.Split('.')[typeName.Split('.').Length - 1];

            string typeN = typeName;

            typeN = typeN.Replace("WD", "");
            // PWM is removed before WM, otherwise "PWMX" would become "PX". Replace removes each
            // occurrence anywhere in the name, not only at the start.
            typeN = typeN.Replace("PWM", "");
            typeN = typeN.Replace("WM", "");

            // Names of zero or one character after removal are returned without capitalization.
            if (typeN.Length <= 1)
                return typeN;

            sb.Append(typeN.Substring(0, 1).ToUpper());

            typeN = typeN.Substring(1);
            typeN = typeN.Replace("_", " ");
            typeN = typeN.Replace(".", " ");

            foreach (char c in typeN.ToCharArray()) {
                if (char.IsUpper(c)) {
                    sb.Append(" ");
                    sb.Append(char.ToLower(c));
                } else if (char.IsNumber(c)) {
                    sb.Append(" ");
                    sb.Append(c);
                } else {
                    sb.Append(c);
                }
            }

            // Splitting and joining collapses the repeated spaces left where an underscore
            // precedes an uppercase letter.
            return String.Join(" ", sb.ToString().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
        }


        /// <summary>
        /// Converts spaces to underscores, lower case and removes PWM and WM at start
        /// </summary>
        /// <param name="typeName"></param>
        public static string GetDatabaseName(string typeName) {

            // Builds a lowercase underscore name. For example, "Shop.WMProduct" becomes
            // "Shop.Product", then "shop__product", and finally "shop_product". "Order2Item"
            // becomes "order_2_item". Unlike GetFriendlyName, namespace segments are kept.
            StringBuilder sb = new StringBuilder();

            if (typeName.StartsWith(".")) {
                typeName = typeName.Substring(1);
            }

            typeName = typeName.Split(',')[0];

            string typeN = typeName;

            typeN = typeN.Replace("WD", "");
            typeN = typeN.Replace("PWM", "");
            typeN = typeN.Replace("WM", "");

            // A one-character name is returned unchanged, case included.
            if (typeN.Length == 1)
                return typeN;

            sb.Append(typeN.Substring(0, 1).ToLower());

            typeN = typeN.Substring(1);
            typeN = typeN.Replace(".", "_");

            foreach (char c in typeN.ToCharArray()) {
                if (char.IsUpper(c)) {
                    sb.Append("_");
                    sb.Append(char.ToLower(c));
                } else if (char.IsNumber(c)) {
                    sb.Append("_");
                    sb.Append(c);
                } else {
                    sb.Append(c);
                }
            }

            return sb.ToString().Replace("__", "_").Trim();
        }




        /// <summary>
        /// Fixed password shared by EncryptEmail and DecryptEmail.
        /// </summary>
        private static string mailenckey = "MAIL_ENCRYPTION_KEY_PLACEHOLDER";

        /// <summary>
        /// Salt shared by every password-based overload. With a fixed salt, the same password and
        /// text always encrypt to the same output.
        /// </summary>
        private static readonly byte[] cryptoSalt = System.Text.Encoding.ASCII.GetBytes("CRYPTO_SALT_PLACEHOLDER");




        /// <summary>
        /// DecryptEmail returns null when the text cannot be decrypted, through the string Decrypt
        /// overload.
        /// </summary>
        public static string EncryptEmail(string email) {
            return SetupUtils.Encrypt(email, mailenckey);
        }

        public static string DecryptEmail(string email) {
            return SetupUtils.Decrypt(email, mailenckey);
        }



        /// <summary>
        /// Encrypts bytes with a key and IV
        /// </summary>        
        public static byte[] Encrypt(byte[] clearData, byte[] Key, byte[] IV) {
            // Rijndael.Create uses a 128-bit block with CBC mode and PKCS7 padding by default.
            // Closing the CryptoStream writes the final padded block before ToArray reads the
            // result.
            MemoryStream ms = new MemoryStream();
            System.Security.Cryptography.Rijndael alg = System.Security.Cryptography.Rijndael.Create();
            alg.Key = Key;
            alg.IV = IV;
            CryptoStream cs = new CryptoStream(ms, alg.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(clearData, 0, clearData.Length);
            cs.Close();
            return ms.ToArray();
        }

        /// <summary>
        /// Encrypts a text with a password
        /// </summary>
        /// <param name="password"></param>
        /// <param name="clearText"></param>
        public static string Encrypt(string clearText, string password) {
            // Text is encoded as UTF-16. The 32 key bytes are requested before the 16 IV bytes,
            // and every decrypt overload must request them in that same order and size.
            byte[] clearBytes = System.Text.Encoding.Unicode.GetBytes(clearText);
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(password, cryptoSalt);
            return Convert.ToBase64String(Encrypt(clearBytes, pdb.GetBytes(32), pdb.GetBytes(16)));
        }

        /// <summary>
        /// Encrypts bytes with a password
        /// </summary>
        /// <param name="password"></param>
        /// <param name="clearData"></param>
        public static byte[] Encrypt(byte[] clearData, string password) {
            // Uses the same derivation as the string overload, so the byte and string forms
            // interoperate once text is UTF-16 encoded.
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(password, cryptoSalt);
            return Encrypt(clearData, pdb.GetBytes(32), pdb.GetBytes(16));
        }

        public static byte[] Decrypt(byte[] cipherData, byte[] Key, byte[] IV) {
            // Any failure, such as a padding error from a wrong key, is rethrown as a generic
            // exception with the original as its inner exception.
            try {
                MemoryStream ms = new MemoryStream();
                System.Security.Cryptography.Rijndael alg = System.Security.Cryptography.Rijndael.Create();
                alg.Key = Key;
                alg.IV = IV;
                CryptoStream cs = new CryptoStream(ms, alg.CreateDecryptor(), CryptoStreamMode.Write);
                cs.Write(cipherData, 0, cipherData.Length);
                cs.Close();
                return ms.ToArray();
            } catch (Exception e) {
                throw new Exception("Decryption failed. ", e);
            }
        }

        public static string Decrypt(string cipherText, string password) {
            // Any failure, including invalid Base64 or a wrong password, returns null instead of
            // throwing.
            try {
                byte[] cipherBytes = Convert.FromBase64String(cipherText);
                PasswordDeriveBytes pdb = new PasswordDeriveBytes(password, cryptoSalt);
                byte[] decryptedData = Decrypt(cipherBytes, pdb.GetBytes(32), pdb.GetBytes(16));
                return System.Text.Encoding.Unicode.GetString(decryptedData);
            } catch {
                return null;
            }
        }

        public static byte[] Decrypt(byte[] cipherData, string password) {
            // Unlike the string overload, failures propagate as the wrapped exception.
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(password, cryptoSalt);
            return Decrypt(cipherData, pdb.GetBytes(32), pdb.GetBytes(16));
        }








        /// <summary>
        /// leaveOpen lets compressedStream be read after the gzip stream is disposed and its
        /// trailer written. The output is plain gzip, so DeCompress can also read it.
        /// </summary>
        public static Byte[] Compress(Byte[] uncompressedBuffer) {
            using (MemoryStream compressedStream = new MemoryStream()) {
                using (GZipStream gzipStream = new GZipStream(compressedStream, CompressionMode.Compress, true)) {
                    gzipStream.Write(uncompressedBuffer, 0, uncompressedBuffer.Length);
                }
                return compressedStream.ToArray();
            }
        }

        public static Byte[] Decompress(Byte[] compressedBuffer) {
            // Disposing the gzip stream also closes the MemoryStream it wraps.
            using (GZipStream gzipStream = new GZipStream(new MemoryStream(compressedBuffer), CompressionMode.Decompress)) {
                return ReadAllBytes(gzipStream);
            }
        }

        /// <summary>
        /// Reads in 4 KiB blocks until Read returns 0 and returns everything read.
        /// </summary>
        private static Byte[] ReadAllBytes(Stream stream) {
            Byte[] buffer = new Byte[4096];  // 4k at a time
            using (MemoryStream ms = new MemoryStream()) {
                int count;
                do {
                    count = stream.Read(buffer, 0, buffer.Length);
                    if (count > 0)
                        ms.Write(buffer, 0, count);
                }
                while (count > 0);
                return ms.ToArray();
            }
        }






        public static string FixDigits(int number, int digits) {
            // Builds a format such as "{0:0000}" for four digits, which pads with zeros. Longer
            // numbers are not cut, so FixDigits(12345, 2) gives "12345".
            return String.Format("{0:" + new string('0', digits) + "}", number);
        }
        public static string GetSearchIndexDateString(DateTime dt) {
            // Eight digits for year, month and day with no separators, so string order matches
            // date order.
            return dt.ToString("yyyyMMdd");
        }
        public static string GetStringDate(DateTime dt) {
            // Fixed-width fields in the form year-month-day hour:minute:second.millisecond with a
            // 24-hour clock. Because the format is assembled by hand, the result is the same under
            // every culture.
            return FixDigits(dt.Year, 4) + "-" + FixDigits(dt.Month, 2) + "-" + FixDigits(dt.Day, 2) + " " + FixDigits(dt.Hour, 2) + ":" + FixDigits(dt.Minute, 2) + ":" + FixDigits(dt.Second, 2) + "." + FixDigits(dt.Millisecond, 3);
        }




    }


}

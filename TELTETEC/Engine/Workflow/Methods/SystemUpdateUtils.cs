using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using TELTETEC.Data;
using TELTETEC.Data.Database;

namespace TELTETEC.Engine.Workflow.Methods
{
    /// <summary>
    /// Updates a website to another build from an update package: a zip of site-relative files
    /// written over the site, with the entries "update/deleted.txt" (site-relative paths to remove,
    /// one a line), "update/database.def" (a serialized List&lt;DbAction&gt; run on the site's
    /// database) and "update/rebuild.txt" (present when code must be regenerated after the update).
    /// </summary>
    public class SystemUpdateUtils
    {
        const string UpdateFolder = "update/";
        string _siteRoot;
        DbProvider _provider;
        bool _databaseOnly;
        volatile bool _cancel;

        public event EventHandler<UpdateStatusInfo> ProgressUpdate;

        /// <summary>
        /// True when the last package applied asks for a full rebuild of the generated code.
        /// </summary>
        public bool RecommendFullRebuildAfterUpdate { get; private set; }

        /// <param name="databaseOnly">Only the package's database actions are run; no file is written or removed.</param>
        public SystemUpdateUtils(string siteRoot, DbProvider provider, bool databaseOnly)
        {
            _siteRoot = siteRoot;
            _provider = provider;
            _databaseOnly = databaseOnly;
        }

        static string sitePath(string siteRoot, string relPath)
        {
            return siteRoot.TrimEnd('\\', '/') + "\\" + relPath;
        }

        /// <summary>
        /// The build number of the site's Bin\TELTETEC.dll.
        /// </summary>
        public static int GetBuild(string siteRoot)
        {
            return AssemblyName.GetAssemblyName(sitePath(siteRoot, "Bin\\TELTETEC.dll")).Version.Build;
        }

        /// <summary>
        /// A web application project has its project file at the site root; a "website" has none.
        /// </summary>
        public static bool IsWebAppProjectType(string siteRoot)
        {
            string root = siteRoot.TrimEnd('\\', '/');
            return Directory.GetFiles(root, "*.csproj").Length > 0 || Directory.GetFiles(root, "*.vbproj").Length > 0;
        }

        public static bool WebSiteHasAppOfflineFile(string siteRoot)
        {
            return File.Exists(sitePath(siteRoot, "app_offline.htm"));
        }

        /// <summary>
        /// ASP.NET stops the application and shows this page while the file is at the site root.
        /// </summary>
        public static void WriteAppOffLineFile(string siteRoot)
        {
            File.WriteAllText(sitePath(siteRoot, "app_offline.htm"), "<html><body><h1>This website is being updated.</h1><p>Please try again in a few minutes.</p></body></html>");
        }

        public static void DeleteAppOffLineFile(string siteRoot)
        {
            string path = sitePath(siteRoot, "app_offline.htm");
            if (File.Exists(path)) File.Delete(path);
        }

        public void CancelUpdate()
        {
            _cancel = true;
        }

        void progress(string caption, string description, double percentage)
        {
            ProgressUpdate?.Invoke(this, new UpdateStatusInfo(caption, description, percentage));
        }

        /// <summary>
        /// Applies the package. Returns false if cancelled. newFiles and deletedFiles receive the
        /// site-relative paths (backslash separated) of the files added and removed.
        /// </summary>
        public bool UpdateWebsite(string packagePath, List<string> newFiles, List<string> deletedFiles)
        {
            _cancel = false;
            using (ZipArchive zip = ZipFile.OpenRead(packagePath))
            {
                ZipArchiveEntry deleted = zip.GetEntry(UpdateFolder + "deleted.txt");
                ZipArchiveEntry database = zip.GetEntry(UpdateFolder + "database.def");
                RecommendFullRebuildAfterUpdate = zip.GetEntry(UpdateFolder + "rebuild.txt") != null;
                if (!_databaseOnly)
                {
                    List<ZipArchiveEntry> files = zip.Entries.Where(e => e.Name.Length > 0 && !e.FullName.StartsWith(UpdateFolder, StringComparison.OrdinalIgnoreCase)).ToList();
                    for (int i = 0; i < files.Count; i++)
                    {
                        if (_cancel) return false;
                        string relPath = files[i].FullName.Replace('/', '\\');
                        progress("Updating files", "Writing file " + (i + 1) + " of " + files.Count + ": " + relPath, 90.0 * i / files.Count);
                        string path = sitePath(_siteRoot, relPath);
                        if (!File.Exists(path)) newFiles.Add(relPath);
                        Directory.CreateDirectory(Path.GetDirectoryName(path));
                        files[i].ExtractToFile(path, true);
                    }
                    if (deleted != null)
                    {
                        using (StreamReader reader = new StreamReader(deleted.Open()))
                        {
                            string line;
                            while ((line = reader.ReadLine()) != null)
                            {
                                if (_cancel) return false;
                                string relPath = line.Trim().Replace('/', '\\');
                                if (relPath.Length == 0) continue;
                                string path = sitePath(_siteRoot, relPath);
                                if (!File.Exists(path)) continue;
                                progress("Updating files", "Removing file: " + relPath, 90);
                                File.Delete(path);
                                deletedFiles.Add(relPath);
                            }
                        }
                    }
                }
                if (database != null)
                {
                    if (_cancel) return false;
                    progress("Updating database", "Please wait...", 92);
                    List<DbAction> actions;
                    using (Stream s = database.Open()) actions = (List<DbAction>)new BinaryFormatter().Deserialize(s);
                    _provider.UpdateDatabase(actions);
                }
            }
            progress("Update complete", "", 100);
            return true;
        }
    }
}

/*
 * Tests for SystemUpdateUtils: each test gets its own temporary site folder, and a helper packs an
 * update zip beside it. The first two tests run UpdateWebsite on that zip, checking the files it
 * writes and deletes, the lists it fills, its progress events, its schema changes and its
 * cancellation. The last test covers the static helpers that read the site's build number and
 * project type and manage app_offline.htm.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using TELTETEC.Common;
using TELTETEC.Data;
using TELTETEC.Data.Database;
using TELTETEC.Engine.Workflow.Methods;
using Xunit;

namespace TELTETEC.Tests.Update
{
    // Run with MONO_IOMAP=all (the engine joins site paths with backslashes).
    public class SystemUpdateUtilsTests : IDisposable
    {
        const string MariaDb = "Server=127.0.0.1;User ID=teltetec;Password=teltetec;Database=teltetec_test";
        /// <summary>
        /// The folder name is unique for each test class instance. The package zip is written
        /// beside this folder, not inside it, so each test deletes the zip itself.
        /// </summary>
        readonly string _site = Path.Combine(Path.GetTempPath(), "upd_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The name is "upd_" plus 8 hex characters, so repeated runs against the shared database
        /// create distinct tables.
        /// </summary>
        readonly string _table = "upd_" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public SystemUpdateUtilsTests()
        {
            // These two subfolders form the site layout that the tests write into.
            Directory.CreateDirectory(Path.Combine(_site, "TELTETEC"));
            Directory.CreateDirectory(Path.Combine(_site, "Bin"));
        }

        public void Dispose()
        {
            // Recursive delete removes everything the update wrote into the site.
            Directory.Delete(_site, true);
        }

        static void add(ZipArchive zip, string name, byte[] data)
        {
            using (Stream s = zip.CreateEntry(name).Open()) s.Write(data, 0, data.Length);
        }

        /// <summary>
        /// The database definition entry is added only when actions is non-null, so a null list
        /// produces a file-only package.
        /// </summary>
        string package(string deleted, List<DbAction> actions)
        {
            string path = _site + ".zip";
            using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                add(zip, "Bin/Lib.dll", Encoding.UTF8.GetBytes("new lib"));
                add(zip, "Scripts/new.js", Encoding.UTF8.GetBytes("new script"));
                add(zip, "update/deleted.txt", Encoding.UTF8.GetBytes(deleted));
                if (actions != null)
                {
                    MemoryStream ms = new MemoryStream();
                    new BinaryFormatter().Serialize(ms, actions);
                    add(zip, "update/database.def", ms.ToArray());
                }
            }
            return path;
        }

        [Fact]
        public void UpdateWebsite_WritesAndRemovesFilesAndRunsTheDatabaseActions()
        {
            File.WriteAllText(Path.Combine(_site, "Bin", "Lib.dll"), "old lib");
            File.WriteAllText(Path.Combine(_site, "old.aspx"), "old page");
            // The deleted list names a file that exists and one that doesn't, so the test can show
            // that only files actually removed are reported.
            string path = package("old.aspx\r\nmissing.txt\r\n", new List<DbAction> {
                new DbAction(DbActionType.CreateTable, _table, null, DataValueType.IntField),
                new DbAction(DbActionType.AddField, _table, "title", DataValueType.ShortStringField) });
            DbProvider provider = new DataAccessObject(MariaDb, "MySql").DbProvider;
            // Backslash-terminated because the engine appends relative paths with backslashes.
            var update = new SystemUpdateUtils(_site + "\\", provider, false);
            var progress = new List<double>();
            update.ProgressUpdate += (s, e) => progress.Add(e.ProgressInPercentage);
            var newFiles = new List<string>();
            var deletedFiles = new List<string>();
            try
            {
                Assert.True(update.UpdateWebsite(path, newFiles, deletedFiles));
                Assert.Equal("new lib", File.ReadAllText(Path.Combine(_site, "Bin", "Lib.dll")));
                Assert.Equal("new script", File.ReadAllText(Path.Combine(_site, "Scripts", "new.js")));
                Assert.False(File.Exists(Path.Combine(_site, "old.aspx")));
                // Bin\Lib.dll already existed and is only overwritten, so it doesn't appear among
                // new files; the update/ entries are not reported either.
                Assert.Equal(new[] { "Scripts\\new.js" }, newFiles);
                Assert.Equal(new[] { "old.aspx" }, deletedFiles);
                // Progress must end at exactly 100 once the update succeeds.
                Assert.Equal(100, progress[progress.Count - 1]);
                using (IDbConnection cnn = provider.CreateDbConnection())
                {
                    cnn.Open();
                    IDbCommand cmd = cnn.CreateCommand();
                    cmd.CommandText = "SELECT COUNT(*) FROM information_schema.columns WHERE table_schema = 'teltetec_test' AND table_name = '" + _table + "'";
                    // Two columns: one from CreateTable plus the title column from AddField.
                    Assert.Equal(2L, Convert.ToInt64(cmd.ExecuteScalar()));
                }
            }
            finally
            {
                // The table is dropped in finally, so a failed assertion still leaves the database
                // clean.
                provider.UpdateDatabase(new List<DbAction> { new DbAction(DbActionType.DeleteTable, _table, null, DataValueType.IntField) });
                File.Delete(path);
            }
        }

        [Fact]
        public void UpdateWebsite_CancelledStopsAndReturnsFalse()
        {
            string path = package("", null);
            var update = new SystemUpdateUtils(_site, null, false);
            // The update is cancelled at the first progress event, before any file is extracted,
            // so new.js must not exist afterwards.
            update.ProgressUpdate += (s, e) => update.CancelUpdate();
            try
            {
                Assert.False(update.UpdateWebsite(path, new List<string>(), new List<string>()));
                Assert.False(File.Exists(Path.Combine(_site, "Scripts", "new.js")));
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void SiteInspection_BuildProjectTypeAndAppOfflineFile()
        {
            // Any assembly with a known version stands for the site's engine.
            string dll = typeof(FactAttribute).Assembly.Location;
            File.Copy(dll, Path.Combine(_site, "Bin", "TELTETEC.dll"));
            // GetBuild must return the Build part of the version of Bin\TELTETEC.dll.
            Assert.Equal(System.Reflection.AssemblyName.GetAssemblyName(dll).Version.Build, SystemUpdateUtils.GetBuild(_site));
            Assert.False(SystemUpdateUtils.IsWebAppProjectType(_site));
            File.WriteAllText(Path.Combine(_site, "Site.csproj"), "<Project />");
            // The project type is detected only once a .csproj file exists, and the path may end
            // with a backslash.
            Assert.True(SystemUpdateUtils.IsWebAppProjectType(_site + "\\"));
            SystemUpdateUtils.WriteAppOffLineFile(_site + "\\");
            Assert.True(File.Exists(Path.Combine(_site, "app_offline.htm")) && SystemUpdateUtils.WebSiteHasAppOfflineFile(_site));
            SystemUpdateUtils.DeleteAppOffLineFile(_site);
            Assert.False(SystemUpdateUtils.WebSiteHasAppOfflineFile(_site));
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using TELTETEC.Data;
using TELTETEC.Tests.Archive;
using Xunit;

namespace TELTETEC.Tests.Setup
{
    /// <summary>
    /// The restore through frmInstallLocal (never shown; it runs on construction) and the archive
    /// checks frmMenu.InstallSiteFile branches on. Forms need an X display: Xvfb is started when
    /// DISPLAY is not set.
    /// </summary>
    public class RestoreTests : IDisposable
    {
        const string cnn = "Server=127.0.0.1;User Id=teltetec;Password=teltetec;Database=teltetec_test;";
        static Process _xvfb;
        readonly string _dir = Path.Combine(Path.GetTempPath(), "restoretests_" + Guid.NewGuid().ToString("N"));

        static RestoreTests()
        {
            if (Environment.GetEnvironmentVariable("DISPLAY") != null) return;
            // Output redirected, so the server does not hold the test run's output pipe open.
            _xvfb = Process.Start(new ProcessStartInfo("Xvfb", ":87 -nolisten tcp") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            EventHandler stop = (s, e) => { try { _xvfb.Kill(); } catch { } };
            AppDomain.CurrentDomain.ProcessExit += stop;
            AppDomain.CurrentDomain.DomainUnload += stop;
            Thread.Sleep(1000);
            Environment.SetEnvironmentVariable("DISPLAY", ":87");
        }

        public RestoreTests() { Directory.CreateDirectory(_dir); }

        public void Dispose() { try { Directory.Delete(_dir, true); } catch { } }

        [Fact]
        public void ArchiveKind_DecidesTheRestorePath()
        {
            string dbOnly = Path.Combine(_dir, "db.site"), web = Path.Combine(_dir, "web.site"), plain = Path.Combine(_dir, "plain.site");
            var files = new Dictionary<string, byte[]> { ["Default.htm"] = new byte[] { 1 }, ["App_Data/readme.txt"] = new byte[] { 2 } };
            ArchiveBuilder.WriteDatabaseOnly(dbOnly, ArchiveBuilder.SampleTables());
            ArchiveBuilder.WriteWebsite(web, files, ArchiveBuilder.SampleTables());
            ArchiveBuilder.WriteWebsite(plain, files, null);
            Assert.True(SetupUtils.ContainsDatabaseOnly(dbOnly));
            Assert.False(SetupUtils.ContainsDatabaseOnly(web));
            Assert.True(SetupUtils.DoesSiteFileContainDatabase(web));
            Assert.False(SetupUtils.DoesSiteFileContainDatabase(plain));
        }

        [Theory]
        [InlineData("MySql")]
        [InlineData("Postgres")]
        public void DatabaseOnlyRestore_ReplacesTablesAndInsertsEveryRow(string provider)
        {
            var dao = new DataAccessObject(cnn, provider);
            exec(dao, "DROP TABLE IF EXISTS rt_user");
            exec(dao, "CREATE TABLE rt_user (id INTEGER, stale VARCHAR(10))");
            exec(dao, "INSERT INTO rt_user (id, stale) VALUES (99, 'old')");

            string archive = Path.Combine(_dir, "db.site");
            var tables = ArchiveBuilder.SampleTables("rt");
            ArchiveBuilder.WriteDatabaseOnly(archive, tables);

            var form = new frmInstallLocal(archive, provider, cnn, null, true);
            FieldInfo message = typeof(frmInstallLocal).GetField("_closingMessage", BindingFlags.NonPublic | BindingFlags.Instance);
            for (int i = 0; i < 600 && message.GetValue(form) == null; i++) Thread.Sleep(100);

            Assert.Equal("Database restore completed succesfully", message.GetValue(form));
            Assert.True((bool)typeof(frmInstallLocal).GetField("_success", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form), (string)message.GetValue(form));
            foreach (var t in tables)
                Assert.Equal((long)t.Data.Count, Convert.ToInt64(scalar(dao, "SELECT COUNT(*) FROM " + t.TableName)));
            Assert.Equal(0L, Convert.ToInt64(scalar(dao, "SELECT COUNT(*) FROM rt_user WHERE id = 99")));
            Assert.Equal("o'brien", scalar(dao, "SELECT name FROM rt_user WHERE id = 2"));
            Assert.Equal(new DateTime(1753, 1, 1), Convert.ToDateTime(scalar(dao, "SELECT created FROM rt_content WHERE id = 1")));
            Assert.Equal(new DateTime(2020, 1, 1).AddDays(150), Convert.ToDateTime(scalar(dao, "SELECT created FROM rt_content WHERE id = 150")));
            Assert.Equal(tables[0].Data[6][2], scalar(dao, "SELECT body FROM rt_content WHERE id = 7"));
            Assert.Equal(8.75, Convert.ToDouble(scalar(dao, "SELECT price FROM rt_content WHERE id = 7")));
            Assert.True(Convert.ToBoolean(scalar(dao, "SELECT published FROM rt_content WHERE id = 8")));
            exec(dao, "DROP TABLE rt_content");
            exec(dao, "DROP TABLE rt_user");
        }

        [Fact]
        public void DatabaseOnlyRestore_WithSqlErrors_LogsBesideTheArchiveAndEnds()
        {
            var tables = ArchiveBuilder.SampleTables("rd");
            tables[1].Data.Add(new object[] { 2, "twin", true });
            string archive = Path.Combine(_dir, "db.site");
            ArchiveBuilder.WriteDatabaseOnly(archive, tables);

            var form = new frmInstallLocal(archive, "MySql", cnn, null, true);
            // Answers the message boxes as a user would; gives up on a dialog that never ends.
            var seen = new List<string>();
            var start = DateTime.Now;
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (var f in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList())
                    if (f != form) { seen.Add(f.Text); f.Close(); }
                if (DateTime.Now - start > TimeSpan.FromSeconds(60)) { timer.Stop(); form.Dispose(); }
            };
            timer.Start();
            form.ShowDialog();
            timer.Stop();

            Assert.Equal(new[] { "Warning.", "Restored complete" }, seen);
            Assert.Contains("Duplicate", File.ReadAllText(Directory.GetFiles(_dir, "Restore errors *.txt").Single()));
        }

        static object scalar(DataAccessObject dao, string sql)
        {
            using (IDbConnection c = dao.DbProvider.CreateDbConnection())
            {
                c.Open();
                IDbCommand cmd = c.CreateCommand();
                cmd.CommandText = sql;
                return cmd.ExecuteScalar();
            }
        }

        static void exec(DataAccessObject dao, string sql) { scalar(dao, sql); }
    }
}

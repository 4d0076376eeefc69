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
    /// The restore through frmInstallLocal (shown as the program shows it, its messages answered)
    /// and the archive checks frmMenu.InstallSiteFile branches on.
    /// </summary>
    public class RestoreTests : IDisposable
    {
        const string ConnectionString = "Server=127.0.0.1;User Id=teltetec;Password=teltetec;Database=teltetec_test;";
        readonly string _dir = Path.Combine(Path.GetTempPath(), "restoretests_" + Guid.NewGuid().ToString("N"));

        public RestoreTests()
        {
            Dialogs.EnsureDisplay();
            Directory.CreateDirectory(_dir);
        }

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
            var dao = new DataAccessObject(ConnectionString, provider);
            exec(dao, "DROP TABLE IF EXISTS rt_user");
            exec(dao, "CREATE TABLE rt_user (id INTEGER, stale VARCHAR(10))");
            exec(dao, "INSERT INTO rt_user (id, stale) VALUES (99, 'old')");

            string archive = Path.Combine(_dir, "db.site");
            var tables = ArchiveBuilder.SampleTables("rt");
            ArchiveBuilder.WriteDatabaseOnly(archive, tables);

            var form = new frmInstallLocal(archive, provider, ConnectionString, null, true);
            Assert.Equal(new[] { "Restored complete" }, Dialogs.Run(() => form.ShowDialog(), f => f == form));

            Assert.Equal("Database restore completed succesfully", typeof(frmInstallLocal).GetField("_closingMessage", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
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

        // A duplicate key in the content table's last batch: PostgreSQL then refuses the batch's
        // commit and the rows are inserted once more, one by one.
        [Theory]
        [InlineData("MySql")]
        [InlineData("Postgres")]
        public void DatabaseOnlyRestore_WithSqlErrors_LogsBesideTheArchiveAndEnds(string provider)
        {
            var tables = ArchiveBuilder.SampleTables("rd");
            tables[0].Data.Add(tables[0].Data[149]);
            string archive = Path.Combine(_dir, "db.site");
            ArchiveBuilder.WriteDatabaseOnly(archive, tables);

            var form = new frmInstallLocal(archive, provider, ConnectionString, null, true);
            Assert.Equal(new[] { "Warning.", "Restored complete" }, Dialogs.Run(() => form.ShowDialog(), f => f == form));

            Assert.Contains("duplicate", File.ReadAllText(Directory.GetFiles(_dir, "Restore errors *.txt").Single()), StringComparison.OrdinalIgnoreCase);
            var dao = new DataAccessObject(ConnectionString, provider);
            Assert.Equal(150L, Convert.ToInt64(scalar(dao, "SELECT COUNT(*) FROM rd_content")));
            exec(dao, "DROP TABLE rd_content");
            exec(dao, "DROP TABLE rd_user");
        }

        [Fact]
        public void DbConnection_AnExistingSqlExpressFileIsAttached()
        {
            string file = Path.Combine(_dir, "site.mdf");
            File.WriteAllBytes(file, new byte[1]);
            var dialog = new frmDbConnection(null);
            ((System.Windows.Forms.RadioButton)typeof(frmDbConnection).GetField("rdbDbSQLExpress", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).Checked = true;
            ((System.Windows.Forms.TextBox)typeof(frmDbConnection).GetField("txtFilePath", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).Text = file;
            // There is no SQL Express here: the test connection fails once its string is made.
            Assert.ThrowsAny<Exception>(() => typeof(frmDbConnection).GetMethod("test", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, null));
            Assert.Contains("AttachDbFilename=" + file + ";", dialog.GetConnectionString());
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

using System;
using System.Data.SqlClient;
using System.IO;

namespace TELTETEC.Definition.Setup
{
    public static class RestoreWebSite
    {
        /// <summary>
        /// Creates an empty SQL Server Express database in the file at path (and its log beside
        /// it) through the local SQLEXPRESS instance, detaches it again, and returns the
        /// connection string that attaches the file.
        /// </summary>
        public static string CreateSqlExpressAndReturnCnnString(string path)
        {
            const string server = @".\SQLEXPRESS";
            path = Path.GetFullPath(path);
            // The database name only lives until the detach; it is unique so no existing
            // database is touched.
            string name = "TELTETEC_" + Guid.NewGuid().ToString("N");
            using (SqlConnection cnn = new SqlConnection("Data Source=" + server + ";Initial Catalog=master;Integrated Security=True;"))
            using (SqlCommand cmd = cnn.CreateCommand())
            {
                // CREATE DATABASE takes no parameters, so the statement is built on the server
                // from the parameter values.
                cmd.CommandText =
                    "DECLARE @sql nvarchar(max) = N'CREATE DATABASE ' + QUOTENAME(@name) + " +
                    "N' ON PRIMARY (NAME = ' + QUOTENAME(@name) + N', FILENAME = N''' + REPLACE(@file, N'''', N'''''') + N''')' + " +
                    "N' LOG ON (NAME = ' + QUOTENAME(@name + N'_log') + N', FILENAME = N''' + REPLACE(@log, N'''', N'''''') + N''')'; " +
                    "EXEC (@sql); " +
                    "EXEC sp_detach_db @name;";
                cmd.Parameters.AddWithValue("@name", name);
                cmd.Parameters.AddWithValue("@file", path);
                cmd.Parameters.AddWithValue("@log", Path.ChangeExtension(path, null) + "_log.ldf");
                cnn.Open();
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                cmd.ExecuteNonQuery();
            }
            return "Data Source=" + server + ";AttachDbFilename=" + path + ";Integrated Security=True;";
        }
    }
}

/*
 * Gives DbProvider MySQL's connection class, backtick quoting and column types, which
 * DbProvider.UpdateDatabase and SqlQuery use to build their SQL. FailedStatementAbortsTransaction
 * keeps the base's false, so SqlTransaction.Commit still commits after a failed statement.
 */
using System.Data;
using MySqlConnector;
using TELTETEC.Common;

namespace TELTETEC.Data
{
    /// <summary>
    /// MySQL and MariaDB (provider name "MySql").
    /// </summary>
    public class MySqlProvider : DbProvider
    {
        public MySqlProvider(string connectionString) : base(connectionString) { }

        public override IDbConnection CreateDbConnection()
        {
            return new MySqlConnection(ConnectionString);
        }

        public override string QuoteIdentifier(string name)
        {
            // Backticks inside a name are doubled, so "a`b" becomes "`a``b`".
            return "`" + name.Replace("`", "``") + "`";
        }

        public override string GetColumnType(DataValueType type)
        {
            switch (type)
            {
                case DataValueType.BooleanField: return "BOOL";
                case DataValueType.DateTimeField: return "DATETIME";
                case DataValueType.DoubleField: return "DOUBLE";
                case DataValueType.IntField: return "INT";
                case DataValueType.ShortStringField: return "VARCHAR(255)";
                // LongStringField, and any kind not listed above, ends here as LONGTEXT.
                default: return "LONGTEXT";
            }
        }
    }
}

/*
 * Gives DbProvider SQL Server's SqlConnection, bracket quoting and column types for the schema and
 * query SQL. FailedStatementAbortsTransaction keeps the base's false.
 */
using System.Data;
using System.Data.SqlClient;
using TELTETEC.Common;

namespace TELTETEC.Data
{
    /// <summary>
    /// Microsoft SQL Server and SQL Express (provider name "SqlServer").
    /// </summary>
    public class SqlServerProvider : DbProvider
    {
        public SqlServerProvider(string connectionString) : base(connectionString) { }

        public override IDbConnection CreateDbConnection()
        {
            return new SqlConnection(ConnectionString);
        }

        public override string QuoteIdentifier(string name)
        {
            // A closing bracket inside a name is doubled, so "a]b" becomes "[a]]b]".
            return "[" + name.Replace("]", "]]") + "]";
        }

        public override string GetColumnType(DataValueType type)
        {
            switch (type)
            {
                case DataValueType.BooleanField: return "BIT";
                // DATETIME takes no date earlier than the one Utils.DateTimeNull holds.
                case DataValueType.DateTimeField: return "DATETIME";
                // FLOAT with no size is SQL Server's 8-byte floating type, which matches the
                // DbType.Double that SqlQuery sends.
                case DataValueType.DoubleField: return "FLOAT";
                case DataValueType.IntField: return "INT";
                case DataValueType.ShortStringField: return "NVARCHAR(255)";
                default: return "NVARCHAR(MAX)";
            }
        }
    }
}

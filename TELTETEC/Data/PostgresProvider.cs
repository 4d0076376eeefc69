using System.Data;
using Npgsql;

namespace TELTETEC.Data
{
    /// <summary>
    /// PostgreSQL (provider name "Postgres"); its quoting and column types are DbProvider's
    /// standard SQL ones.
    /// </summary>
    public class PostgresProvider : DbProvider
    {
        public PostgresProvider(string connectionString) : base(connectionString) { }

        public override IDbConnection CreateDbConnection()
        {
            return new NpgsqlConnection(ConnectionString);
        }

        internal override bool FailedStatementAbortsTransaction
        {
            get { return true; }
        }
    }
}

using System.Collections.Generic;
using System.Data;
using TELTETEC.Data.Database;

namespace TELTETEC.Data
{
    /// <summary>
    /// One database engine: its connections and its SQL dialect.
    /// </summary>
    public abstract class DbProvider
    {
        protected DbProvider(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; private set; }

        /// <summary>
        /// A new connection, not yet opened.
        /// </summary>
        public abstract IDbConnection CreateDbConnection();

        /// <summary>
        /// Runs the schema actions in this engine's SQL dialect.
        /// </summary>
        public abstract void UpdateDatabase(List<DbAction> actions);
    }
}

using System;

namespace TELTETEC.Data
{
    /// <summary>
    /// A database given by its connection string and provider name ("MySql", "Postgres" or
    /// "SqlServer").
    /// </summary>
    public class DataAccessObject
    {
        public DataAccessObject(string connectionString, string providerName)
        {
            switch (providerName)
            {
                case "MySql": DbProvider = new MySqlProvider(connectionString); break;
                case "Postgres": DbProvider = new PostgresProvider(connectionString); break;
                case "SqlServer": DbProvider = new SqlServerProvider(connectionString); break;
                default: throw new ArgumentException("Unknown database provider \"" + providerName + "\". ");
            }
        }

        public DbProvider DbProvider { get; private set; }
    }
}

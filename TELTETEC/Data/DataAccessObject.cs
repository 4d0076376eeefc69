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
            ConnectionString = connectionString;
            ProviderName = providerName;
            // TODO (data layer): DbProvider = the provider for providerName.
        }

        public string ConnectionString { get; private set; }

        public string ProviderName { get; private set; }

        public DbProvider DbProvider { get; private set; }
    }
}

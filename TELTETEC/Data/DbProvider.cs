using System;
using System.Collections.Generic;
using System.Data;
using TELTETEC.Common;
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
        /// A table or column name quoted for this engine (standard SQL, as PostgreSQL takes it).
        /// </summary>
        public virtual string QuoteIdentifier(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// This engine's column type for a kind of value (standard SQL, as PostgreSQL takes it).
        /// </summary>
        public virtual string GetColumnType(DataValueType type)
        {
            switch (type)
            {
                case DataValueType.BooleanField: return "BOOLEAN";
                case DataValueType.DateTimeField: return "TIMESTAMP";
                case DataValueType.DoubleField: return "DOUBLE PRECISION";
                case DataValueType.IntField: return "INTEGER";
                case DataValueType.ShortStringField: return "VARCHAR(255)";
                default: return "TEXT";
            }
        }

        /// <summary>
        /// True where a failed statement aborts the whole transaction it is in (PostgreSQL); the
        /// others go on with the statements that succeeded.
        /// </summary>
        internal virtual bool FailedStatementAbortsTransaction
        {
            get { return false; }
        }

        /// <summary>
        /// Runs the schema actions in this engine's SQL dialect, in order, on one connection. A
        /// created table starts with its integer key column "id"; AddField adds the others.
        /// </summary>
        public virtual void UpdateDatabase(List<DbAction> actions)
        {
            using (IDbConnection cnn = CreateDbConnection())
            {
                cnn.Open();
                foreach (DbAction action in actions)
                {
                    string table = QuoteIdentifier(action.TableName);
                    string sql;
                    switch (action.ActionType)
                    {
                        case DbActionType.CreateTable:
                            sql = "CREATE TABLE " + table + " (" + QuoteIdentifier("id") + " " + GetColumnType(DataValueType.IntField) + " NOT NULL PRIMARY KEY)";
                            break;
                        case DbActionType.AddField:
                            sql = "ALTER TABLE " + table + " ADD " + QuoteIdentifier(action.FieldName) + " " + GetColumnType(action.FieldType);
                            break;
                        case DbActionType.DeleteField:
                            sql = "ALTER TABLE " + table + " DROP COLUMN " + QuoteIdentifier(action.FieldName);
                            break;
                        case DbActionType.DeleteTable:
                            sql = "DROP TABLE " + table;
                            break;
                        default:
                            throw new NotSupportedException("Unknown database action: " + action.ActionType);
                    }
                    using (IDbCommand cmd = cnn.CreateCommand())
                    {
                        cmd.CommandText = sql;
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }
    }
}

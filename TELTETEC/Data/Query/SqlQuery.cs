/*
 * Builds one INSERT or UPDATE from a table and parallel lists of columns and values, gives each
 * value its own numbered parameter, and runs it in ExecuteNonQuery. Insert or Update must be
 * called before ExecuteNonQuery, which reads the table they set. With a SqlTransaction the
 * statement runs on the transaction's shared connection; otherwise each call opens its own
 * connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using TELTETEC.Common;

namespace TELTETEC.Data.Query
{
    /// <summary>
    /// An INSERT (Insert + Values) or UPDATE (Update + Set; with no condition it changes every
    /// row) whose values go to the database as parameters.
    /// </summary>
    public class SqlQuery
    {
        private readonly DataAccessObject _dao;
        private readonly SqlTransaction _transaction;
        private SqlTable _table;
        private bool _isUpdate;
        /// <summary>
        /// _fields[i] and _values[i] belong together: Values appends to both, and execute reads
        /// them by the same index.
        /// </summary>
        private readonly List<SqlField> _fields = new List<SqlField>();
        private readonly List<object> _values = new List<object>();

        public SqlQuery(DataAccessObject dao)
        {
            _dao = dao;
        }

        public SqlQuery(SqlTransaction transaction)
        {
            // The DataAccessObject comes from the transaction, so the query uses the same provider
            // as the transaction's connection.
            _transaction = transaction;
            _dao = transaction.Dao;
        }

        public void Insert(SqlTable table)
        {
            _table = table;
            _isUpdate = false;
        }

        public void Update(SqlTable table)
        {
            _table = table;
            _isUpdate = true;
        }

        public void Values(SqlField field, object value)
        {
            _fields.Add(field);
            _values.Add(value);
        }

        public void Set(SqlField field, object value)
        {
            // Set does the same as Values; Insert or Update decides whether the pair goes into the
            // column list or the SET clause.
            Values(field, value);
        }

        public int ExecuteNonQuery()
        {
            DbProvider provider = _dao.DbProvider;
            if (_transaction != null)
            {
                try
                {
                    return execute(_transaction.CreateCommand(), provider);
                }
                catch
                {
                    // This lets Commit roll back where the engine aborted the transaction
                    // (PostgreSQL); the error is rethrown unchanged.
                    _transaction.StatementFailed = true;
                    throw;
                }
            }
            // Without a transaction, the connection is opened for this one statement and disposed
            // when it returns.
            using (IDbConnection cnn = provider.CreateDbConnection())
            {
                cnn.Open();
                return execute(cnn.CreateCommand(), provider);
            }
        }

        private int execute(IDbCommand cmd, DbProvider provider)
        {
            using (cmd)
            {
                StringBuilder sql = new StringBuilder(_isUpdate ? "UPDATE " : "INSERT INTO ");
                sql.Append(provider.QuoteIdentifier(_table.Name)).Append(_isUpdate ? " SET " : " (");
                StringBuilder values = new StringBuilder();
                // On SQL Server, an Insert on table T with Values(Name, "x") and Values(Age, 3)
                // gives "INSERT INTO [T] ([Name], [Age]) VALUES (@p0, @p1)". As an Update it gives
                // "UPDATE [T] SET [Name] = @p0, [Age] = @p1".
                for (int i = 0; i < _fields.Count; i++)
                {
                    string separator = i > 0 ? ", " : "";
                    string name = "@p" + i;
                    if (_isUpdate)
                        sql.Append(separator).Append(provider.QuoteIdentifier(_fields[i].Name)).Append(" = ").Append(name);
                    else
                    {
                        sql.Append(separator).Append(provider.QuoteIdentifier(_fields[i].Name));
                        values.Append(separator).Append(name);
                    }
                    IDbDataParameter p = cmd.CreateParameter();
                    p.ParameterName = name;
                    p.DbType = getDbType(_fields[i].ValueType);
                    // A null value is sent as DBNull.Value, because ADO.NET sends SQL NULL only
                    // for that value.
                    p.Value = _values[i] ?? DBNull.Value;
                    cmd.Parameters.Add(p);
                }
                if (!_isUpdate) sql.Append(") VALUES (").Append(values).Append(")");
                cmd.CommandText = sql.ToString();
                return cmd.ExecuteNonQuery();
            }
        }

        private static DbType getDbType(DataValueType type)
        {
            switch (type)
            {
                case DataValueType.BooleanField: return DbType.Boolean;
                case DataValueType.DateTimeField: return DbType.DateTime;
                case DataValueType.DoubleField: return DbType.Double;
                case DataValueType.IntField: return DbType.Int32;
                // ShortStringField, LongStringField and any other kind fall through to
                // DbType.String.
                default: return DbType.String;
            }
        }
    }
}

using System;
using System.Data;

namespace TELTETEC.Data.Query
{
    /// <summary>
    /// Queries made with this transaction run on one connection and take effect together on
    /// Commit. The connection opens with the first query, so a transaction nothing ran in holds
    /// no connection. Where the engine aborted the transaction on a failed statement (PostgreSQL),
    /// Commit rolls back and throws, so the caller knows none of its statements took effect.
    /// </summary>
    public class SqlTransaction
    {
        private IDbConnection _connection;
        private IDbTransaction _transaction;

        public SqlTransaction(DataAccessObject dao)
        {
            Dao = dao;
        }

        internal DataAccessObject Dao { get; private set; }

        internal bool StatementFailed { get; set; }

        internal IDbCommand CreateCommand()
        {
            if (_connection == null)
            {
                IDbConnection cnn = Dao.DbProvider.CreateDbConnection();
                cnn.Open();
                _transaction = cnn.BeginTransaction();
                _connection = cnn;
            }
            IDbCommand cmd = _connection.CreateCommand();
            cmd.Transaction = _transaction;
            return cmd;
        }

        public void Commit()
        {
            if (_connection == null) return;
            try
            {
                if (StatementFailed && Dao.DbProvider.FailedStatementAbortsTransaction)
                {
                    _transaction.Rollback();
                    throw new InvalidOperationException("The transaction was rolled back because a statement in it failed. ");
                }
                _transaction.Commit();
            }
            finally
            {
                _connection.Dispose();
                _connection = null;
            }
        }
    }
}

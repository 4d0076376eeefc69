/*
 * Runs the data layer against live databases through DataAccessObject for each provider name. Each
 * test creates a uniquely named table and drops it in a finally block. Every table holds the
 * integer key id plus one field per DataValueType, named "f" followed by the enum's numeric value,
 * and field() builds the matching SqlField subclass for a type. Reads open a new connection and
 * run raw SQL built with QuoteIdentifier, so a read made before Commit shows what is visible
 * outside the transaction, without relying on the SqlQuery classes under test.
 */
using System;
using System.Collections.Generic;
using System.Data;
using TELTETEC.Common;
using TELTETEC.Data;
using TELTETEC.Data.Database;
using TELTETEC.Data.Query;
using Xunit;

namespace TELTETEC.Tests.Data
{
    /// <summary>
    /// The data layer against the real MariaDB and PostgreSQL test databases that test.sh sets up,
    /// with connection strings in the form frmDbConnection generates.
    /// </summary>
    public class DataLayerTests
    {
        private const string ConnectionString = "Server=127.0.0.1;User Id=teltetec;Password=teltetec;Database=teltetec_test;";

        /// <summary>
        /// Enum.GetValues returns the values sorted by number. The schema test expects f0 to f5, so
        /// these six values run 0 to 5.
        /// </summary>
        private static readonly DataValueType[] AllTypes = (DataValueType[])Enum.GetValues(typeof(DataValueType));

        /// <summary>
        /// A new table with one field of each kind, named after its kind ("f0", "f1", ...).
        /// </summary>
        private static string createTable(DataAccessObject dao)
        {
            // Twelve hex characters from a new GUID keep table names unique between runs and
            // short.
            string table = "test_" + Guid.NewGuid().ToString("N").Substring(0, 12);
            List<DbAction> actions = new List<DbAction> { new DbAction(DbActionType.CreateTable, table, null, DataValueType.IntField) };
            foreach (DataValueType type in AllTypes)
                actions.Add(new DbAction(DbActionType.AddField, table, "f" + (int)type, type));
            dao.DbProvider.UpdateDatabase(actions);
            return table;
        }

        private static void dropTable(DataAccessObject dao, string table)
        {
            dao.DbProvider.UpdateDatabase(new List<DbAction> { new DbAction(DbActionType.DeleteTable, table, null, DataValueType.IntField) });
        }

        private static SqlField field(DataValueType type, SqlTable table)
        {
            string name = "f" + (int)type;
            switch (type)
            {
                case DataValueType.BooleanField: return new SqlFieldBoolean(name, table);
                case DataValueType.DateTimeField: return new SqlFieldDateTime(name, table);
                case DataValueType.DoubleField: return new SqlFieldFloat(name, table);
                case DataValueType.IntField: return new SqlFieldInteger(name, table);
                case DataValueType.ShortStringField: return new SqlFieldShortString(name, table);
                // The default case covers LongStringField and any other value.
                default: return new SqlFieldLongString(name, table);
            }
        }

        /// <summary>
        /// The rows of a table ordered by id, each as column name → value, read on a new connection.
        /// </summary>
        private static List<Dictionary<string, object>> read(DataAccessObject dao, string table)
        {
            List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
            using (IDbConnection cnn = dao.DbProvider.CreateDbConnection())
            {
                cnn.Open();
                IDbCommand cmd = cnn.CreateCommand();
                // Ordering by id makes rows come back in id order.
                cmd.CommandText = "SELECT * FROM " + dao.DbProvider.QuoteIdentifier(table) + " ORDER BY " + dao.DbProvider.QuoteIdentifier("id");
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        Dictionary<string, object> row = new Dictionary<string, object>();
                        for (int i = 0; i < reader.FieldCount; i++) row[reader.GetName(i)] = reader.GetValue(i);
                        rows.Add(row);
                    }
                }
            }
            return rows;
        }

        private static List<string> columns(DataAccessObject dao, string table)
        {
            using (IDbConnection cnn = dao.DbProvider.CreateDbConnection())
            {
                cnn.Open();
                IDbCommand cmd = cnn.CreateCommand();
                // The WHERE clause matches no row, but the reader still reports the column names.
                cmd.CommandText = "SELECT * FROM " + dao.DbProvider.QuoteIdentifier(table) + " WHERE 1 = 0";
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    List<string> names = new List<string>();
                    for (int i = 0; i < reader.FieldCount; i++) names.Add(reader.GetName(i));
                    return names;
                }
            }
        }

        [Theory]
        [InlineData("MySql")]
        [InlineData("Postgres")]
        public void SchemaActions_CreateExtendAndDropTable(string provider)
        {
            DataAccessObject dao = new DataAccessObject(ConnectionString, provider);
            string table = createTable(dao);
            try
            {
                Assert.Equal(new[] { "id", "f0", "f1", "f2", "f3", "f4", "f5" }, columns(dao, table));
                // Deleting f2 removes only that column, and the rest keep their order.
                dao.DbProvider.UpdateDatabase(new List<DbAction> { new DbAction(DbActionType.DeleteField, table, "f2", DataValueType.DoubleField) });
                Assert.Equal(new[] { "id", "f0", "f1", "f3", "f4", "f5" }, columns(dao, table));
            }
            finally
            {
                dropTable(dao, table);
            }
            // Once dropped, selecting from the table fails.
            Assert.ThrowsAny<Exception>(() => columns(dao, table));
        }

        [Theory]
        [InlineData("MySql")]
        [InlineData("Postgres")]
        public void InsertInTransaction_IsCommittedAndReadsBackEqual(string provider)
        {
            DataAccessObject dao = new DataAccessObject(ConnectionString, provider);
            string table = createTable(dao);
            try
            {
                SqlTable sqlTable = new SqlTable(table);
                // Each value probes a conversion: quotes in text, a string longer than 65,535
                // characters ending in non-ASCII, a negative int, and a double that is an exact
                // binary fraction, so equality holds after the round trip.
                Dictionary<DataValueType, object> values = new Dictionary<DataValueType, object>
                {
                    { DataValueType.BooleanField, true },
                    { DataValueType.DateTimeField, new DateTime(2021, 3, 4, 5, 6, 7) },
                    { DataValueType.DoubleField, 1234.5625 },
                    { DataValueType.IntField, -42 },
                    { DataValueType.ShortStringField, "Zoë's \"short\" text" },
                    { DataValueType.LongStringField, new string('x', 70000) + "ü" },
                };
                SqlTransaction transaction = new SqlTransaction(dao);
                SqlQuery query = new SqlQuery(transaction);
                query.Insert(sqlTable);
                query.Values(new SqlFieldInteger("id", sqlTable), 1);
                foreach (DataValueType type in AllTypes) query.Values(field(type, sqlTable), values[type]);
                query.ExecuteNonQuery();

                // Before Commit, another connection sees no row.
                Assert.Empty(read(dao, table));
                transaction.Commit();

                Dictionary<string, object> row = Assert.Single(read(dao, table));
                foreach (DataValueType type in AllTypes)
                    Assert.Equal(values[type], Convert.ChangeType(row["f" + (int)type], values[type].GetType()));
            }
            finally
            {
                dropTable(dao, table);
            }
        }

        [Theory]
        [InlineData("MySql")]
        [InlineData("Postgres")]
        public void UpdateWithSet_ChangesOnlyThatFieldInEveryRow(string provider)
        {
            DataAccessObject dao = new DataAccessObject(ConnectionString, provider);
            string table = createTable(dao);
            try
            {
                SqlTable sqlTable = new SqlTable(table);
                // These inserts run through the DataAccessObject directly, outside any
                // SqlTransaction.
                for (int id = 1; id <= 2; id++)
                {
                    SqlQuery insert = new SqlQuery(dao);
                    insert.Insert(sqlTable);
                    insert.Values(new SqlFieldInteger("id", sqlTable), id);
                    insert.Values(new SqlFieldBoolean("f0", sqlTable), true);
                    insert.Values(new SqlFieldShortString("f4", sqlTable), "row " + id);
                    insert.ExecuteNonQuery();
                }

                SqlQuery update = new SqlQuery(dao);
                update.Update(sqlTable);
                update.Set(new SqlFieldBoolean("f0", sqlTable), false);
                // Without a Where clause the update hits both rows, and ExecuteNonQuery returns
                // the affected count, 2.
                Assert.Equal(2, update.ExecuteNonQuery());

                List<Dictionary<string, object>> rows = read(dao, table);
                // The stored boolean is converted with Convert.ToBoolean before comparing, so the
                // check does not depend on the CLR type the provider returns.
                Assert.Equal(new object[] { false, false }, rows.ConvertAll(r => (object)Convert.ToBoolean(r["f0"])));
                Assert.Equal(new object[] { "row 1", "row 2" }, rows.ConvertAll(r => r["f4"]));
            }
            finally
            {
                dropTable(dao, table);
            }
        }

        /// <summary>
        /// The server's message comes through; a transaction PostgreSQL aborted fails its Commit
        /// (the restore then replays the batch row by row), MySQL keeps the rows that succeeded.
        /// </summary>
        [Theory]
        [InlineData("MySql", 1)]
        [InlineData("Postgres", 0)]
        public void FailingStatement_SurfacesTheServersError(string provider, int rowsKept)
        {
            DataAccessObject dao = new DataAccessObject(ConnectionString, provider);
            string table = createTable(dao);
            try
            {
                SqlTable sqlTable = new SqlTable(table);
                SqlTransaction transaction = new SqlTransaction(dao);
                for (int i = 0; i < 2; i++)
                {
                    SqlQuery query = new SqlQuery(transaction);
                    query.Insert(sqlTable);
                    // Both passes insert id 7, so the second one breaks the key. Matching
                    // "uplicate" accepts either capitalization of "Duplicate" in the server
                    // message.
                    query.Values(new SqlFieldInteger("id", sqlTable), 7);
                    if (i == 0) query.ExecuteNonQuery();
                    else Assert.Contains("uplicate", Assert.ThrowsAny<Exception>(() => query.ExecuteNonQuery()).Message);
                }
                if (rowsKept == 0) Assert.ThrowsAny<Exception>(() => transaction.Commit());
                else transaction.Commit();
                // The row count after Commit, or after its failure, shows what each server kept.
                Assert.Equal(rowsKept, read(dao, table).Count);
            }
            finally
            {
                dropTable(dao, table);
            }
            // The table is gone by now, so adding a field fails, and the message names the table.
            Exception x = Assert.ThrowsAny<Exception>(() => dao.DbProvider.UpdateDatabase(new List<DbAction> { new DbAction(DbActionType.AddField, table, "f", DataValueType.IntField) }));
            Assert.Contains(table, x.Message);
        }

        [Fact]
        public void UnknownProviderName_Throws()
        {
            // Only known provider names are accepted; any other name throws ArgumentException.
            Assert.Throws<ArgumentException>(() => new DataAccessObject(ConnectionString, "Oracle"));
        }
    }
}

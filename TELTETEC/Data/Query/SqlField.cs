/*
 * Describes a query column by its name, its table and its kind of value. Each subclass fixes one
 * DataValueType, and SqlQuery quotes Name for the column and turns ValueType into the parameter's
 * DbType.
 */
using TELTETEC.Common;

namespace TELTETEC.Data.Query
{
    /// <summary>
    /// A column of a table named in a query; its kind of value gives the parameter's type.
    /// </summary>
    public abstract class SqlField
    {
        /// <summary>
        /// The constructor is protected, so a field is made only through a subclass, which settles
        /// its ValueType.
        /// </summary>
        protected SqlField(string name, SqlTable table, DataValueType valueType)
        {
            Name = name;
            Table = table;
            ValueType = valueType;
        }

        public string Name { get; private set; }

        public SqlTable Table { get; private set; }

        public DataValueType ValueType { get; private set; }
    }

    public class SqlFieldBoolean : SqlField
    {
        public SqlFieldBoolean(string name, SqlTable table) : base(name, table, DataValueType.BooleanField) { }
    }

    public class SqlFieldDateTime : SqlField
    {
        public SqlFieldDateTime(string name, SqlTable table) : base(name, table, DataValueType.DateTimeField) { }
    }

    public class SqlFieldFloat : SqlField
    {
        /// <summary>
        /// The Float field maps to DoubleField, so its value is sent as DbType.Double.
        /// </summary>
        public SqlFieldFloat(string name, SqlTable table) : base(name, table, DataValueType.DoubleField) { }
    }

    public class SqlFieldInteger : SqlField
    {
        public SqlFieldInteger(string name, SqlTable table) : base(name, table, DataValueType.IntField) { }
    }

    public class SqlFieldShortString : SqlField
    {
        /// <summary>
        /// ShortStringField and LongStringField are both sent as DbType.String. Only their column
        /// types differ: a 255-character VARCHAR here, against the providers' long text types.
        /// </summary>
        public SqlFieldShortString(string name, SqlTable table) : base(name, table, DataValueType.ShortStringField) { }
    }

    public class SqlFieldLongString : SqlField
    {
        public SqlFieldLongString(string name, SqlTable table) : base(name, table, DataValueType.LongStringField) { }
    }
}

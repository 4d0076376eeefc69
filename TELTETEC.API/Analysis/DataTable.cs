using System.Collections.Generic;

namespace TELTETEC.API.Analysis
{
    /// <summary>
    /// Row values are positional: object i in a row belongs to Columns[i].
    /// </summary>
    public class DataTable
    {
        // columns
        public List<Column> Columns;

        // rows: each item is the value for each column
        public List<object[]> Rows;
    }

    public class Column
    {
        // Column ID
        public string Id;

        // Display name
        public string Name;

        /// <summary>
        /// When true, row values hold integer positions into Index instead of the values
        /// themselves.
        /// </summary>
        public bool Indexed;

        // for multivalued columns the row value should be a IEnumerable, and not just a single value
        public bool Multivalued;

        // the datatype of the column. Stored with the column so we don't need to look at row values for inferring datatype
        public DataType DataType;

        // column index for non-indexed columns is null
        public List<object> Index;
    }
}

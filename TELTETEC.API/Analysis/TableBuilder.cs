/*
 * Builds a DataTable one column and one row at a time, converting each value to its column's
 * DataType and, for indexed columns, replacing values with positions in a per-column list of
 * distinct values. Columns are declared first with AddColumn or EnsureColumn. Each row is then
 * built with BeginRow, any number of SetValue calls and EndRow, or passed whole to AddRow. The
 * table's Columns list, _colIndexHelpers and _colNbyId are kept in step by column position, and
 * every row array has one slot per column.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace TELTETEC.API.Analysis
{
    public class TableBuilder
    {
        /// <summary>
        /// The table being built. GetTable returns this same instance, so rows added after that
        /// call still show up in it.
        /// </summary>
        private DataTable _table;
        /// <summary>
        /// Maps a column id to its position in _table.Columns and _colIndexHelpers. AddColumn fills
        /// it, and SetValue, HasColumn and EnsureColumn read it.
        /// </summary>
        private Dictionary<string, int> _colNbyId;

        // For each column, this is a dictionary of all distinct values pointing to array index in Index
        private List<Dictionary<object, int>> _colIndexHelpers;

        // Row that is currently being built. List of values
        private List<object> _newRow;

        /// <summary>
        /// Starts with no columns and no rows. _newRow stays null until BeginRow.
        /// </summary>
        public TableBuilder()
        {
            _table = new DataTable();
            _table.Rows = new List<object[]>();
            _table.Columns = new List<Column>();
            _colIndexHelpers = new List<Dictionary<object, int>>();
            _colNbyId = new Dictionary<string, int>();
        }

        /// <summary>
        /// The new column takes the next position, which equals the number of columns added before
        /// it. Only indexed columns get an Index list and a lookup dictionary. Non-indexed columns
        /// get a null placeholder, which keeps _colIndexHelpers aligned by position.
        /// </summary>
        public void AddColumn(string id, string name, DataType dataType, bool indexed, bool multivalued)
        {
            Column column = new Column();
            _table.Columns.Add(column);
            column.Id = id;
            column.Name = name;
            int colN = _table.Columns.Count - 1;
            column.Indexed = indexed;
            if (indexed)
            {
                column.Index = new List<object>();
            }
            column.Multivalued = multivalued;
            column.DataType = dataType;
            if (column.Indexed)
            {
                _colIndexHelpers.Add(new Dictionary<object, int>());
            }
            else
            {
                _colIndexHelpers.Add(null);
            }
            // Dictionary.Add throws ArgumentException for an id already present. EnsureColumn is
            // the call that skips existing ids.
            _colNbyId.Add(id, colN);
        }

        /// <summary>
        /// Must run before SetValue, which writes into this list. Any values set since the last
        /// EndRow are dropped.
        /// </summary>
        public void BeginRow()
        {
            _newRow = new List<object>();
        }

        public void SetValue(string columnId, object value)
        {
            // An unknown column id throws KeyNotFoundException.
            int colN = _colNbyId[columnId];
            Column column = _table.Columns[colN];
            // A multivalued column turns an enumerable into a list typed by getTypedList,
            // converting each element with getSingleValue. A null or non-enumerable value is kept
            // as given.
            if (column.Multivalued)
            {
                if (value != null)
                {
                    var enumerable = value as IEnumerable;
                    if (enumerable != null)
                    {
                        var typedList = getTypedList(column.DataType);
                        foreach (var val in enumerable)
                        {
                            typedList.Add(getSingleValue(column.DataType, val));
                        }
                        value = typedList;
                    }
                }
            }
            else
            {
                // Single values are converted to the column type. For example, an Integer column
                // given "42" stores 42, and given "abc" stores 0.
                value = getSingleValue(column.DataType, value);
            }
            while (_newRow.Count - 1 < colN) _newRow.Add(null);
            // The loop above fills skipped positions with null, so columns can be set in any
            // order. Setting position 2 on an empty row adds three nulls, then overwrites the
            // third.
            _newRow[colN] = value;
        }

        /// <summary>
        /// Returns an empty list whose element type matches the DataType; both string types give
        /// List&lt;string&gt;. A DataType with no case here throws.
        /// </summary>
        public IList getTypedList(DataType dataType)
        {
            switch (dataType)
            {
                case DataType.ShortString: return new List<string>();
                case DataType.LongString: return new List<string>();
                case DataType.Float: return new List<double>();
                case DataType.Integer: return new List<int>();
                case DataType.Boolean: return new List<bool>();
                case DataType.DateTime: return new List<DateTime>();
                default: throw new Exception("Unknown datatype. ");
            }
        }

        /// <summary>
        /// A DataType with no case here falls out of the switch, and the value is returned
        /// unchanged.
        /// </summary>
        public object getSingleValue(DataType dataType, object value)
        {
            switch (dataType)
            {
                case DataType.ShortString:
                case DataType.LongString:
                    // For string types, null becomes an empty string and any non-string becomes
                    // its ToString text.
                    if (value == null)
                    {
                        value = string.Empty;
                    }
                    else if (!(value is string))
                    {
                        value = value.ToString();
                    }
                    break;
                case DataType.Float:
                    if (value == null)
                    {
                        value = 0d;
                    }
                    else
                    {
                        double dblVal = 0;
                        // TryParse leaves 0 when the text does not parse, and uses the current
                        // culture's number format. For example, "3.5" gives 3.5 and "n/a" gives 0.
                        double.TryParse(value.ToString(), out dblVal);
                        value = dblVal;
                    }
                    break;
                case DataType.Integer:
                    if (value == null)
                    {
                        value = 0;
                    }
                    else
                    {
                        int intVal = 0;
                        // int.TryParse rejects decimal text, so a double 4.2, whose text is "4.2",
                        // becomes 0 rather than 4.
                        int.TryParse(value.ToString(), out intVal);
                        value = intVal;
                    }
                    break;
                case DataType.Boolean:
                    if (value == null)
                    {
                        value = false;
                    }
                    else
                    {
                        // Only bool, int and string are read. A nonzero int is true. A string is
                        // true when, after lowercasing, it is "true", "1", "-1" or "yes", so "Yes"
                        // is true and "no" is false. Any other type, such as a long or double,
                        // becomes false.
                        if (value is bool) { }
                        else if (value is int) { value = ((int)value) != 0; }
                        else if (value is string)
                        {
                            var strVal = value.ToString().ToLower();
                            value = strVal == "true" || strVal == "1" || strVal == "-1" || strVal == "yes";
                        }
                        else
                        {
                            value = false;
                        }
                    }
                    break;
                case DataType.DateTime:
                    // Unlike the other types, null stays null here. A long is taken as ticks, a
                    // string that fails to parse becomes DateTime.MinValue, and any other type
                    // passes through unchanged.
                    if (value == null) { }
                    else
                    {
                        if (value is DateTime) { }
                        else if (value is long) { value = new DateTime((long)value); }
                        else if (value is string)
                        {
                            DateTime dtVal;
                            DateTime.TryParse(value.ToString(), out dtVal);
                            value = dtVal;
                        }
                        else
                        {
                        }
                    }
                    break;
            }
            return value;
        }

        public bool HasColumn(string id)
        {
            return _colNbyId.ContainsKey(id);
        }

        public void EnsureColumn(string id, string name, DataType dataType, bool indexed, bool multivalued)
        {
            // When the id already exists, the existing column is kept and the given name, type and
            // flags are ignored.
            if (!_colNbyId.ContainsKey(id)) AddColumn(id, name, dataType, indexed, multivalued);
        }

        public void EndRow()
        {
            // _newRow is not cleared here. Without a BeginRow call, the next row would start with
            // this row's values.
            AddRow(_newRow);
        }

        /// <summary>
        /// Values are stored as given, so rows passed here directly skip the conversion SetValue
        /// does. Missing trailing values stay null: two values in a four-column table leave the
        /// last two slots null.
        /// </summary>
        public void AddRow(List<object> row)
        {
            // More values than columns is rejected.
            if (row.Count > _table.Columns.Count) throw new Exception("Values does not fit table columns. ");

            var rowArr = new object[_table.Columns.Count];
            for (int colN = 0; colN < row.Count; colN++)
            {
                var col = _table.Columns[colN];
                var val = row[colN];
                // Null values stay null and never enter a column index.
                if (val != null)
                {
                    if (col.Indexed)
                    {
                        if(col.Multivalued)
                        {
                            // Each element is replaced by its position in the column index, giving
                            // an int[]. A non-enumerable value is stored as null.
                            var enumerable = val as IEnumerable;
                            if (enumerable != null)
                            {
                                Dictionary<object, int> h = _colIndexHelpers[colN];
                                List<int> idx = new List<int>();
                                foreach (var el in enumerable)
                                {
                                    if (!h.ContainsKey(el))
                                    {
                                        // The new position is h.Count. This equals col.Index.Count
                                        // because the dictionary and Index grow together in this
                                        // method, so h[x] points at x in Index.
                                        h.Add(el, h.Count);
                                        col.Index.Add(el);
                                    }
                                    idx.Add(h[el]);
                                }    
                                val = idx.ToArray();
                            }
                            else
                            {
                                val = null;
                            }
                        }
                        else
                        {
                            // For example, the values "red", "blue", "red" in three rows give
                            // Index ["red","blue"] and stored values 0, 1, 0. Keys compare by the
                            // values' own equality, so an int 1 and a double 1.0 become separate
                            // entries.
                            Dictionary<object, int> h = _colIndexHelpers[colN];
                            if (!h.ContainsKey(val))
                            {
                                h.Add(val, h.Count);
                                col.Index.Add(val);
                            }
                            val = h[val];
                        }
                    }
                    rowArr[colN] = val;
                }
            }
            _table.Rows.Add(rowArr);

        }

        public DataTable GetTable()
        {
            return _table;
        }

    }
}

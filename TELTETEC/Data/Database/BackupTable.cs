using System;
using System.Collections.Generic;

namespace TELTETEC.Data.Database
{
    /// <summary>
    /// One table's rows as stored in a database archive: FieldNames and FieldTypes (each a
    /// TELTETEC.Common.DataValueType as int) line up with the values of every row by position.
    /// </summary>
    [Serializable]
    public class BackupTable
    {
        public string TableName;
        public List<string> FieldNames = new List<string>();
        public List<int> FieldTypes = new List<int>();
        public List<object[]> Data = new List<object[]>();
    }
}

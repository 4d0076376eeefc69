using System;
using TELTETEC.Common;

namespace TELTETEC.Data.Database
{
    public enum DbActionType
    {
        CreateTable,
        AddField,
        DeleteField,
        DeleteTable,
    }

    /// <summary>
    /// One schema change, stored serialized in a database archive (*.def holds the adds, *.deldef
    /// the deletes) and in update packages; a provider runs it in its own SQL dialect.
    /// </summary>
    [Serializable]
    public class DbAction
    {
        public DbActionType ActionType;
        public string TableName;
        /// <summary>
        /// Not used by CreateTable and DeleteTable.
        /// </summary>
        public string FieldName;
        public DataValueType FieldType;

        public DbAction(DbActionType actionType, string tableName, string fieldName, DataValueType fieldType)
        {
            ActionType = actionType;
            TableName = tableName;
            FieldName = fieldName;
            FieldType = fieldType;
        }
    }
}

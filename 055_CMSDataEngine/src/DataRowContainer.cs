/*
 * Wraps a DataRow as an IDataContainer so callers read and write its columns by name. Reads go
 * through TryGetValue, which turns DBNull.Value into null. Writes go through SetValue, which turns
 * null back into DBNull.Value. Both report false instead of throwing when the row's table has no
 * such column.
 */
using System;
using System.Collections.Generic;
using System.Data;

using CMS.SettingsProvider;

namespace CMS.DataEngine
{
    /// <summary>
    /// The columns of a data row read and written by name; a database null reads as null.
    /// </summary>
    internal class DataRowContainer : IDataContainer
    {
        /// <summary>
        /// Only the row reference is kept, so every read and write goes straight to the row and its
        /// table's current columns.
        /// </summary>
        private readonly DataRow mDataRow;


        public DataRowContainer(DataRow dataRow)
        {
            mDataRow = dataRow;
        }


        public object this[string columnName]
        {
            get
            {
                return GetValue(columnName);
            }
            set
            {
                SetValue(columnName, value);
            }
        }


        public List<string> ColumnNames
        {
            get
            {
                // A new list is built on each access from the table's columns, so later column
                // changes show up and callers may change the list without touching the table.
                var names = new List<string>();
                foreach (DataColumn column in mDataRow.Table.Columns)
                {
                    names.Add(column.ColumnName);
                }
                return names;
            }
        }


        public bool ContainsColumn(string columnName)
        {
            return mDataRow.Table.Columns.Contains(columnName);
        }


        public bool TryGetValue(string columnName, out object value)
        {
            value = null;
            if (!ContainsColumn(columnName))
            {
                return false;
            }
            value = mDataRow[columnName];
            // The value is compared by reference with DBNull.Value, so a database null reaches
            // callers as null, which matches what SetValue writes back.
            if (value == DBNull.Value)
            {
                value = null;
            }
            return true;
        }


        public object GetValue(string columnName)
        {
            object value;
            // The bool result is ignored here, so a missing column and a null column both give
            // null.
            TryGetValue(columnName, out value);
            return value;
        }


        public bool SetValue(string columnName, object value)
        {
            if (!ContainsColumn(columnName))
            {
                return false;
            }
            // A null becomes DBNull.Value because a DataRow holds database nulls that way.
            mDataRow[columnName] = value ?? DBNull.Value;
            return true;
        }
    }
}

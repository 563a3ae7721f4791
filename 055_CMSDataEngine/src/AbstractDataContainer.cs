using System;
using System.Collections.Generic;
using System.Linq;

using CMS.SettingsProvider;

namespace CMS.DataEngine
{
    /// <summary>
    /// Object whose properties are readable as named columns (for macros and data binding). A derived
    /// class registers its columns in RegisterColumns, which runs on the first column access (not from
    /// the constructor, so the derived class's own fields are set by then). Column names ignore case.
    /// </summary>
    /// <typeparam name="T">The derived class</typeparam>
    public abstract class AbstractDataContainer<T> : IDataContainer
        where T : AbstractDataContainer<T>
    {
        private Dictionary<string, Func<T, object>> mColumns;
        private List<string> mColumnNames;
        private readonly object mLock = new object();


        private Dictionary<string, Func<T, object>> Columns
        {
            get
            {
                if (mColumns == null)
                {
                    lock (mLock)
                    {
                        if (mColumns == null)
                        {
                            mColumns = new Dictionary<string, Func<T, object>>(StringComparer.OrdinalIgnoreCase);
                            mColumnNames = new List<string>();
                            RegisterColumns();
                        }
                    }
                }
                return mColumns;
            }
        }


        /// <summary>
        /// Registers the columns of the object (with RegisterColumn).
        /// </summary>
        protected virtual void RegisterColumns()
        {
        }


        /// <summary>
        /// Registers the column whose value the getter reads from the object at each access.
        /// </summary>
        /// <param name="columnName">Column name</param>
        /// <param name="getter">Value getter</param>
        protected void RegisterColumn(string columnName, Func<T, object> getter)
        {
            if (!mColumns.ContainsKey(columnName))
            {
                mColumnNames.Add(columnName);
            }
            mColumns[columnName] = getter;
        }


        /// <summary>
        /// Names of the registered columns, in the order of registration.
        /// </summary>
        public List<string> ColumnNames
        {
            get
            {
                return Columns.Keys.Any() ? new List<string>(mColumnNames) : new List<string>();
            }
        }


        /// <summary>
        /// Value of the column, null for an unknown column; the columns can't be set.
        /// </summary>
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


        /// <summary>
        /// Value of the column, null for an unknown column.
        /// </summary>
        public object GetValue(string columnName)
        {
            object value;
            TryGetValue(columnName, out value);
            return value;
        }


        /// <summary>
        /// The columns are read-only: returns false.
        /// </summary>
        public bool SetValue(string columnName, object value)
        {
            return false;
        }


        /// <summary>
        /// Value of the column; false for an unknown column.
        /// </summary>
        public bool TryGetValue(string columnName, out object value)
        {
            Func<T, object> getter;
            if ((columnName != null) && Columns.TryGetValue(columnName, out getter))
            {
                value = getter((T)this);
                return true;
            }

            value = null;
            return false;
        }


        /// <summary>
        /// True if the column is registered.
        /// </summary>
        public bool ContainsColumn(string columnName)
        {
            return (columnName != null) && Columns.ContainsKey(columnName);
        }
    }
}

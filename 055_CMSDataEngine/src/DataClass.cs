using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.Serialization;

using System.Security.Permissions;

using CMS.GlobalHelper;
using CMS.GlobalEventHelper;
using CMS.SettingsProvider;


namespace CMS.DataEngine
{
    /// <summary>
    /// Basic data class.
    /// </summary>
    [Serializable()]
    public class DataClass : IDataClass, IAdvancedDataContainer, IDataContainer, ISimpleDataContainer, ISerializable
    {
        #region "Variables"

        /// <summary>
        /// Null until first use. The Connection getter then falls back to the default connection.
        /// </summary>
        protected GeneralConnection mConnection = null;
        protected DataRow mDataRow = null;
        protected DataSet mDataSet = null;
        /// <summary>
        /// Snapshot of the row values taken before the first SetValue. Null means no change since
        /// the last reset or revert.
        /// </summary>
        protected object[] mOriginalData = null;

        protected string mClassName = null;
        protected string mIDColumn = null;
        protected ClassStructureInfo mStructureInfo = null;

        #endregion


        #region "Properties"

        /// <summary>
        /// Gets or sets database connection that is used for database operations.
        /// </summary>
        public virtual GeneralConnection Connection
        {
            get
            {
                if (mConnection == null)
                {
                    mConnection = ConnectionHelper.GetConnection();
                }

                return mConnection;
            }
            set
            {
                mConnection = value;
            }
        }


        /// <summary>
        /// Returns the data row of the class's object
        /// </summary>
        public virtual DataRow DataRow
        {
            get
            {
                return mDataRow;
            }
        }


        /// <summary>
        /// Returns all the values of the class's object
        /// </summary>
        public virtual object[] Data
        {
            get
            {
                DataRow dr = this.DataRow;
                // ItemArray returns a new array, so editing the result does not change the row.
                return (dr == null) ? null : dr.ItemArray;
            }
        }


        /// <summary>
        /// Returns the class's structure info
        /// </summary>
        public virtual ClassStructureInfo StructureInfo
        {
            get
            {
                if (mStructureInfo == null)
                {
                    // Loaded once per object for its class name and connection, so ClassName must
                    // be set before first use.
                    mStructureInfo = ClassStructureInfo.GetClassInfo(this.ClassName, this.Connection);
                }

                return mStructureInfo;
            }
        }


        /// <summary>
        /// Name of the class.
        /// </summary>
        public virtual string ClassName
        {
            get
            {
                return mClassName;
            }
        }


        /// <summary>
        /// Name of the primary key column.
        /// </summary>
        public virtual string IDColumn
        {
            get
            {
                return this.StructureInfo.IDColumn;
            }
        }


        /// <summary>
        /// Value of the primary key.
        /// </summary>
        public virtual int ID
        {
            get
            {
                if (DataRow == null)
                {
                    return 0;
                }

                // The primary key is taken to be the first column. A value that does not convert
                // to an integer reads as 0.
                return ValidationHelper.GetInteger(DataRow[0], 0);
            }
            set
            {
                if (DataRow != null)
                {
                    // With no row loaded, the assignment is ignored.
                    DataRow[0] = value;
                }
            }
        }


        /// <summary>
        /// Columns count.
        /// </summary>
        public virtual int ColumnsCount
        {
            get
            {
                DataRow row = this.DataRow;
                // This requires a loaded row. It has no check for an empty object.
                return row.Table.Columns.Count;
            }
        }


        /// <summary>
        /// Columns names.
        /// </summary>
        public virtual string[] ColumnNames
        {
            get
            {
                // Names come from the class structure, not from the row's table.
                return this.StructureInfo.ColumnNames;
            }
        }


        List<string> IDataContainer.ColumnNames
        {
            get
            {
                return new List<string>(this.ColumnNames);
            }
        }


        /// <summary>
        /// Indicates if the object has been changed.
        /// </summary>
        public virtual bool HasChanged
        {
            get
            {
                // HasChanged becomes true after any SetValue, even if the same value was written
                // back.
                return mOriginalData != null;
            }
        }


        /// <summary>
        /// Gets a value of the given column.
        /// </summary>
        /// <param name="columnName">Name of the column.</param>
        public virtual object this[string columnName]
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
        /// Gets a value of the given column.
        /// </summary>
        /// <param name="columnIndex">Index of the column.</param>
        public virtual object this[int columnIndex]
        {
            get
            {
                return GetValue(columnIndex);
            }
            set
            {
                SetValue(columnIndex, value);
            }
        }

        #endregion


        #region "Constructors"

        /// <summary>
        /// Protected constructor.
        /// </summary>
        protected DataClass()
        {
        }


        /// <summary>
        /// Constructs a new object of a given class.
        /// </summary>
        /// <param name="className">Name of the class.</param>
        public DataClass(string className)
            : this(className, (DataRow)null, (GeneralConnection)null)
        {
        }


        /// <summary>
        /// Constructs a new object of a given class.
        /// </summary>
        /// <param name="className">Name of the class.</param>
        /// <param name="conn">Connection</param>
        public DataClass(string className, GeneralConnection conn)
            : this(className, (DataRow)null, conn)
        {
        }


        /// <summary>
        /// Constructs a new object of a given class based on a DataRow.
        /// </summary>
        /// <param name="className">Name of the class.</param>
        /// <param name="dataRow">DataRow.</param>
        public DataClass(string className, DataRow dataRow)
            : this(className, dataRow, (GeneralConnection)null)
        {
        }


        /// <summary>
        /// Constructs a new object of a given class based on a DataRow.
        /// </summary>
        /// <param name="className">Name of the class.</param>
        /// <param name="dataRow">DataRow.</param>
        /// <param name="conn">Connection</param>
        public DataClass(string className, DataRow dataRow, GeneralConnection conn)
        {
            // conn may be null. The Connection getter then supplies the default connection on
            // first use.
            this.mConnection = conn;
            this.RunNew(className, dataRow);
        }


        /// <summary>
        /// Constructs a new object of a given class based on a primary key value.
        /// </summary>
        /// <param name="className">Name of the class.</param>
        /// <param name="primaryKeyValue">Key value.</param>
        public DataClass(string className, Object primaryKeyValue)
            : this(className, primaryKeyValue, (GeneralConnection)null)
        {
        }


        /// <summary>
        /// Constructs a new object of a given class based on a primary key value.
        /// </summary>
        /// <param name="className">Name of the class.</param>
        /// <param name="primaryKeyValue">Key value.</param>
        /// <param name="conn">Connection</param>
        public DataClass(string className, Object primaryKeyValue, GeneralConnection conn)
        {
            this.mConnection = conn;
            this.RunNew(className, primaryKeyValue);
        }


        /// <summary>
        /// Clone the DataClass object.
        /// </summary>
        public IDataClass Clone()
        {
            // The parameterless constructor skips RunNew, so the fields are copied directly.
            // Structure info is reloaded lazily. No change snapshot is copied, so the clone starts
            // with HasChanged false.
            DataClass dc = new DataClass();

            dc.mConnection = this.mConnection;
            // Create the new data set based on the structure
            if (this.mDataSet != null)
            {
                // Copy duplicates the data, so edits to the clone do not reach this object's row.
                dc.mDataSet = this.mDataSet.Copy();
                if ((dc.mDataSet.Tables.Count > 0) && (dc.mDataSet.Tables[0].Rows.Count > 0))
                {
                    dc.mDataRow = dc.mDataSet.Tables[0].Rows[0];
                }
            }
            dc.mClassName = this.mClassName;

            return dc;
        }


        /// <summary>
        /// New code base
        /// </summary>
        /// <param name="className">Name of the class</param>
        protected virtual void RunNew(string className)
        {
            try
            {
                mClassName = className;

                // Load the structure and initialize the dataset
                this.mDataSet = DataClassInfoProvider.GetDataSet(className);
                // Columns must be made nullable and writable before the blank row is added.
                // Otherwise Rows.Add can reject a row whose non-null columns are still empty.
                this.InitColumns();

                // Create a new row
                this.mDataRow = mDataSet.Tables[0].NewRow();

                // Insert the object to the dataset rows
                mDataSet.Tables[0].Rows.Add(this.mDataRow);
            }
            catch (Exception ex)
            {
                // Only the inner message is kept in the new exception.
                throw new Exception("Failed to create new object of class '" + className + "': " + ex.Message);
            }
        }


        /// <summary>
        /// New code base
        /// </summary>
        /// <param name="className">Name of the class</param>
        /// <param name="dataRowObject">Source data row</param>
        protected virtual void RunNew(string className, DataRow dataRowObject)
        {
            try
            {
                mClassName = className;

                // Load the structure and initialize the dataset
                this.mDataSet = DataClassInfoProvider.GetDataSet(className);
                this.InitColumns();

                // Create a new row
                DataTable dt = mDataSet.Tables[0];
                this.mDataRow = dt.NewRow();

                // Copy the values
                if (dataRowObject != null)
                {
                    foreach (DataColumn column in dt.Columns)
                    {
                        // Only columns present in both rows are copied. The rest keep the defaults
                        // of the new row.
                        if (dataRowObject.Table.Columns[column.ColumnName] != null)
                        {
                            mDataRow[column.ColumnName] = dataRowObject[column.ColumnName];
                        }
                    }
                }

                // Insert the object to the dataset rows
                dt.Rows.Add(this.mDataRow);
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to create new object of class '" + className + "': " + ex.Message);
            }
        }


        /// <summary>
        /// New code base
        /// </summary>
        /// <param name="className">Name of the class</param>
        /// <param name="pkValue">Primary key value</param>
        protected virtual void RunNew(string className, Object pkValue)
        {
            // The class name is set before SelectData because the query name is built from
            // ClassName. If no row is found, the data set and row stay null and IsEmpty returns
            // true.
            this.mClassName = className;

            // Get the data
            DataRow dataRowObject = SelectData(pkValue);
            if (dataRowObject != null)
            {
                // The selected row is copied into this object's own table built from the class
                // structure, not kept as it came from the query.
                RunNew(className, dataRowObject);
            }
        }


        /// <summary>
        /// Creates new data class from the serialization info.
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Streaming context</param>
        public DataClass(SerializationInfo info, StreamingContext context)
        {
            // No connection is stored. The Connection getter supplies the default one when needed.
            mClassName = (string)info.GetValue("ClassName", typeof(String));
            mIDColumn = (string)info.GetValue("IDColumn", typeof(String));

            ArrayList columns = (ArrayList)GetOptionalValue(info, "Columns", typeof(ArrayList));
            ArrayList dataTypes = (ArrayList)GetOptionalValue(info, "DataTypes", typeof(ArrayList));

            object[] dataRowArr = (object[])GetOptionalValue(info, "DataRow", typeof (object[]));
            if ((columns != null) && (dataTypes != null) && dataRowArr != null)
            {
                mDataSet = new DataSet();
                mDataSet.Tables.Add();

                DataTable dt = mDataSet.Tables[0];
                for (int i = 0; i < columns.Count; i++)
                {
                    // Columns and dataTypes are parallel lists. Index i pairs a name with its type
                    // in the original column order.
                    dt.Columns.Add((string)columns[i], (Type)dataTypes[i]);
                }

                // The values come from ItemArray in column order, so they line up with the columns
                // added above.
                dt.Rows.Add(dataRowArr);
                this.mDataRow = dt.Rows[0];
            }
        }


        /// <summary>
        /// Gets the value of the given entry from the serialization info, or null if it is not present.
        /// </summary>
        private static object GetOptionalValue(SerializationInfo info, string name, Type type)
        {
            foreach (SerializationEntry entry in info)
            {
                if (entry.Name == name)
                {
                    return info.GetValue(name, type);
                }
            }
            return null;
        }


        /// <summary>
        /// Gets the serialization info for the given datarow.
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Streaming context</param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("ClassName", mClassName);
            info.AddValue("IDColumn", mIDColumn);

            if (this.DataRow != null)
            {
                // Write data errors to console
                DataRow[] rowErrors = null;

                // Row errors are printed and then cleared on the tables of the data set before its
                // values are written out.
                foreach (DataTable table in this.mDataSet.Tables)
                {
                    if (table.HasErrors)
                    {
                        rowErrors = table.GetErrors();
                        for (int i = 0; i < rowErrors.Length; i++)
                        {
                            foreach (DataColumn col in table.Columns)
                            {
                                Console.WriteLine(col.ColumnName + " " + rowErrors[i].GetColumnError(col));
                            }
                            rowErrors[i].ClearErrors();
                        }
                    }
                }

                mDataSet.SchemaSerializationMode = SchemaSerializationMode.IncludeSchema;
                // Values are written in column order and matched to the Columns and DataTypes
                // lists written below.
                info.AddValue("DataRow", this.mDataRow.ItemArray);
                ArrayList columns = new ArrayList();
                ArrayList dataTypes = new ArrayList();
                foreach (DataColumn col in this.mDataSet.Tables[0].Columns)
                {
                    columns.Add(col.ColumnName);
                    dataTypes.Add(col.DataType);
                }
                info.AddValue("Columns", columns);
                info.AddValue("DataTypes", dataTypes);
            }
        }

        #endregion


        #region "Public methods"

        /// <summary>
        /// Selects the data for the class
        /// </summary>
        /// <param name="primaryKeyValue">Primary key value to identify object</param>
        public virtual DataRow SelectData(object primaryKeyValue)
        {
            // Each parameter row holds a name, a value and a third slot that is left null here.
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@ID";
            parameters[0, 1] = primaryKeyValue;

            // Select the data
            DataSet ds = Connection.ExecuteQuery(ClassName + ".select", parameters);
            // Check the result
            if ((ds != null) && (ds.Tables.Count > 0) && (ds.Tables[0].Rows.Count > 0))
            {
                return ds.Tables[0].Rows[0];
            }

            return null;
        }


        /// <summary>
        /// Insert the dataclass object.
        /// </summary>
        public virtual void Insert()
        {
            this.Insert(true);
        }


        /// <summary>
        /// Inserts the dataclass object.
        /// </summary>
        /// <param name="getId">Indicated if the inserted ID should be returned</param>
        public virtual void Insert(bool getId)
        {
            // The before-hook runs before the parameters are built, so values it changes on the
            // row are the ones inserted.
            if (SettingsKeyProvider.UseCustomHandlers)
            {
                EventHelper.GetDataHandler().OnBeforeInsert(this, Connection);
            }

            // Insert the object using stored procedure
            object[,] parameters = SpecialFunctions.ConvertDataRowToParams(mDataSet.Tables[0].Rows[0], Connection.DataConnection);

            // With getId, the scalar returned by the insert query is written into column 0. The
            // after-hook and later calls then see the new key.
            if (getId)
            {
                // Return the ID
                object id = Connection.ExecuteScalar(ClassName + ".insert", parameters);
                // Update the insert data with inserted value
                this.DataRow[0] = DataHelper.GetDBNull(id);
            }
            else
            {
                // Do not return the ID
                Connection.ExecuteNonQuery(ClassName + ".insert", parameters);
            }

            if (SettingsKeyProvider.UseCustomHandlers)
            {
                EventHelper.GetDataHandler().OnAfterInsert(this, Connection);
            }
        }


        /// <summary>
        /// Updates the dataclass object
        /// </summary>
        public virtual void Update()
        {
            if (SettingsKeyProvider.UseCustomHandlers)
            {
                EventHelper.GetDataHandler().OnBeforeUpdate(this, Connection);
            }

            // Change tracking is not reset here or in Insert. Callers use ResetChanges afterwards.
            Connection.ExecuteQuery(ClassName + ".update", SpecialFunctions.ConvertDataRowToParams(mDataSet.Tables[0].Rows[0], Connection.DataConnection));

            if (SettingsKeyProvider.UseCustomHandlers)
            {
                EventHelper.GetDataHandler().OnAfterUpdate(this, Connection);
            }
        }


        /// <summary>
        /// Deletes current object from the database.
        /// </summary>
        public virtual void Delete()
        {
            this.Delete(false);
        }


        /// <summary>
        /// Deletes this object from the database.
        /// </summary>
        /// <param name="preserveData">If true, the data row stays valid after deleting to allow additional operations. If false, data row is set to null after deleting.</param>
        public virtual void Delete(bool preserveData)
        {
            if (SettingsKeyProvider.UseCustomHandlers)
            {
                EventHelper.GetDataHandler().OnBeforeDelete(this, Connection);
            }

            object[,] parameters = null;

            // Load stored procedure parameters
            string[] keys = this.IDColumn.Split(';');
            // IDColumn may hold several key names separated by ';'. A composite key "AID;BID"
            // gives the parameters "@AID" and "@BID", each read by name from the row. A single key
            // is always sent as "@ID" and read from column 0, whatever its name.
            if (keys.Length > 1)
            {
                parameters = new object[keys.Length, 3];
                int i = 0;
                foreach (string colname in keys)
                {
                    parameters[i, 0] = "@" + colname;
                    parameters[i, 1] = DataRow[colname];
                    i++;
                }
            }
            else
            {
                parameters = new object[1, 3];
                parameters[0, 0] = "@ID";
                parameters[0, 1] = DataRow[0];
            }

            // Delete the object
            Connection.ExecuteQuery(ClassName + ".delete", parameters);

            if (SettingsKeyProvider.UseCustomHandlers)
            {
                EventHelper.GetDataHandler().OnAfterDelete(this, Connection);
            }

            // Free the memory
            if (!preserveData)
            {
                // This runs after the after-delete hook, so handlers still see the data.
                // Afterwards IsEmpty returns true.
                mDataSet = null;
                mDataRow = null;
            }
        }


        /// <summary>
        /// Inits the columns.
        /// </summary>
        protected virtual void InitColumns()
        {
            DataTable dt = this.mDataSet.Tables[0];
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                // Every column is opened for null and for writing so a blank row can be added and
                // any column assigned, including ones the schema marks read-only.
                dt.Columns[i].AllowDBNull = true;
                dt.Columns[i].ReadOnly = false;
            }
        }


        /// <summary>
        /// Tries to return the value of the specified key. Returns false if the value does not exist.
        /// </summary>
        /// <param name="columnName">Name of the column</param>
        /// <param name="value">Returns the value</param>
        public virtual bool TryGetValue(string columnName, out object value)
        {
            if (DataRow == null)
            {
                value = null;
                return false;
            }

            // IndexOf returns -1 for an unknown name, so a missing column gives false here instead
            // of an exception.
            int index = DataRow.Table.Columns.IndexOf(columnName);
            if (index < 0)
            {
                value = null;
                return false;
            }
            else
            {
                value = DataRow[index];
                // A database null is returned as null and still counts as found.
                if (value == DBNull.Value)
                {
                    value = null;
                }
                return true;
            }
        }


        /// <summary>
        /// Gets the value of the given column
        /// </summary>
        /// <param name="columnName">Name of the column</param>
        public virtual object GetValue(string columnName)
        {
            // Unlike TryGetValue, this needs a loaded row and an existing column.
            object value = DataRow[columnName];
            return (value == DBNull.Value) ? null : value;
        }


        /// <summary>
        /// Sets the value of the given column
        /// </summary>
        /// <param name="columnName">Name of the column</param>
        /// <param name="value">New value</param>
        public virtual bool SetValue(string columnName, object value)
        {
            // Null is stored as DBNull so GetValue returns null for it again.
            if (value == null)
            {
                value = DBNull.Value;
            }

            // The snapshot is taken before the write so RevertChanges can restore the earlier
            // value.
            // A column the row lacks is not accepted, so AbstractInfo.SetValue can try its related data.
            if (!DataRow.Table.Columns.Contains(columnName))
            {
                return false;
            }
            this.EnsureOriginalData();
            DataRow[columnName] = value;

            return true;
        }


        /// <summary>
        /// Gets the value of the given column
        /// </summary>
        /// <param name="columnIndex">Index of the column</param>
        public virtual object GetValue(int columnIndex)
        {
            object value = DataRow[columnIndex];
            return (value == DBNull.Value) ? null : value;
        }


        /// <summary>
        /// Sets the value of the given column
        /// </summary>
        /// <param name="columnIndex">Index of the column</param>
        /// <param name="value">New value</param>
        public virtual void SetValue(int columnIndex, object value)
        {
            if (value == null)
            {
                value = DBNull.Value;
            }

            this.EnsureOriginalData();
            DataRow[columnIndex] = value;
        }


        /// <summary>
        /// Loads the dataclass object from a given DataRow
        /// </summary>
        /// <param name="dataRowObject">DataRow</param>
        public virtual void LoadDataRow(DataRow dataRowObject)
        {
            LoadDataRow(dataRowObject, true);
        }


        /// <summary>
        /// Loads the dataclass object from a given DataRow. If loadId is false, the primary key is not updated
        /// </summary>
        /// <param name="dataRowObject">DataRow</param>
        /// <param name="loadId">Indicates if the primary key should be loaded</param>
        public virtual void LoadDataRow(DataRow dataRowObject, bool loadId)
        {
            // On an empty object nothing is loaded.
            if (this.mDataRow == null)
            {
                return;
            }

            if (dataRowObject != null)
            {
                // The current key is captured before copying so it can be put back when loadId is
                // false.
                int id = this.ID;

                DataTable dt = this.mDataRow.Table;
                foreach (DataColumn column in dt.Columns)
                {
                    if (dataRowObject.Table.Columns[column.ColumnName] != null)
                    {
                        mDataRow[column.ColumnName] = dataRowObject[column.ColumnName];
                    }
                }

                // Reset the ID to original value if updating is not allowed
                if (!loadId)
                {
                    // This writes column 0 through the ID setter and undoes any key copied from
                    // the source row.
                    this.ID = id;
                }
            }
        }


        /// <summary>
        /// Returns true if there is no data loaded
        /// </summary>
        public virtual bool IsEmpty()
        {
            return (this.DataRow == null);
        }


        /// <summary>
        /// Returns true if the specified column exists within the class
        /// </summary>
        /// <param name="columnName">Name of the column</param>
        public virtual bool ContainsColumn(string columnName)
        {
            return (DataRow.Table.Columns.Contains(columnName));
        }


        /// <summary>
        /// Rolls back all changes performed on the object since last call of ResetChanges.
        /// </summary>
        public virtual void RevertChanges()
        {
            if (mOriginalData != null)
            {
                // Assigning ItemArray restores all columns at once. Clearing the snapshot makes
                // HasChanged false again.
                this.mDataRow.ItemArray = this.mOriginalData;
                mOriginalData = null;
            }
        }


        /// <summary>
        /// Resets all changes made on the object (Calls this method after inserting / updating the object).
        /// </summary>
        public virtual void ResetChanges()
        {
            this.mOriginalData = null;
        }


        /// <summary>
        /// Indicates if the given column has been changed
        /// </summary>
        /// <param name="columnIndex">Index of the column</param>
        public virtual bool ItemChanged(int columnIndex)
        {
            if (this.mOriginalData == null)
            {
                return false;
            }

            // The snapshot is indexed by position, in the same column order as the row.
            return !SqlHelperClass.ObjectsEqual(this.mOriginalData[columnIndex], this.mDataRow[columnIndex]);
        }


        /// <summary>
        /// Indicates if the given column has been changed
        /// </summary>
        /// <param name="columnName">Name of the column</param>
        public virtual bool ItemChanged(string columnName)
        {
            if (this.mOriginalData == null)
            {
                return false;
            }

            // The index from the class structure must match the row's column order. An unknown
            // name reports no change.
            int index = StructureInfo.GetColumnIndex(columnName);
            return (index >= 0) && (!SqlHelperClass.ObjectsEqual(this.mOriginalData[index], this.mDataRow[index]));
        }


        /// <summary>
        /// Gets the original value for the given column
        /// </summary>
        /// <param name="columnIndex">Index of the column</param>
        public virtual object GetOriginalValue(int columnIndex)
        {
            // With no snapshot nothing has changed, so the current value is the original.
            return (this.mOriginalData == null) ? this.mDataRow[columnIndex] : this.mOriginalData[columnIndex];
        }


        /// <summary>
        /// Gets the original value for the given column
        /// </summary>
        /// <param name="columnName">Name of the column</param>
        public virtual object GetOriginalValue(string columnName)
        {
            if (this.mOriginalData == null)
            {
                return this.mDataRow[columnName];
            }

            int index = StructureInfo.GetColumnIndex(columnName);
            return this.mOriginalData[index];
        }


        /// <summary>
        /// Ensures the original data array.
        /// </summary>
        protected virtual void EnsureOriginalData()
        {
            // Only the first change takes a snapshot. Later writes keep the earliest values, so
            // RevertChanges goes back to the state at the last reset, not the last write.
            if (this.mOriginalData != null)
            {
                return;
            }

            // Backup original data
            this.mOriginalData = (object[])this.mDataRow.ItemArray.Clone();
        }

        #endregion
    }
}

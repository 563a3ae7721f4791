using System;
using System.Collections.Generic;
using System.Data;

using CMS.IDataConnectionLibrary;
using CMS.SettingsProvider;

namespace CMS.DataEngine
{
    /// <summary>
    /// Structure of a class: its table (from the class definitions table CMS_Class), the table's
    /// columns and its ID column (the first column).
    /// </summary>
    public class ClassStructureInfo
    {
        private static readonly Dictionary<string, ClassStructureInfo> mClasses = new Dictionary<string, ClassStructureInfo>(StringComparer.OrdinalIgnoreCase);

        private readonly DataTable mStructure;


        /// <summary>
        /// Name of the class's table.
        /// </summary>
        public string TableName { get; private set; }


        /// <summary>
        /// Name of the ID column.
        /// </summary>
        public string IDColumn
        {
            get
            {
                return mStructure.Columns[0].ColumnName;
            }
        }


        /// <summary>
        /// Names of the table's columns, in table order.
        /// </summary>
        public string[] ColumnNames { get; private set; }


        private ClassStructureInfo(string tableName, DataTable structure)
        {
            TableName = tableName;
            mStructure = structure;
            ColumnNames = new string[structure.Columns.Count];
            for (int i = 0; i < ColumnNames.Length; i++)
            {
                ColumnNames[i] = structure.Columns[i].ColumnName;
            }
        }


        /// <summary>
        /// Index of the column, -1 when the class has no such column.
        /// </summary>
        public int GetColumnIndex(string columnName)
        {
            return mStructure.Columns.IndexOf(columnName);
        }


        /// <summary>
        /// Drops the cached structure of the class (logTask: not used, each server drops its own).
        /// </summary>
        public static void Remove(string className, bool logTask)
        {
            lock (mClasses)
            {
                mClasses.Remove(className);
            }
        }


        /// <summary>
        /// Drops the cached structures of all classes.
        /// </summary>
        public static void Clear(bool logTask)
        {
            lock (mClasses)
            {
                mClasses.Clear();
            }
        }


        /// <summary>
        /// New empty table with the class's columns.
        /// </summary>
        public DataTable GetNewTable()
        {
            return mStructure.Clone();
        }


        /// <summary>
        /// Structure of the class, loaded once per class name.
        /// </summary>
        public static ClassStructureInfo GetClassInfo(string className)
        {
            return GetClassInfo(className, ConnectionHelper.GetConnection());
        }


        /// <summary>
        /// Empty table (named by the class) for the documents of the class: the columns of the node
        /// (cms.tree) and of its culture version (cms.document) as asked and the fields of the class's own table.
        /// </summary>
        public static DataSet GetTreeNodeDataSet(string className, bool nodeColumns, bool documentColumns)
        {
            var table = new DataTable(className);
            table.Columns.Add("ClassName", typeof(string));
            table.Columns.Add("ClassTableName", typeof(string));
            var parts = new List<string>();
            if (nodeColumns)
            {
                parts.Add("cms.tree");
            }
            if (documentColumns)
            {
                parts.Add("cms.document");
            }
            DataClassInfo dci = DataClassInfoProvider.GetDataClass(className);
            if ((dci != null) && (dci.ClassTableName != ""))
            {
                parts.Add(className);
            }
            foreach (string part in parts)
            {
                foreach (DataColumn column in GetClassInfo(part).mStructure.Columns)
                {
                    if (!table.Columns.Contains(column.ColumnName))
                    {
                        table.Columns.Add(column.ColumnName, column.DataType);
                    }
                }
            }
            var ds = new DataSet();
            ds.Tables.Add(table);
            return ds;
        }


        /// <summary>
        /// Structure of the class, loaded once per class name through the given connection.
        /// </summary>
        public static ClassStructureInfo GetClassInfo(string className, GeneralConnection conn)
        {
            lock (mClasses)
            {
                ClassStructureInfo info;
                if (mClasses.TryGetValue(className, out info))
                {
                    return info;
                }
            }

            DataSet ds = conn.DataConnection.ExecuteQuery("SELECT ClassTableName FROM CMS_Class WHERE ClassName = @ClassName", new object[,] { { "@ClassName", className, null } }, QueryTypeEnum.SQLQuery);
            if ((ds.Tables.Count == 0) || (ds.Tables[0].Rows.Count == 0))
            {
                throw new Exception("[ClassStructureInfo.GetClassInfo]: Class '" + className + "' not found.");
            }

            string tableName = Convert.ToString(ds.Tables[0].Rows[0][0]);
            DataSet structure = conn.DataConnection.ExecuteQuery("SELECT * FROM [" + tableName + "] WHERE 1 = 0", null, QueryTypeEnum.SQLQuery);
            DataTable table = structure.Tables[0];
            table.TableName = tableName;

            var result = new ClassStructureInfo(tableName, table);
            lock (mClasses)
            {
                mClasses[className] = result;
            }
            return result;
        }
    }
}

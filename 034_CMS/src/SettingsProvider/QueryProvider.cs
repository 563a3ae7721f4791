using System;
using System.Data;
using System.Text;
using System.Xml;

using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.IDataConnectionLibrary;

namespace CMS.SettingsProvider
{
    /// <summary>
    /// A named query of a class (row of CMS_Query, full name "classname.queryname").
    /// </summary>
    public class Query
    {
        /// <summary>
        /// The query's row.
        /// </summary>
        public DataRow DataRow { get; private set; }


        /// <summary>
        /// Creates the query from its row.
        /// </summary>
        public Query(DataRow dr)
        {
            DataRow = dr;
        }


        /// <summary>
        /// ID of the query (0 for a new one).
        /// </summary>
        public int QueryId
        {
            get { return ValidationHelper.GetInteger(DataHelper.GetDataRowValue(DataRow, "QueryID"), 0); }
            set { DataHelper.SetDataRowValue(DataRow, "QueryID", value); }
        }


        /// <summary>
        /// ID of the class the query belongs to.
        /// </summary>
        public int QueryClassId
        {
            get { return ValidationHelper.GetInteger(DataHelper.GetDataRowValue(DataRow, "ClassID"), 0); }
            set { DataHelper.SetDataRowValue(DataRow, "ClassID", value); }
        }
    }


    /// <summary>
    /// Reads and saves the named queries of CMS_Query.
    /// </summary>
    public static class QueryProvider
    {
        /// <summary>
        /// The query with the full name, or null.
        /// </summary>
        public static Query GetQuery(string fullName)
        {
            DataSet ds = ConnectionHelper.ExecuteQuery("cms.query.selectall", new object[,] { { "@Name", fullName, null } }, "QueryName = @Name");
            return (ds.Tables[0].Rows.Count == 0) ? null : new Query(ds.Tables[0].Rows[0]);
        }


        /// <summary>
        /// Inserts (QueryId 0) or updates the query; the full name is the class's name and the query name.
        /// </summary>
        public static void SetQuery(Query query)
        {
            var dc = new DataClass("cms.query");
            dc.SetValue("QueryText", DataHelper.GetDataRowValue(query.DataRow, "QueryText"));
            string name = ValidationHelper.GetString(DataHelper.GetDataRowValue(query.DataRow, "QueryName"), "");
            string className = DataClassInfoProvider.GetClassName(query.QueryClassId);
            dc.SetValue("QueryName", ((className != null) && !name.Contains(".")) ? className + "." + name : name);
            if (query.QueryId > 0)
            {
                dc.SetValue("QueryID", query.QueryId);
                dc.Update();
            }
            else
            {
                dc.Insert();
                query.QueryId = ValidationHelper.GetInteger(dc.GetValue("QueryID"), 0);
            }
        }
    }


    /// <summary>
    /// Creates and changes the tables of classes from their form definitions
    /// (&lt;form&gt;&lt;field column="Name" columntype="text" isPK="true" /&gt;...&lt;/form&gt;).
    /// </summary>
    public static class TableManager
    {
        /// <summary>
        /// True when the table exists.
        /// </summary>
        public static bool TableExists(string tableName)
        {
            try
            {
                ConnectionHelper.GetConnection().ExecuteQuery("SELECT TOP 1 * FROM [" + tableName.Replace("]", "]]") + "]", null, QueryTypeEnum.SQLQuery, false);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// The table name, with a number appended when a table of the name exists.
        /// </summary>
        public static string GetUniqueTableName(string tableName)
        {
            string name = tableName;
            for (int i = 1; TableExists(name); i++)
            {
                name = tableName + "_" + i;
            }
            return name;
        }


        /// <summary>
        /// Creates the table with the columns of the form definition (the primary key an identity).
        /// </summary>
        public static void CreateTableBySchema(string tableName, string formDefinition)
        {
            var columns = new StringBuilder();
            foreach (XmlElement field in GetFields(formDefinition))
            {
                columns.Append((columns.Length > 0) ? ", " : "").Append(GetColumnDefinition(field));
            }
            Execute("CREATE TABLE [" + tableName + "] (" + columns + ")");
        }


        /// <summary>
        /// Adds the columns of the form definition that the table lacks.
        /// </summary>
        public static void UpdateTableBySchema(string tableName, string formDefinition)
        {
            DataSet ds = ConnectionHelper.GetConnection().ExecuteQuery("SELECT TOP 1 * FROM [" + tableName + "]", null, QueryTypeEnum.SQLQuery, false);
            foreach (XmlElement field in GetFields(formDefinition))
            {
                if (!ds.Tables[0].Columns.Contains(field.GetAttribute("column")))
                {
                    Execute("ALTER TABLE [" + tableName + "] ADD " + GetColumnDefinition(field));
                }
            }
        }


        private static XmlNodeList GetFields(string formDefinition)
        {
            var xml = new XmlDocument();
            xml.LoadXml(formDefinition);
            return xml.SelectNodes("/form/field[@column]");
        }


        private static string GetColumnDefinition(XmlElement field)
        {
            string type;
            switch (field.GetAttribute("columntype").ToLowerInvariant())
            {
                case "integer": type = "int"; break;
                case "longinteger": type = "bigint"; break;
                case "boolean": type = "bit"; break;
                case "decimal":
                case "double": type = "float"; break;
                case "datetime": type = "datetime"; break;
                case "guid": type = "uniqueidentifier"; break;
                case "file":
                case "binary": type = "varbinary(max)"; break;
                default: type = "nvarchar(max)"; break;
            }
            bool pk = ValidationHelper.GetBoolean(field.GetAttribute("isPK"), false);
            return "[" + field.GetAttribute("column") + "] " + type + (pk ? " NOT NULL IDENTITY(1,1) PRIMARY KEY" : " NULL");
        }


        private static void Execute(string sql)
        {
            ConnectionHelper.GetConnection().ExecuteQuery(sql, null, QueryTypeEnum.SQLQuery, false);
        }
    }


    /// <summary>
    /// Thrown when the user lacks the permission for an action (file system or object).
    /// </summary>
    public class PermissionException : Exception
    {
        public PermissionException(string message)
            : base(message)
        {
        }
    }
}

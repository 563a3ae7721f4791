using System.Data;

using CMS.DataEngine;
using CMS.GlobalHelper;

namespace CMS.SettingsProvider
{
    /// <summary>
    /// Class definitions.
    /// </summary>
    public static class DataClassInfoProvider
    {
        /// <summary>
        /// Drops the cached class names: the classes are read from the database each time, so nothing is cached here.
        /// </summary>
        public static void ClearClassNames(bool logTasks)
        {
        }



        /// <summary>
        /// New data set with one empty table of the class's columns.
        /// </summary>
        public static DataSet GetDataSet(string className)
        {
            DataSet ds = new DataSet();
            ds.Tables.Add(ClassStructureInfo.GetClassInfo(className, ConnectionHelper.GetConnection()).GetNewTable());
            return ds;
        }


        /// <summary>
        /// Definition of the class, or null when the class is not defined.
        /// </summary>
        public static DataClassInfo GetDataClass(string className, GeneralConnection conn)
        {
            conn = conn ?? ConnectionHelper.GetConnection();
            DataSet ds = conn.ExecuteQuery("cms.class.selectall", new object[,] { { "@ClassName", className, null } }, "ClassName = @ClassName");
            if ((ds.Tables.Count == 0) || (ds.Tables[0].Rows.Count == 0))
            {
                return null;
            }
            return new DataClassInfo(ds.Tables[0].Rows[0]);
        }


        /// <summary>
        /// Definition of the class, or null when the class is not defined.
        /// </summary>
        public static DataClassInfo GetDataClass(string className)
        {
            return GetDataClass(className, null);
        }


        /// <summary>
        /// Definition of the class with the ID, or null when there is none.
        /// </summary>
        public static DataClassInfo GetDataClass(int classId)
        {
            DataSet ds = ConnectionHelper.GetConnection().ExecuteQuery("cms.class.selectall", new object[,] { { "@ClassID", classId, null } }, "ClassID = @ClassID");
            return (ds.Tables[0].Rows.Count == 0) ? null : new DataClassInfo(ds.Tables[0].Rows[0]);
        }


        /// <summary>
        /// Definitions of all classes.
        /// </summary>
        public static DataSet GetAllDataClass()
        {
            return ConnectionHelper.GetConnection().ExecuteQuery("cms.class.selectall", null);
        }


        /// <summary>
        /// Inserts the class (ClassID 0) or updates it; only the columns of CMS_Class are saved.
        /// </summary>
        public static void SetDataClass(DataClassInfo classInfo)
        {
            var dc = new DataClass("cms.class");
            foreach (DataColumn column in classInfo.DataRow.Table.Columns)
            {
                dc.SetValue(column.ColumnName, classInfo.DataRow[column]);
            }
            if (classInfo.ClassID > 0)
            {
                dc.Update();
            }
            else
            {
                dc.Insert();
                classInfo.ClassID = ValidationHelper.GetInteger(dc.GetValue("ClassID"), 0);
            }
        }


        /// <summary>
        /// Code name of the class with the ID, null when there is none.
        /// </summary>
        public static string GetClassName(int classId)
        {
            DataClassInfo dci = GetDataClass(classId);
            return (dci == null) ? null : dci.ClassName;
        }


        /// <summary>
        /// Binds the class to the site (CMS_ClassSite).
        /// </summary>
        public static void AddClassToSite(int classId, int siteId)
        {
            ConnectionHelper.ExecuteQuery("cms.classsite.addclasstosite", new object[,] { { "@ClassID", classId, null }, { "@SiteID", siteId, null } });
        }


        /// <summary>
        /// Allows documents of the child class under documents of the parent class (CMS_AllowedChildClasses).
        /// </summary>
        public static void AllowChildClass(int parentClassId, int childClassId)
        {
            ConnectionHelper.ExecuteQuery("cms.allowedchildclass.allowchildclass", new object[,] { { "@ParentClassID", parentClassId, null }, { "@ChildClassID", childClassId, null } });
        }


        /// <summary>
        /// Names of the classes bound to the site (column ClassName).
        /// </summary>
        public static DataSet GetClassNamesOnSite(int siteId)
        {
            return ConnectionHelper.ExecuteQuery("cms.site.selectdocumenttypeclasses", new object[,] { { "@SiteID", siteId, null } });
        }
    }
}

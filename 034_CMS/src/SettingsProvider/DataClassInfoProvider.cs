using System.Data;

using CMS.DataEngine;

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
    }
}

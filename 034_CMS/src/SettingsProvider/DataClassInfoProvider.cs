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
        /// New data set with one empty table of the class's columns.
        /// </summary>
        public static DataSet GetDataSet(string className)
        {
            DataSet ds = new DataSet();
            ds.Tables.Add(ClassStructureInfo.GetClassInfo(className, ConnectionHelper.GetConnection()).GetNewTable());
            return ds;
        }
    }
}

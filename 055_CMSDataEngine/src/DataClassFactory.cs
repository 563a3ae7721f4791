using System.Data;

namespace CMS.DataEngine
{
    /// <summary>
    /// Creates the data containers of the classes.
    /// </summary>
    public static class DataClassFactory
    {
        /// <summary>
        /// New empty row of the class.
        /// </summary>
        public static IDataClass NewDataClass(string className)
        {
            return new DataClass(className);
        }


        /// <summary>
        /// Row of the class holding the given data (a new empty row when null).
        /// </summary>
        public static IDataClass NewDataClass(string className, DataRow dr)
        {
            return new DataClass(className, dr);
        }


        /// <summary>
        /// Row of the class holding the given data, using the connection for its database operations.
        /// </summary>
        public static IDataClass NewDataClass(string className, DataRow dr, GeneralConnection conn)
        {
            return new DataClass(className, dr, conn);
        }


        /// <summary>
        /// Copies every column value of the source class data that the target has into the target.
        /// </summary>
        public static void CopyClassData(IDataClass source, IDataClass target)
        {
            if ((source == null) || (target == null))
            {
                return;
            }
            foreach (string column in source.ColumnNames)
            {
                object value;
                if (target.ContainsColumn(column) && source.TryGetValue(column, out value))
                {
                    target.SetValue(column, value);
                }
            }
        }
    }
}

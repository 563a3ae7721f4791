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
    }
}

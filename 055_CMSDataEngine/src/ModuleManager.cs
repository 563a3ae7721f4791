using System.Data;

namespace CMS.DataEngine
{
    /// <summary>
    /// Objects of the registered types, shared for reading.
    /// </summary>
    public static class ModuleManager
    {
        /// <summary>
        /// An empty object of the registered object type, only to be read (see <see cref="TranslationHelper.GetReadOnlyObject"/>).
        /// </summary>
        public static BaseInfo GetReadOnlyObject(string objectType)
        {
            return TranslationHelper.GetReadOnlyObject(objectType);
        }
    }


    /// <summary>
    /// Helpers over the data of info objects.
    /// </summary>
    public static class ObjectHelper
    {
        /// <summary>
        /// The table of the data set holding objects of the info's type: the one named after its class
        /// (CMSObjectHelper.GetTableName; table names match in any case), or null.
        /// </summary>
        public static DataTable GetTable(DataSet ds, BaseInfo info)
        {
            string name = CMSObjectHelper.GetTableName(info);
            return ds.Tables.Contains(name) ? ds.Tables[name] : null;
        }
    }
}

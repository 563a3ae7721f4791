using System;
using System.Data;

using CMS.SettingsProvider;

namespace CMS.DataEngine
{
    /// <summary>
    /// Access to the info objects of any registered object type, by the type's name.
    /// </summary>
    public static class BaseAbstractInfoProvider
    {
        /// <summary>
        /// The object of the type with the code name, read from the database; null when the type is not
        /// registered, has no code name column, the name is empty or no object has it.
        /// </summary>
        /// <param name="objectType">Object type name</param>
        /// <param name="codeName">Code name of the object</param>
        /// <param name="useHashtable">Whether a provider hashtable may serve the object; the object is read from the database either way</param>
        public static BaseInfo GetInfoByName(string objectType, string codeName, bool useHashtable)
        {
            TypeInfo typeInfo = TypeInfo.GetTypeInfo(objectType);
            if ((typeInfo == null) || string.IsNullOrEmpty(codeName) || string.IsNullOrEmpty(typeInfo.CodeNameColumn) || (typeInfo.CodeNameColumn == TypeInfo.COLUMN_NAME_UNKNOWN))
            {
                return null;
            }

            DataSet ds = new DataQuery(typeInfo.ObjectClassName, "selectall").WhereEquals(typeInfo.CodeNameColumn, codeName).TopN(1).Result;
            if ((ds == null) || (ds.Tables.Count == 0) || (ds.Tables[0].Rows.Count == 0))
            {
                return null;
            }
            return NewInfo(objectType, ds.Tables[0].Rows[0]);
        }


        /// <summary>
        /// New object of the registered info class of the type, holding the row's data.
        /// </summary>
        internal static BaseInfo NewInfo(string objectType, DataRow dr)
        {
            Type infoType = TypeInfo.GetInfoType(objectType);
            if (infoType == null)
            {
                throw new InvalidOperationException("Object type '" + objectType + "' is not registered.");
            }
            return (BaseInfo)Activator.CreateInstance(infoType, dr);
        }
    }
}

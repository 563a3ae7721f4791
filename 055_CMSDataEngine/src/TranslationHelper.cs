using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

using CMS.GlobalHelper;
using CMS.SettingsProvider;
using CMS.SiteProvider;

namespace CMS.DataEngine
{
    /// <summary>
    /// Translation records (table ObjectTranslation) naming the objects an exported object refers to by ID,
    /// so the IDs can be found again in another database; and info objects of the registered object types.
    /// </summary>
    public class TranslationHelper
    {
        /// <summary>
        /// Empty records.
        /// </summary>
        public TranslationHelper()
            : this(null)
        {
        }


        /// <summary>
        /// Records of the table (read from an export), empty for null.
        /// </summary>
        public TranslationHelper(DataTable table)
        {
            TranslationTable = table ?? GetEmptyTable();
        }


        /// <summary>
        /// The records: object type, ID, code name, GUID and site name of each object.
        /// </summary>
        public DataTable TranslationTable { get; private set; }


        /// <summary>
        /// Empty table of records.
        /// </summary>
        public static DataTable GetEmptyTable()
        {
            var table = new DataTable("ObjectTranslation");
            table.Columns.Add("ObjectType", typeof(string));
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("CodeName", typeof(string));
            table.Columns.Add("GUID", typeof(Guid));
            table.Columns.Add("SiteName", typeof(string));
            return table;
        }


        /// <summary>
        /// The class name as an XML element name: characters other than letters, digits and "_" become "_".
        /// </summary>
        public static string GetSafeClassName(string className)
        {
            return Regex.Replace(className ?? "", "[^A-Za-z0-9_]", "_");
        }


        /// <summary>
        /// Adds a record of each object of the type with one of the IDs that is not recorded yet, exists and
        /// whose code name starts with none of the excluded names; the site name is read from the site ID
        /// column ("##AUTO##" for the type's own, null for none).
        /// </summary>
        public void RegisterRecords(string objectType, List<int> ids, string siteIdColumn, string[] excludedNames)
        {
            GeneralizedInfo readOnly = GetReadOnlyObject(objectType);
            if (readOnly == null)
            {
                return;
            }
            if (siteIdColumn == "##AUTO##")
            {
                siteIdColumn = (readOnly.SiteIDColumn == TypeInfo.COLUMN_NAME_UNKNOWN) ? null : readOnly.SiteIDColumn;
            }

            foreach (int id in ids)
            {
                if (TranslationTable.Select("ObjectType = '" + objectType.Replace("'", "''") + "' AND ID = " + id).Length > 0)
                {
                    continue;
                }
                GeneralizedInfo obj = readOnly.GetObject(id);
                if ((obj == null) || ((excludedNames != null) && excludedNames.Any(name => obj.ObjectCodeName.StartsWith(name, StringComparison.OrdinalIgnoreCase))))
                {
                    continue;
                }

                int siteId = (siteIdColumn == null) ? 0 : ValidationHelper.GetInteger(obj.GetValue(siteIdColumn), 0);
                DataRow dr = TranslationTable.NewRow();
                dr["ObjectType"] = objectType;
                dr["ID"] = id;
                dr["CodeName"] = obj.ObjectCodeName;
                dr["GUID"] = (obj.ObjectGUID == Guid.Empty) ? (object)DBNull.Value : obj.ObjectGUID;
                dr["SiteName"] = (siteId > 0) ? (object)SiteInfoProvider.GetSiteName(siteId) : DBNull.Value;
                TranslationTable.Rows.Add(dr);
            }
        }


        private static readonly ConcurrentDictionary<string, BaseInfo> mReadOnlyObjects = new ConcurrentDictionary<string, BaseInfo>(StringComparer.OrdinalIgnoreCase);


        /// <summary>
        /// An empty object of the registered object type, shared by all callers and so only to be read
        /// (its type information, columns); null when the type is not registered or its info class has
        /// no parameterless constructor.
        /// </summary>
        /// <param name="objectType">Object type name</param>
        public static BaseInfo GetReadOnlyObject(string objectType)
        {
            if (string.IsNullOrEmpty(objectType))
            {
                return null;
            }

            BaseInfo info;
            if (mReadOnlyObjects.TryGetValue(objectType, out info))
            {
                return info;
            }

            Type infoType = TypeInfo.GetInfoType(objectType);
            if ((infoType == null) || infoType.IsAbstract || (infoType.GetConstructor(Type.EmptyTypes) == null))
            {
                return null;
            }

            info = Activator.CreateInstance(infoType) as BaseInfo;
            return (info != null) ? mReadOnlyObjects.GetOrAdd(objectType, info) : null;
        }


        /// <summary>
        /// A new empty object of the registered object type, the caller's own; null when the type is not
        /// registered or its info class has no parameterless constructor.
        /// </summary>
        /// <param name="objectType">Object type name</param>
        public static BaseInfo GetObject(string objectType)
        {
            BaseInfo readOnly = GetReadOnlyObject(objectType);
            return (readOnly != null) ? (BaseInfo)Activator.CreateInstance(readOnly.GetType()) : null;
        }
    }
}

using System;
using System.Data;

using CMS.SettingsProvider;
using CMS.SiteProvider;

namespace CMS.DataEngine
{
    /// <summary>
    /// Provider of the objects of the type TInfo: reads, saves and deletes them and keeps the ones
    /// it has read in its hashtables (by ID, code name, GUID) as the hashtable settings ask.
    /// </summary>
    public abstract class AbstractInfoProvider<TInfo, TProvider>
        where TInfo : AbstractInfo<TInfo>, new()
        where TProvider : AbstractInfoProvider<TInfo, TProvider>, new()
    {
        private static readonly object mLock = new object();
        private static TProvider mProviderObject;

        private readonly TypeInfo mTypeInfo;
        private readonly HashtableSettings mHashtableSettings;
        private readonly object mTablesLock = new object();
        private ProviderHashtable mInfosById;
        private ProviderHashtable mInfosByName;
        private ProviderHashtable mInfosByGuid;
        private bool mAllLoaded;


        /// <summary>
        /// The provider object of the type, created on first use.
        /// </summary>
        protected static TProvider ProviderObject
        {
            get
            {
                if (mProviderObject == null)
                {
                    lock (mLock)
                    {
                        if (mProviderObject == null)
                        {
                            mProviderObject = new TProvider();
                        }
                    }
                }
                return mProviderObject;
            }
        }


        /// <summary>
        /// Provider of the type of TInfo without hashtables.
        /// </summary>
        protected AbstractInfoProvider()
            : this(null, null)
        {
        }


        /// <summary>
        /// Provider of the type (null: the type of TInfo) keeping the hashtables of the settings (null: none).
        /// </summary>
        protected AbstractInfoProvider(TypeInfo typeInfo, HashtableSettings settings)
        {
            mTypeInfo = typeInfo ?? new TInfo().TypeInfo;
            mHashtableSettings = settings ?? new HashtableSettings();
        }


        /// <summary>
        /// Provider of the type of TInfo keeping the hashtables by ID, code name and GUID as asked (the older form).
        /// </summary>
        protected AbstractInfoProvider(bool idHashtable, bool nameHashtable, bool guidHashtable, LoadHashtableEnum load)
            : this(null, new HashtableSettings { ID = idHashtable, Name = nameHashtable, GUID = guidHashtable, Load = load })
        {
        }


        /// <summary>
        /// The provider's hashtables (the older form): ById, ByCodeName, ByGuid, null for one not kept.
        /// </summary>
        protected InfoTables infos
        {
            get
            {
                return new InfoTables { ById = IdTable, ByCodeName = NameTable, ByGuid = GuidTable };
            }
        }


        /// <summary>
        /// Type information of the provided objects.
        /// </summary>
        public TypeInfo TypeInfo
        {
            get
            {
                return mTypeInfo;
            }
        }


        #region "Reading"

        /// <summary>
        /// Query for the objects of the type. Under a request domain, a type that needs a licence feature
        /// (TypeInfo.Feature) is refused with a LicenseException unless the domain's licence grants it.
        /// </summary>
        /// <param name="checkLicense">Check the licence of the request domain</param>
        public virtual ObjectQuery<TInfo> GetObjectQuery(bool checkLicense = true)
        {
            if (checkLicense && (mTypeInfo.Feature != null))
            {
                string domain = CMS.GlobalHelper.URLHelper.GetCurrentDomain();
                if (!string.IsNullOrEmpty(domain))
                {
                    CMS.LicenseProvider.LicenseHelper.RequestFeature(domain, mTypeInfo.Feature.Value);
                }
            }
            return new ObjectQuery<TInfo>();
        }


        /// <summary>
        /// New empty object of the type.
        /// </summary>
        protected static TInfo NewInfo()
        {
            return new TInfo();
        }


        /// <summary>
        /// Query for the first object of the type (the object itself when converted to TInfo).
        /// </summary>
        protected static ObjectQuery<TInfo> GetSingleObject()
        {
            return ProviderObject.GetObjectQuery().TopN(1);
        }


        /// <summary>
        /// The first object of the type that matches the where condition, or null.
        /// </summary>
        protected static TInfo GetInfo(string where)
        {
            return GetSingleObject().Where(where);
        }


        /// <summary>
        /// The object of the site with the code name, else (when searchGlobal) the global one of that name, or null.
        /// </summary>
        public virtual TInfo GetInfoByCodeName(string codeName, int siteId, bool useHashtable, bool searchGlobal)
        {
            TInfo info = (siteId > 0) ? GetInfoByCodeName(codeName, siteId, useHashtable) : null;
            if ((info == null) && searchGlobal && !string.IsNullOrEmpty(codeName) && (mTypeInfo.CodeNameColumn != TypeInfo.COLUMN_NAME_UNKNOWN))
            {
                info = GetObjectQuery().WhereEquals(mTypeInfo.CodeNameColumn, codeName).Where("[" + mTypeInfo.SiteIDColumn + "] IS NULL").TopN(1);
            }
            return info;
        }


        /// <summary>
        /// True when something uses the object: the class's query checkdependencies (@ID) returns rows.
        /// </summary>
        public virtual bool CheckObjectDependencies(int id)
        {
            DataSet ds = ConnectionHelper.GetConnection().ExecuteQuery(mTypeInfo.ObjectClassName + ".checkdependencies", new object[,] { { "@ID", id, null } });
            return (ds.Tables.Count > 0) && (ds.Tables[0].Rows.Count > 0);
        }


        /// <summary>
        /// The where condition limited to the objects of the site, and to the global ones too when the site's
        /// setting keyName is on (with includeGlobal); for no site (0), to the global ones.
        /// </summary>
        protected static string AddSiteWhereCondition(string where, int siteId, string keyName, bool includeGlobal)
        {
            string column = "[" + ProviderObject.TypeInfo.SiteIDColumn + "]";
            string site = column + " IS NULL";
            if (siteId > 0)
            {
                SiteInfo siteInfo = SiteInfoProvider.GetSiteInfo(siteId);
                site = column + " = " + siteId;
                if (includeGlobal && (siteInfo != null) && SettingsKeyProvider.GetBoolValue(siteInfo.SiteName + "." + keyName))
                {
                    site += " OR " + column + " IS NULL";
                }
            }
            return string.IsNullOrEmpty(where) ? "(" + site + ")" : "(" + where + ") AND (" + site + ")";
        }


        /// <summary>
        /// The object with the ID, or null; served from the ID hashtable when allowed.
        /// </summary>
        public virtual TInfo GetInfoById(int id, bool useHashtable = true)
        {
            if (id <= 0)
            {
                return null;
            }
            TInfo info = useHashtable ? FromTable(IdTable, id) : null;
            if (info == null)
            {
                DataSet ds = ConnectionHelper.GetConnection().ExecuteQuery(mTypeInfo.ObjectClassName + ".select", new object[,] { { "@ID", id, null } });
                info = Store(FirstInfo(ds));
            }
            return info;
        }


        /// <summary>
        /// The object with the code name, or null; served from the name hashtable when allowed.
        /// </summary>
        public virtual TInfo GetInfoByCodeName(string codeName, bool useHashtable = true)
        {
            if (string.IsNullOrEmpty(codeName) || (mTypeInfo.CodeNameColumn == TypeInfo.COLUMN_NAME_UNKNOWN))
            {
                return null;
            }
            TInfo info = useHashtable ? FromTable(NameTable, codeName.ToLowerInvariant()) : null;
            return info ?? Store(GetObjectQuery().WhereEquals(mTypeInfo.CodeNameColumn, codeName).TopN(1));
        }


        /// <summary>
        /// The object with the GUID, or null; served from the GUID hashtable when allowed.
        /// </summary>
        public virtual TInfo GetInfoByGuid(Guid guid, bool useHashtable = true)
        {
            if ((guid == Guid.Empty) || (mTypeInfo.GUIDColumn == TypeInfo.COLUMN_NAME_UNKNOWN))
            {
                return null;
            }
            TInfo info = useHashtable ? FromTable(GuidTable, guid) : null;
            return info ?? Store(GetObjectQuery().WhereEquals(mTypeInfo.GUIDColumn, guid).TopN(1));
        }


        /// <summary>
        /// The object of the site (siteId) with the code name, or null.
        /// </summary>
        public virtual TInfo GetInfoByCodeName(string codeName, int siteId, bool useHashtable)
        {
            if (string.IsNullOrEmpty(codeName) || (mTypeInfo.CodeNameColumn == TypeInfo.COLUMN_NAME_UNKNOWN))
            {
                return null;
            }
            return Store(GetObjectQuery().WhereEquals(mTypeInfo.CodeNameColumn, codeName).WhereEquals(mTypeInfo.SiteIDColumn, siteId).TopN(1));
        }


        /// <summary>
        /// The object of the site (siteId) with the GUID, or null.
        /// </summary>
        public virtual TInfo GetInfoByGuid(Guid guid, int siteId)
        {
            if ((guid == Guid.Empty) || (mTypeInfo.GUIDColumn == TypeInfo.COLUMN_NAME_UNKNOWN))
            {
                return null;
            }
            return Store(GetObjectQuery().WhereEquals(mTypeInfo.GUIDColumn, guid).WhereEquals(mTypeInfo.SiteIDColumn, siteId).TopN(1));
        }


        /// <summary>
        /// The objects of the type (query selectall) with the where condition, order, top N (above 0) and columns.
        /// </summary>
        protected virtual InfoDataSet<TInfo> GetData(QueryDataParameters parameters, string where, string orderBy, int topN, string columns, bool binaryData)
        {
            return ExecuteQuery(mTypeInfo.ObjectClassName + ".selectall", parameters, where, orderBy, topN, columns);
        }


        /// <summary>
        /// The objects of the type (query selectall) with the where condition, order, top N (above 0) and columns.
        /// </summary>
        protected InfoDataSet<TInfo> GetData(QueryDataParameters parameters, string where, string orderBy, int topN, string columns)
        {
            return GetData(parameters, where, orderBy, topN, columns, true);
        }


        /// <summary>
        /// The object of the site with the code name in the group (groupId above 0), or among the objects of no group, or null.
        /// </summary>
        protected TInfo GetInfoByCodeName(string codeName, int siteId, int groupId)
        {
            if (string.IsNullOrEmpty(codeName) || (mTypeInfo.CodeNameColumn == TypeInfo.COLUMN_NAME_UNKNOWN))
            {
                return null;
            }
            string groupColumn = ((ObjectTypeInfo)mTypeInfo).GroupIDColumn;
            return GetObjectQuery().WhereEquals(mTypeInfo.CodeNameColumn, codeName).WhereEquals(mTypeInfo.SiteIDColumn, siteId)
                .WhereEquals(groupColumn, (groupId > 0) ? (object)groupId : null).TopN(1);
        }


        /// <summary>
        /// Sets the columns of the rows of the type that match the where condition (all rows for an empty one) by the
        /// update expression ("Column = @Param"), then empties the hashtables.
        /// </summary>
        public virtual void UpdateData(string updateExpression, QueryDataParameters parameters, string where)
        {
            ConnectionHelper.GetConnection().ExecuteQuery(mTypeInfo.ObjectClassName + ".updateall", parameters, where, null, 0, updateExpression);
            ClearHashtables(false);
        }


        /// <summary>
        /// Runs the named query and returns its rows as objects of the type.
        /// </summary>
        public static InfoDataSet<TInfo> ExecuteQuery(string queryName, QueryDataParameters parameters, string where = null, string orderBy = null, int topN = 0, string columns = null)
        {
            return new InfoDataSet<TInfo>(ConnectionHelper.GetConnection().ExecuteQuery(queryName, parameters, where, orderBy, topN, columns));
        }


        private static TInfo FirstInfo(DataSet ds)
        {
            if ((ds == null) || (ds.Tables.Count == 0) || (ds.Tables[0].Rows.Count == 0))
            {
                return null;
            }
            return AbstractInfo<TInfo>.New(ds.Tables[0].Rows[0]);
        }

        #endregion


        #region "Writing"

        /// <summary>
        /// Inserts the object when it has no ID yet, otherwise updates it; then keeps it in the hashtables.
        /// </summary>
        public virtual void SetInfo(TInfo info)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info", "[AbstractInfoProvider.SetInfo]: No object given.");
            }

            if (info.ObjectID > 0)
            {
                Forget(info.ObjectID);
                info.Update();
            }
            else
            {
                info.Insert();
            }
            Store(info);
        }


        /// <summary>
        /// Deletes the object and drops it from the hashtables; null is ignored.
        /// </summary>
        public virtual void DeleteInfo(TInfo info)
        {
            if (info == null)
            {
                return;
            }
            Forget(info.ObjectID);
            info.Delete();
        }


        /// <summary>
        /// Deletes the rows of the type that match the where condition (all rows for an empty one) and empties the hashtables.
        /// </summary>
        public virtual void DeleteData(string where)
        {
            ConnectionHelper.GetConnection().ExecuteQuery(mTypeInfo.ObjectClassName + ".deleteall", null, where);
            lock (mTablesLock)
            {
                mInfosById = mInfosByName = mInfosByGuid = null;
                mAllLoaded = false;
            }
        }

        #endregion


        #region "Hashtables"

        /// <summary>
        /// Empties the hashtables of the provider.
        /// </summary>
        /// <param name="logTasks">Not used: the hashtables of the other servers are not cleared</param>
        public virtual void ClearHashtables(bool logTasks)
        {
            lock (mTablesLock)
            {
                mInfosById = mInfosByName = mInfosByGuid = null;
                mAllLoaded = false;
            }
        }


        /// <summary>
        /// The hashtables of a provider.
        /// </summary>
        public class InfoTables
        {
            /// <summary>
            /// Objects by ID.
            /// </summary>
            public ProviderHashtable ById;

            /// <summary>
            /// Objects by code name.
            /// </summary>
            public ProviderHashtable ByCodeName;

            /// <summary>
            /// Objects by GUID.
            /// </summary>
            public ProviderHashtable ByGuid;
        }


        private ProviderHashtable IdTable
        {
            get
            {
                return mHashtableSettings.ID ? (mInfosById ?? (mInfosById = new ProviderHashtable())) : null;
            }
        }


        private ProviderHashtable NameTable
        {
            get
            {
                return (mHashtableSettings.Name && (mTypeInfo.CodeNameColumn != TypeInfo.COLUMN_NAME_UNKNOWN)) ? (mInfosByName ?? (mInfosByName = new ProviderHashtable())) : null;
            }
        }


        private ProviderHashtable GuidTable
        {
            get
            {
                return (mHashtableSettings.GUID && (mTypeInfo.GUIDColumn != TypeInfo.COLUMN_NAME_UNKNOWN)) ? (mInfosByGuid ?? (mInfosByGuid = new ProviderHashtable())) : null;
            }
        }


        /// <summary>
        /// The object stored under the key, loading all objects first when the settings ask for it.
        /// </summary>
        private TInfo FromTable(ProviderHashtable table, object key)
        {
            if (table == null)
            {
                return null;
            }
            if ((mHashtableSettings.Load == LoadHashtableEnum.All) && !mAllLoaded)
            {
                foreach (TInfo info in GetObjectQuery())
                {
                    Store(info);
                }
                mAllLoaded = true;
            }
            lock (mTablesLock)
            {
                object value;
                return table.Contains(key, out value) ? (TInfo)value : null;
            }
        }


        private TInfo Store(TInfo info)
        {
            if (info == null)
            {
                return null;
            }
            lock (mTablesLock)
            {
                if ((IdTable != null) && (info.ObjectID > 0))
                {
                    IdTable[(object)info.ObjectID] = info;
                }
                if ((NameTable != null) && !string.IsNullOrEmpty(info.ObjectCodeName))
                {
                    NameTable[info.ObjectCodeName.ToLowerInvariant()] = info;
                }
                if ((GuidTable != null) && (info.ObjectGUID != Guid.Empty))
                {
                    GuidTable[(object)info.ObjectGUID] = info;
                }
            }
            return info;
        }


        /// <summary>
        /// Drops every entry that holds an object with the ID.
        /// </summary>
        private void Forget(int id)
        {
            lock (mTablesLock)
            {
                foreach (ProviderHashtable table in new[] { mInfosById, mInfosByName, mInfosByGuid })
                {
                    if (table == null)
                    {
                        continue;
                    }
                    var keys = new System.Collections.ArrayList();
                    foreach (System.Collections.DictionaryEntry entry in table.HashTable)
                    {
                        var container = entry.Value as ObjectContainer;
                        if ((container != null) && (container.Value is TInfo) && (((TInfo)container.Value).ObjectID == id))
                        {
                            keys.Add(entry.Key);
                        }
                    }
                    foreach (object key in keys)
                    {
                        table.Remove(key);
                    }
                }
            }
        }

        #endregion
    }
}

using System.Collections;
using System.Collections.Generic;
using System.Data;

using CMS.SettingsProvider;

namespace CMS.DataEngine
{
    /// <summary>
    /// Query for the objects of the type TInfo, read from the type's data query
    /// (GetDataQueryInternal) with the caller's parts; enumerates the objects.
    /// </summary>
    public class ObjectQuery<TInfo> : DataQuerySettingsBase<ObjectQuery<TInfo>>, IEnumerable<TInfo>
        where TInfo : AbstractInfo<TInfo>, new()
    {
        private readonly TInfo mEmptyInfo = new TInfo();


        /// <summary>
        /// Runs the query and returns the rows.
        /// </summary>
        public DataSet Result
        {
            get
            {
                IDataQuery query = mEmptyInfo.GetDataQuery();
                var dataQuery = query as DataQuery;
                if (dataQuery == null)
                {
                    return query.Result;
                }
                CopySettingsTo(dataQuery);
                return dataQuery.Result;
            }
        }


        /// <summary>
        /// Runs the query and returns the objects.
        /// </summary>
        public InfoDataSet<TInfo> TypedResult
        {
            get
            {
                return new InfoDataSet<TInfo>(Result);
            }
        }


        /// <summary>
        /// Keeps the objects of the site.
        /// </summary>
        public ObjectQuery<TInfo> OnSite(int siteId)
        {
            return OnSite(siteId, false);
        }


        /// <summary>
        /// Keeps the objects of the site, and the global ones (no site) when includeGlobal is true.
        /// </summary>
        public ObjectQuery<TInfo> OnSite(int siteId, bool includeGlobal)
        {
            string column = mEmptyInfo.TypeInfo.SiteIDColumn;
            if (column == TypeInfo.COLUMN_NAME_UNKNOWN)
            {
                return this;
            }

            string where = "[" + column + "] = " + AddParameter(siteId);
            if (includeGlobal)
            {
                where += " OR [" + column + "] IS NULL";
            }
            return Where(where);
        }


        /// <summary>
        /// True if the query returns rows.
        /// </summary>
        public bool HasResults()
        {
            return !CMS.GlobalHelper.DataHelper.DataSourceIsEmpty(Result);
        }


        /// <summary>
        /// The rows of the query.
        /// </summary>
        public static implicit operator DataSet(ObjectQuery<TInfo> query)
        {
            return (query != null) ? query.Result : null;
        }


        /// <summary>
        /// The first object of the result, or null.
        /// </summary>
        public static implicit operator TInfo(ObjectQuery<TInfo> query)
        {
            if (query == null)
            {
                return null;
            }
            foreach (TInfo info in query)
            {
                return info;
            }
            return null;
        }


        public IEnumerator<TInfo> GetEnumerator()
        {
            return TypedResult.GetEnumerator();
        }


        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

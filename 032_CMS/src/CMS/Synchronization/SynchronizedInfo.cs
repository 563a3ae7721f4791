using System.Collections.Generic;
using System.Data;

using CMS.DataEngine;
using CMS.SettingsProvider;

namespace CMS.Synchronization
{
    /// <summary>
    /// Info object of the type TInfo whose data a query returns, page by page (the list types).
    /// </summary>
    public abstract class SynchronizedInfo<TInfo> : AbstractInfo<TInfo>
        where TInfo : SynchronizedInfo<TInfo>, new()
    {
        /// <summary>
        /// Column names of the list, built by ColumnNames.
        /// </summary>
        protected List<string> mColumnNames;


        /// <summary>
        /// Creates an empty object of the type.
        /// </summary>
        protected SynchronizedInfo(TypeInfo typeInfo)
            : base(typeInfo)
        {
        }


        /// <summary>
        /// Creates the object of the type from the row.
        /// </summary>
        protected SynchronizedInfo(TypeInfo typeInfo, DataRow dr)
            : base(typeInfo, dr)
        {
        }


        /// <summary>
        /// Deserialization constructor of an object of the (first) type.
        /// </summary>
        protected SynchronizedInfo(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context, params TypeInfo[] typeInfos)
            : base(info, context, typeInfos[0])
        {
        }


        /// <summary>
        /// The page of maxRecords rows (all for 0) from the offset of the type's data; totalRecords gets the number of all rows.
        /// </summary>
        protected virtual DataSet GetData(QueryDataParameters parameters, string where, string orderBy, int topN, string columns, bool binaryData, int offset, int maxRecords, ref int totalRecords)
        {
            return SqlHelperClass.ExecuteQuery(ObjectClassName + ".selectall", parameters, columns, where, orderBy, topN, offset, maxRecords, ref totalRecords);
        }
    }
}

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
    }
}

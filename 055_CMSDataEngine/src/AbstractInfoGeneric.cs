using System;
using System.Collections.Generic;
using System.Data;

using CMS.SettingsProvider;

namespace CMS.DataEngine
{
    /// <summary>
    /// Info object of the type TInfo: an AbstractInfo that knows the query it is read from.
    /// </summary>
    [Serializable]
    public abstract class AbstractInfo<TInfo> : AbstractInfo
        where TInfo : AbstractInfo<TInfo>, new()
    {
        /// <summary>
        /// Column names combined from several objects, built by GetColumnNames of list infos.
        /// </summary>
        [NonSerialized]
        protected List<string> mCombinedColumnNames;


        /// <summary>
        /// Creates a new object of the type with an empty row.
        /// </summary>
        protected AbstractInfo(TypeInfo typeInfo)
            : base(typeInfo)
        {
        }


        /// <summary>
        /// Creates the object of the type from the row (a new empty row when null). A list type
        /// (a type over another one) keeps the whole row as its related data, so the joined
        /// columns its query reads beside the class's own ones can be read too.
        /// </summary>
        protected AbstractInfo(TypeInfo typeInfo, DataRow dr)
            : base(typeInfo, dr)
        {
            if ((dr != null) && (typeInfo != null) && (typeInfo.OriginalObjectType != typeInfo.ObjectType))
            {
                RelatedData = new DataRowContainer(dr);
            }
        }


        /// <summary>
        /// Creates the object of the type from the data: a copy of it, or the data itself when keepSourceData is true.
        /// </summary>
        protected AbstractInfo(TypeInfo typeInfo, IDataClass sourceData, bool keepSourceData)
            : base(typeInfo, sourceData, keepSourceData)
        {
        }


        /// <summary>
        /// Deserialization constructor of an object of the type.
        /// </summary>
        protected AbstractInfo(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context, TypeInfo typeInfo)
            : base(info, context)
        {
        }


        /// <summary>
        /// The column names, each once whatever its case.
        /// </summary>
        protected List<string> CombineColumnNames(params string[] names)
        {
            return CombineColumnNames((IEnumerable<string>)names);
        }


        /// <summary>
        /// Union of the column name lists in their order, each name once whatever its case; null lists are skipped.
        /// </summary>
        protected List<string> CombineColumnNames(params IEnumerable<string>[] lists)
        {
            var result = new List<string>();
            var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var list in lists)
            {
                if (list == null)
                {
                    continue;
                }
                foreach (string name in list)
                {
                    if (seen.Add(name))
                    {
                        result.Add(name);
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// The query the objects of the type are read from: the class's selectall.
        /// </summary>
        protected virtual IDataQuery GetDataQueryInternal()
        {
            return new DataQuery(ObjectClassName, "selectall");
        }


        internal IDataQuery GetDataQuery()
        {
            return GetDataQueryInternal();
        }


        /// <summary>
        /// New object of the type holding the row's data, made by its (DataRow) constructor.
        /// </summary>
        internal static TInfo New(DataRow dr)
        {
            return (TInfo)Activator.CreateInstance(typeof(TInfo), dr);
        }
    }
}

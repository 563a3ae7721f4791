using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

using CMS.SettingsProvider;

namespace CMS.DataEngine
{
    /// <summary>
    /// The info objects of one object type, read from the type's class (its selectall query).
    /// </summary>
    public class InfoObjectCollection : AbstractObjectCollection
    {
        /// <summary>
        /// Collection of the objects of the type.
        /// </summary>
        /// <param name="objectType">Object type name</param>
        public InfoObjectCollection(string objectType)
        {
            ObjectType = objectType;
        }


        /// <summary>
        /// Object type of the items.
        /// </summary>
        public string ObjectType { get; private set; }


        protected override AbstractObjectCollection CreateNewCollection()
        {
            return new InfoObjectCollection(ObjectType);
        }


        /// <summary>
        /// Reads the objects; with restricted columns the ID column is read too.
        /// </summary>
        protected override IEnumerable<object> LoadItems()
        {
            TypeInfo typeInfo = TypeInfo.GetTypeInfo(ObjectType);
            if (typeInfo == null)
            {
                throw new InvalidOperationException("Object type '" + ObjectType + "' is not registered.");
            }

            string columns = Columns;
            if (!string.IsNullOrWhiteSpace(columns) && (columns.Trim() != "*") && !Regex.IsMatch(columns, @"(^|[\s,\[.])" + Regex.Escape(typeInfo.IDColumn) + @"($|[\s,\]])", RegexOptions.IgnoreCase))
            {
                columns = typeInfo.IDColumn + ", " + columns;
            }

            var query = new DataQuery(typeInfo.ObjectClassName, "selectall").Where(WhereCondition).TopN(TopN);
            if (!string.IsNullOrWhiteSpace(OrderBy))
            {
                query.OrderBy(OrderBy);
            }
            if (!string.IsNullOrWhiteSpace(columns))
            {
                query.Columns(columns);
            }

            DataSet ds = query.Result;
            if ((ds == null) || (ds.Tables.Count == 0))
            {
                return Enumerable.Empty<object>();
            }
            return ds.Tables[0].Rows.Cast<DataRow>().Select(dr => (object)BaseAbstractInfoProvider.NewInfo(ObjectType, dr)).ToList();
        }
    }
}

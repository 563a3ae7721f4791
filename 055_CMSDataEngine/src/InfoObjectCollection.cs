using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

using CMS.SettingsProvider;

namespace CMS.DataEngine
{
    /// <summary>
    /// The info objects of one object type, read from the type's class (its selectall query); a list type's through its GetData.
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


        /// <summary>
        /// Type information of the items.
        /// </summary>
        public TypeInfo TypeInfo
        {
            get { return TypeInfo.GetTypeInfo(ObjectType); }
        }


        /// <summary>
        /// The items as info objects.
        /// </summary>
        public new IEnumerator<BaseInfo> GetEnumerator()
        {
            foreach (object item in (AbstractObjectCollection)this)
            {
                yield return (BaseInfo)item;
            }
        }


        /// <summary>
        /// Whether the items have names: the type has a code name column.
        /// </summary>
        public bool ItemsHaveNames
        {
            get
            {
                TypeInfo typeInfo = TypeInfo.GetTypeInfo(ObjectType);
                return (typeInfo != null) && (typeInfo.CodeNameColumn != TypeInfo.COLUMN_NAME_UNKNOWN);
            }
        }


        /// <summary>
        /// Whether the items are read in the order of their code names (when no order is set).
        /// </summary>
        public bool SortNames
        {
            get
            {
                return mSortNames;
            }
            set
            {
                mSortNames = value;
                ClearItems();
            }
        }

        private bool mSortNames;


        /// <summary>
        /// Name of the item: its code name.
        /// </summary>
        public string GetObjectName(BaseInfo obj)
        {
            return (obj != null) ? obj.ObjectCodeName : null;
        }


        /// <summary>
        /// New collection with the same settings holding only the objects whose column is neither
        /// null nor empty.
        /// </summary>
        public InfoObjectCollection GetSubsetWhereNotEmpty(string columnName)
        {
            var subset = (InfoObjectCollection)CloneCollection();
            subset.mSortNames = mSortNames;
            string notEmpty = "([" + columnName + "] IS NOT NULL) AND ([" + columnName + "] NOT LIKE N'')";
            subset.WhereCondition = string.IsNullOrWhiteSpace(WhereCondition) ? notEmpty : "(" + WhereCondition + ") AND " + notEmpty;
            return subset;
        }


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
            TypeCondition typeCondition = ((ObjectTypeInfo)typeInfo).TypeCondition;
            if (typeCondition != null)
            {
                // Only the rows of this type among the types sharing the class
                query.Where(typeCondition.GetWhereCondition());
            }
            string orderBy = OrderBy;
            if (string.IsNullOrWhiteSpace(orderBy) && SortNames && ItemsHaveNames)
            {
                orderBy = typeInfo.CodeNameColumn;
            }
            if (!string.IsNullOrWhiteSpace(orderBy))
            {
                query.OrderBy(orderBy);
            }
            if (!string.IsNullOrWhiteSpace(columns))
            {
                query.Columns(columns);
            }

            // A list type reads its rows through its own GetData
            DataSet ds = typeInfo.Inherited ? BaseAbstractInfoProvider.NewInfo(ObjectType, null).GetData(null, WhereCondition, orderBy, TopN, columns) : query.Result;
            if ((ds == null) || (ds.Tables.Count == 0))
            {
                return Enumerable.Empty<object>();
            }
            return ds.Tables[0].Rows.Cast<DataRow>().Select(dr => (object)BaseAbstractInfoProvider.NewInfo(ObjectType, dr)).ToList();
        }
    }
}

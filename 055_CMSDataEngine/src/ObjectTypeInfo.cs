using System;
using System.Collections.Generic;

using CMS.SettingsProvider;

namespace CMS.DataEngine
{
    /// <summary>
    /// Type information of an info object type; all members are those of TypeInfo.
    /// </summary>
    public class ObjectTypeInfo : TypeInfo
    {
        /// <summary>
        /// Creates the type information. A null column, class or parent type is "[Unknown]".
        /// </summary>
        public ObjectTypeInfo(Type providerType, string objectType, string objectClassName, string idColumn, string timeStampColumn, string guidColumn, string codeNameColumn, string displayNameColumn, string binaryDataColumn, string siteIDColumn, string parentIDColumn, string parentObjectType)
            : base(providerType, objectType, objectClassName, idColumn, timeStampColumn, guidColumn, codeNameColumn, displayNameColumn, binaryDataColumn, siteIDColumn, parentIDColumn, parentObjectType)
        {
        }


        /// <summary>
        /// Creates the type information of a list (view) type over the original type.
        /// </summary>
        /// <param name="objectType">Object type name of the list</param>
        /// <param name="originalTypeInfo">Type information of the original type</param>
        public ObjectTypeInfo(string objectType, TypeInfo originalTypeInfo)
            : base(objectType, originalTypeInfo)
        {
        }

        /// <summary>
        /// Condition on a column that gives a row of the class this type (several types share the class).
        /// </summary>
        public TypeCondition TypeCondition { get; set; }

        /// <summary>
        /// Type this type shares its class with (a group variant's site type).
        /// </summary>
        public ObjectTypeInfo OriginalTypeInfo { get; set; }

        /// <summary>
        /// Column with the ID of the group the object belongs to.
        /// </summary>
        public string GroupIDColumn { get; set; }

        /// <summary>
        /// Column of the order of the objects among their siblings (GeneralizedInfo.MoveObjectUp/Down).
        /// </summary>
        public string OrderColumn { get; set; }

        /// <summary>
        /// Column that tells whether the object is enabled.
        /// </summary>
        public string EnabledColumn { get; set; }

        /// <summary>
        /// How the objects go into their parent's data in staging.
        /// </summary>
        public IncludeToParentEnum IncludeToSynchronizationParentDataSet { get; set; }

        /// <summary>
        /// Places of the objects in the staging tree.
        /// </summary>
        public List<ObjectTreeLocation> SynchronizationObjectTreeLocations { get; set; }

        /// <summary>
        /// Object types the objects are registered as a binding of.
        /// </summary>
        public List<string> RegisterAsBindingToObjectTypes { get; set; }

        /// <summary>
        /// Object types the objects are registered as a child of.
        /// </summary>
        public List<string> RegisterAsChildToObjectTypes { get; set; }
    }


    /// <summary>
    /// Condition on a column that tells which of the types sharing a class a row is of.
    /// </summary>
    public class TypeCondition
    {
        /// <summary>
        /// Creates the condition that the column has the value; "##NULL##" and "##NOTNULL##" test for null.
        /// </summary>
        public TypeCondition(string column, object value)
        {
            Column = column;
            Value = value;
        }

        /// <summary>
        /// Column of the condition.
        /// </summary>
        public string Column { get; private set; }

        /// <summary>
        /// Value of the column.
        /// </summary>
        public object Value { get; private set; }

        /// <summary>
        /// The condition as SQL.
        /// </summary>
        public string GetWhereCondition()
        {
            switch (Convert.ToString(Value))
            {
                case "##NULL##":
                    return "[" + Column + "] IS NULL";
                case "##NOTNULL##":
                    return "[" + Column + "] IS NOT NULL";
                default:
                    return "[" + Column + "] = " + WhereCondition.GetValueText(Value);
            }
        }
    }
}

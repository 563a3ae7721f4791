using System;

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
    }
}

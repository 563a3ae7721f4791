/*
 * Declares the data object stored under object type cms.resource and registers it through the
 * assembly attribute, so the data engine can create it from that name alone. TYPEINFO ties the
 * type to ResourceInfoProvider, names ResourceID as its ID column and uses ResourceName as both
 * code and display name. The properties read and write columns by name through the AbstractInfo
 * base.
 */
using System;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.SiteProvider;

[assembly: RegisterObjectType(typeof(ResourceInfo), ResourceInfo.OBJECT_TYPE)]

namespace CMS.SiteProvider
{
    /// <summary>
    /// Resource, a module whose permissions and UI elements roles are granted (table CMS_Resource).
    /// </summary>
    [Serializable]
    public class ResourceInfo : AbstractInfo<ResourceInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "cms.resource";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(ResourceInfoProvider), OBJECT_TYPE, "cms.resource", "ResourceID", null, null, "ResourceName", "ResourceName", null, null, null, null);


        public ResourceInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Fills the object from a data row; the getters below then read the row's ResourceID and
        /// ResourceName columns.
        /// </summary>
        public ResourceInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        public virtual int ResourceId
        {
            // Falls back to 0 when the column holds no value.
            get { return GetIntegerValue("ResourceID", 0); }
            set { SetValue("ResourceID", value); }
        }


        public virtual string ResourceName
        {
            // Returns an empty string rather than null when unset.
            get { return GetStringValue("ResourceName", ""); }
            set { SetValue("ResourceName", value); }
        }
    }
}

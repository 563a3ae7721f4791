using System;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.SiteProvider;

[assembly: RegisterObjectType(typeof(PermissionNameInfo), PermissionNameInfo.OBJECT_TYPE)]

namespace CMS.SiteProvider
{
    /// <summary>
    /// Permission of a resource or of a class (table CMS_Permission), granted to roles through CMS_RolePermission.
    /// </summary>
    [Serializable]
    public class PermissionNameInfo : AbstractInfo<PermissionNameInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "cms.permission";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(PermissionNameInfoProvider), OBJECT_TYPE, "cms.permission", "PermissionID", null, null, "PermissionName", "PermissionName", null, null, null, null);


        public PermissionNameInfo()
            : base(TYPEINFO)
        {
        }


        public PermissionNameInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        public virtual int PermissionId
        {
            get { return GetIntegerValue("PermissionID", 0); }
            set { SetValue("PermissionID", value); }
        }


        public virtual string PermissionName
        {
            get { return GetStringValue("PermissionName", ""); }
            set { SetValue("PermissionName", value); }
        }


        /// <summary>
        /// Resource of the permission, 0 for a class permission.
        /// </summary>
        public virtual int ResourceId
        {
            get { return GetIntegerValue("ResourceID", 0); }
            set { SetValue("ResourceID", (value > 0) ? (object)value : null); }
        }


        /// <summary>
        /// Class of the permission, 0 for a resource permission.
        /// </summary>
        public virtual int ClassId
        {
            get { return GetIntegerValue("ClassID", 0); }
            set { SetValue("ClassID", (value > 0) ? (object)value : null); }
        }
    }
}

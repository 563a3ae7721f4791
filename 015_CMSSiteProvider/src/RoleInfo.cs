using System;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.SiteProvider;

[assembly: RegisterObjectType(typeof(RoleInfo), RoleInfo.OBJECT_TYPE)]

namespace CMS.SiteProvider
{
    /// <summary>
    /// Role (table CMS_Role): of a site, or global when it has no site; a group's role may be its
    /// administrator role.
    /// </summary>
    [Serializable]
    public class RoleInfo : AbstractInfo<RoleInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "cms.role";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(RoleInfoProvider), OBJECT_TYPE, "cms.role", "RoleID", null, null, "RoleName", "RoleName", null, "SiteID", null, null);


        public RoleInfo()
            : base(TYPEINFO)
        {
        }


        public RoleInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        public virtual int RoleID
        {
            get { return GetIntegerValue("RoleID", 0); }
            set { SetValue("RoleID", value); }
        }


        public virtual string RoleName
        {
            get { return GetStringValue("RoleName", ""); }
            set { SetValue("RoleName", value); }
        }


        /// <summary>
        /// Site of the role, 0 for a global role.
        /// </summary>
        public virtual int SiteID
        {
            get { return GetIntegerValue("SiteID", 0); }
            set { SetValue("SiteID", (value > 0) ? (object)value : null); }
        }
    }
}

using System;
using System.Data;

using CMS;
using CMS.ContactManagement;
using CMS.DataEngine;

[assembly: RegisterObjectType(typeof(ContactRoleInfo), ContactRoleInfo.OBJECT_TYPE)]

namespace CMS.ContactManagement
{
    /// <summary>
    /// Role of a contact in an account (table OM_ContactRole).
    /// </summary>
    [Serializable]
    public class ContactRoleInfo : AbstractInfo<ContactRoleInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "om.contactrole";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(ContactRoleInfoProvider), OBJECT_TYPE, "om.contactrole", "ContactRoleID", null, null, "ContactRoleName", null, null, "ContactRoleSiteID", null, null);


        public ContactRoleInfo()
            : base(TYPEINFO)
        {
        }


        public ContactRoleInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// Display name of the role.
        /// </summary>
        public virtual string ContactRoleDisplayName
        {
            get { return GetStringValue("ContactRoleDisplayName", ""); }
            set { SetValue("ContactRoleDisplayName", value); }
        }
    }
}

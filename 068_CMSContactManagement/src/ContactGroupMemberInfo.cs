using System;
using System.Data;

using CMS;
using CMS.ContactManagement;
using CMS.DataEngine;

[assembly: RegisterObjectType(typeof(ContactGroupMemberInfo), ContactGroupMemberInfo.OBJECT_TYPE)]

namespace CMS.ContactManagement
{
    /// <summary>
    /// Membership of a contact in a contact group (table OM_ContactGroupMember).
    /// </summary>
    [Serializable]
    public class ContactGroupMemberInfo : AbstractInfo<ContactGroupMemberInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "om.contactgroupmember";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(ContactGroupMemberInfoProvider), OBJECT_TYPE, "om.contactgroupmember", "ContactGroupMemberID", null, null, null, null, null, null, null, null);


        public ContactGroupMemberInfo()
            : base(TYPEINFO)
        {
        }


        public ContactGroupMemberInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// ID of the contact group.
        /// </summary>
        public virtual int ContactGroupMemberContactGroupID
        {
            get { return GetIntegerValue("ContactGroupMemberContactGroupID", 0); }
            set { SetValue("ContactGroupMemberContactGroupID", value); }
        }


        /// <summary>
        /// ID of the member contact.
        /// </summary>
        public virtual int ContactGroupMemberRelatedID
        {
            get { return GetIntegerValue("ContactGroupMemberRelatedID", 0); }
            set { SetValue("ContactGroupMemberRelatedID", value); }
        }
    }
}

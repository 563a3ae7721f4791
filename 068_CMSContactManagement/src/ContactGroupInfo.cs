using System;
using System.Data;

using CMS;
using CMS.ContactManagement;
using CMS.DataEngine;

[assembly: RegisterObjectType(typeof(ContactGroupInfo), ContactGroupInfo.OBJECT_TYPE)]

namespace CMS.ContactManagement
{
    /// <summary>
    /// Contact group (table OM_ContactGroup): the contacts of a site for which its dynamic condition is true.
    /// </summary>
    [Serializable]
    public class ContactGroupInfo : AbstractInfo<ContactGroupInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "om.contactgroup";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(ContactGroupInfoProvider), OBJECT_TYPE, "om.contactgroup", "ContactGroupID", null, null, "ContactGroupName", null, null, "ContactGroupSiteID", null, null);


        public ContactGroupInfo()
            : base(TYPEINFO)
        {
        }


        public ContactGroupInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// Contact group ID.
        /// </summary>
        public virtual int ContactGroupID
        {
            get { return GetIntegerValue("ContactGroupID", 0); }
            set { SetValue("ContactGroupID", value); }
        }


        /// <summary>
        /// Code name of the group.
        /// </summary>
        public virtual string ContactGroupName
        {
            get { return GetStringValue("ContactGroupName", ""); }
            set { SetValue("ContactGroupName", value); }
        }


        /// <summary>
        /// ID of the group's site.
        /// </summary>
        public virtual int ContactGroupSiteID
        {
            get { return GetIntegerValue("ContactGroupSiteID", 0); }
            set { SetValue("ContactGroupSiteID", value); }
        }


        /// <summary>
        /// Macro condition over the named source Contact; the contacts it is true for are the group's members.
        /// </summary>
        public virtual string ContactGroupDynamicCondition
        {
            get { return GetStringValue("ContactGroupDynamicCondition", ""); }
            set { SetValue("ContactGroupDynamicCondition", value); }
        }
    }
}

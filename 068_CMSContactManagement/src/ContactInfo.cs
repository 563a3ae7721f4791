using System;
using System.Data;

using CMS;
using CMS.ContactManagement;
using CMS.DataEngine;

[assembly: RegisterObjectType(typeof(ContactInfo), ContactInfo.OBJECT_TYPE)]

namespace CMS.ContactManagement
{
    /// <summary>
    /// Contact of online marketing (table OM_Contact): a visitor or person tracked on a site, or a
    /// global one (no site) into which site contacts are merged.
    /// </summary>
    [Serializable]
    public class ContactInfo : AbstractInfo<ContactInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "om.contact";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(ContactInfoProvider), OBJECT_TYPE, "om.contact", "ContactID", null, null, null, null, null, "ContactSiteID", null, null);


        public ContactInfo()
            : base(TYPEINFO)
        {
        }


        public ContactInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// The provider of the contacts.
        /// </summary>
        public static ContactInfoProvider Provider
        {
            get
            {
                return ContactInfoProvider.Instance;
            }
        }


        /// <summary>
        /// Contact ID.
        /// </summary>
        public virtual int ContactID
        {
            get { return GetIntegerValue("ContactID", 0); }
            set { SetValue("ContactID", value); }
        }


        /// <summary>
        /// ID of the contact's site, 0 for a global contact.
        /// </summary>
        public virtual int ContactSiteID
        {
            get { return GetIntegerValue("ContactSiteID", 0); }
            set { SetValue("ContactSiteID", (value > 0) ? (object)value : null); }
        }


        /// <summary>
        /// True when the contact was merged into another contact of its site or into a global contact.
        /// </summary>
        public virtual bool IsMerged
        {
            get
            {
                return (GetIntegerValue("ContactMergedWithContactID", 0) > 0) || (GetIntegerValue("ContactGlobalContactID", 0) > 0);
            }
        }
    }
}

/*
 * Holds one contact-status record as an AbstractInfo object registered under OBJECT_TYPE. TYPEINFO
 * ties it to ContactStatusInfoProvider and names the ContactStatusID, ContactStatusName and
 * ContactStatusSiteID columns. The only typed property is the display name, and other columns are
 * reached by name through the base class.
 */
using System;
using System.Data;

using CMS;
using CMS.ContactManagement;
using CMS.DataEngine;

[assembly: RegisterObjectType(typeof(ContactStatusInfo), ContactStatusInfo.OBJECT_TYPE)]

namespace CMS.ContactManagement
{
    /// <summary>
    /// Status of contacts (table OM_ContactStatus).
    /// </summary>
    [Serializable]
    public class ContactStatusInfo : AbstractInfo<ContactStatusInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "om.contactstatus";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(ContactStatusInfoProvider), OBJECT_TYPE, "om.contactstatus", "ContactStatusID", null, null, "ContactStatusName", null, null, "ContactStatusSiteID", null, null);


        /// <summary>
        /// Starts empty; set values through the properties or SetValue.
        /// </summary>
        public ContactStatusInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Takes its column values from a row of the status table.
        /// </summary>
        public ContactStatusInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// Display name of the status.
        /// </summary>
        public virtual string ContactStatusDisplayName
        {
            // Read with an empty-string default, under the exact column name
            // ContactStatusDisplayName.
            get { return GetStringValue("ContactStatusDisplayName", ""); }
            set { SetValue("ContactStatusDisplayName", value); }
        }
    }
}

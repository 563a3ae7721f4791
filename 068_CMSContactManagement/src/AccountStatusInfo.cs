/*
 * Holds one account-status record as an AbstractInfo object registered under OBJECT_TYPE. TYPEINFO
 * ties it to AccountStatusInfoProvider and names the AccountStatusID, AccountStatusName and
 * AccountStatusSiteID columns. The display name is its only typed property, and other columns are
 * reached by name through the base class.
 */
using System;
using System.Data;

using CMS;
using CMS.ContactManagement;
using CMS.DataEngine;

[assembly: RegisterObjectType(typeof(AccountStatusInfo), AccountStatusInfo.OBJECT_TYPE)]

namespace CMS.ContactManagement
{
    /// <summary>
    /// Status of accounts (table OM_AccountStatus).
    /// </summary>
    [Serializable]
    public class AccountStatusInfo : AbstractInfo<AccountStatusInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "om.accountstatus";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(AccountStatusInfoProvider), OBJECT_TYPE, "om.accountstatus", "AccountStatusID", null, null, "AccountStatusName", null, null, "AccountStatusSiteID", null, null);


        /// <summary>
        /// Starts with no column values, to be filled through properties or SetValue.
        /// </summary>
        public AccountStatusInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Fills the object from a row of the status table.
        /// </summary>
        public AccountStatusInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// Display name of the status.
        /// </summary>
        public virtual string AccountStatusDisplayName
        {
            // The display name is read with an empty-string default. The column name must match
            // the stored column exactly.
            get { return GetStringValue("AccountStatusDisplayName", ""); }
            set { SetValue("AccountStatusDisplayName", value); }
        }
    }
}

/*
 * Presents one row of the public status table as typed properties. Each property's getter and
 * setter pass the same column literal to the AbstractInfo value methods. TYPEINFO ties the public
 * status provider type and OBJECT_TYPE to the ID, last-modified, GUID, name, display-name and site
 * columns. The empty constructor and the DataRow constructor both pass TYPEINFO to the base, and
 * the latter also passes the row. The assembly-level attribute registers the class under
 * OBJECT_TYPE.
 */
using System;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.Ecommerce;

[assembly: RegisterObjectType(typeof(PublicStatusInfo), PublicStatusInfo.OBJECT_TYPE)]

namespace CMS.Ecommerce
{
    /// <summary>
    /// Public status of products (table COM_PublicStatus).
    /// </summary>
    [Serializable]
    public class PublicStatusInfo : AbstractInfo<PublicStatusInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "ecommerce.publicstatus";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(CMS.CMSEcommerce.PublicStatusInfoProvider), OBJECT_TYPE, "ecommerce.publicstatus", "PublicStatusID", "PublicStatusLastModified", "PublicStatusGUID", "PublicStatusName", "PublicStatusDisplayName", null, "PublicStatusSiteID", null, null);


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public PublicStatusInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the object from the row.
        /// </summary>
        public PublicStatusInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// PublicStatusID.
        /// </summary>
        public virtual int PublicStatusID
        {
            // The ID column, also named in TYPEINFO. The default given is 0, which no positive key
            // value uses.
            get { return GetIntegerValue("PublicStatusID", 0); }
            set { SetValue("PublicStatusID", value); }
        }


        /// <summary>
        /// PublicStatusName.
        /// </summary>
        public virtual string PublicStatusName
        {
            // TYPEINFO's name slot refers to this same column, and an empty string is the default.
            get { return GetStringValue("PublicStatusName", ""); }
            set { SetValue("PublicStatusName", value); }
        }


        /// <summary>
        /// PublicStatusDisplayName.
        /// </summary>
        public virtual string PublicStatusDisplayName
        {
            // This column fills the display-name slot of TYPEINFO, and "" is the default.
            get { return GetStringValue("PublicStatusDisplayName", ""); }
            set { SetValue("PublicStatusDisplayName", value); }
        }


        /// <summary>
        /// PublicStatusEnabled.
        /// </summary>
        public virtual bool PublicStatusEnabled
        {
            // false is given as the default for this flag.
            get { return GetBooleanValue("PublicStatusEnabled", false); }
            set { SetValue("PublicStatusEnabled", value); }
        }


        /// <summary>
        /// PublicStatusGUID.
        /// </summary>
        public virtual Guid PublicStatusGUID
        {
            // Guid.Empty is the default, so an unset GUID is compared against that value.
            get { return GetGuidValue("PublicStatusGUID", Guid.Empty); }
            set { SetValue("PublicStatusGUID", value); }
        }


        /// <summary>
        /// PublicStatusLastModified.
        /// </summary>
        public virtual DateTime PublicStatusLastModified
        {
            // DateTimeHelper.ZERO_TIME is the default, and TYPEINFO names this column as the
            // timestamp.
            get { return GetDateTimeValue("PublicStatusLastModified", DateTimeHelper.ZERO_TIME); }
            set { SetValue("PublicStatusLastModified", value); }
        }


        /// <summary>
        /// PublicStatusSiteID.
        /// </summary>
        public virtual int PublicStatusSiteID
        {
            // This column is also named in TYPEINFO, with 0 given as the default.
            get { return GetIntegerValue("PublicStatusSiteID", 0); }
            set { SetValue("PublicStatusSiteID", value); }
        }
    }
}

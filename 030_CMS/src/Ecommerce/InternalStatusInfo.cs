/*
 * Wraps one row of the internal status table in a typed object whose properties each read or write
 * one named column through the value accessors inherited from AbstractInfo. TYPEINFO describes the
 * type to the base class: the provider type, the object type, and which columns hold the ID,
 * last-modified time, GUID, names and site ID. Both constructors hand TYPEINFO to the base, and
 * the DataRow overload also hands over the row the getters then read. The assembly attribute
 * registers the class under OBJECT_TYPE, and TYPEINFO repeats that value as a literal, so the two
 * must change together.
 */
using System;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.Ecommerce;

[assembly: RegisterObjectType(typeof(InternalStatusInfo), InternalStatusInfo.OBJECT_TYPE)]

namespace CMS.Ecommerce
{
    /// <summary>
    /// Internal status of products (table COM_InternalStatus).
    /// </summary>
    [Serializable]
    public class InternalStatusInfo : AbstractInfo<InternalStatusInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "ecommerce.internalstatus";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(CMS.CMSEcommerce.InternalStatusInfoProvider), OBJECT_TYPE, "ecommerce.internalstatus", "InternalStatusID", "InternalStatusLastModified", "InternalStatusGUID", "InternalStatusName", "InternalStatusDisplayName", null, "InternalStatusSiteID", null, null);


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public InternalStatusInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the object from the row.
        /// </summary>
        public InternalStatusInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// InternalStatusID.
        /// </summary>
        public virtual int InternalStatusID
        {
            // The getter and setter share the column string "InternalStatusID", which TYPEINFO
            // also names. Renaming it in only one of these places separates the property from the
            // type description.
            get { return GetIntegerValue("InternalStatusID", 0); }
            set { SetValue("InternalStatusID", value); }
        }


        /// <summary>
        /// InternalStatusName.
        /// </summary>
        public virtual string InternalStatusName
        {
            // The default given here is an empty string rather than null, so callers can use the
            // result without a null check.
            get { return GetStringValue("InternalStatusName", ""); }
            set { SetValue("InternalStatusName", value); }
        }


        /// <summary>
        /// InternalStatusDisplayName.
        /// </summary>
        public virtual string InternalStatusDisplayName
        {
            // The same column name is listed in TYPEINFO in the slot after InternalStatusName.
            get { return GetStringValue("InternalStatusDisplayName", ""); }
            set { SetValue("InternalStatusDisplayName", value); }
        }


        /// <summary>
        /// InternalStatusEnabled.
        /// </summary>
        public virtual bool InternalStatusEnabled
        {
            // The default given to GetBooleanValue is false.
            get { return GetBooleanValue("InternalStatusEnabled", false); }
            set { SetValue("InternalStatusEnabled", value); }
        }


        /// <summary>
        /// InternalStatusGUID.
        /// </summary>
        public virtual Guid InternalStatusGUID
        {
            // The default given is Guid.Empty, so code that tests for an unset GUID should compare
            // with that value.
            get { return GetGuidValue("InternalStatusGUID", Guid.Empty); }
            set { SetValue("InternalStatusGUID", value); }
        }


        /// <summary>
        /// InternalStatusLastModified.
        /// </summary>
        public virtual DateTime InternalStatusLastModified
        {
            // The default given is DateTimeHelper.ZERO_TIME, so checks for an unset time should
            // compare with that constant rather than with a literal date.
            get { return GetDateTimeValue("InternalStatusLastModified", DateTimeHelper.ZERO_TIME); }
            set { SetValue("InternalStatusLastModified", value); }
        }


        /// <summary>
        /// InternalStatusSiteID.
        /// </summary>
        public virtual int InternalStatusSiteID
        {
            // This column is also named in TYPEINFO, and 0 is the default given.
            get { return GetIntegerValue("InternalStatusSiteID", 0); }
            set { SetValue("InternalStatusSiteID", value); }
        }
    }
}

/*
 * Exposes one row of the supplier table as typed properties. Each property passes a fixed column
 * literal and a default to the inherited AbstractInfo getters and the same literal to SetValue.
 * TYPEINFO names the supplier provider type, OBJECT_TYPE and the ID, last-modified, GUID, name,
 * display-name and site columns. The parameterless constructor starts with only TYPEINFO, while
 * the DataRow one also hands the base a row to read. The assembly attribute registers the class
 * under OBJECT_TYPE.
 */
using System;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.Ecommerce;

[assembly: RegisterObjectType(typeof(SupplierInfo), SupplierInfo.OBJECT_TYPE)]

namespace CMS.Ecommerce
{
    /// <summary>
    /// Supplier of products (table COM_Supplier).
    /// </summary>
    [Serializable]
    public class SupplierInfo : AbstractInfo<SupplierInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "ecommerce.supplier";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(CMS.CMSEcommerce.SupplierInfoProvider), OBJECT_TYPE, "ecommerce.supplier", "SupplierID", "SupplierLastModified", "SupplierGUID", "SupplierName", "SupplierDisplayName", null, "SupplierSiteID", null, null);


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public SupplierInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the object from the row.
        /// </summary>
        public SupplierInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// SupplierID.
        /// </summary>
        public virtual int SupplierID
        {
            // This literal also appears in TYPEINFO, so a rename must reach both.
            get { return GetIntegerValue("SupplierID", 0); }
            set { SetValue("SupplierID", value); }
        }


        /// <summary>
        /// SupplierName.
        /// </summary>
        public virtual string SupplierName
        {
            // TYPEINFO names this column in its name slot, and "" is the default.
            get { return GetStringValue("SupplierName", ""); }
            set { SetValue("SupplierName", value); }
        }


        /// <summary>
        /// SupplierDisplayName.
        /// </summary>
        public virtual string SupplierDisplayName
        {
            // This column fills the display-name slot of TYPEINFO, with an empty string as the
            // default.
            get { return GetStringValue("SupplierDisplayName", ""); }
            set { SetValue("SupplierDisplayName", value); }
        }


        /// <summary>
        /// SupplierEnabled.
        /// </summary>
        public virtual bool SupplierEnabled
        {
            // false is the default handed to GetBooleanValue.
            get { return GetBooleanValue("SupplierEnabled", false); }
            set { SetValue("SupplierEnabled", value); }
        }


        /// <summary>
        /// SupplierGUID.
        /// </summary>
        public virtual Guid SupplierGUID
        {
            // Guid.Empty is the default, and TYPEINFO names this as the GUID column.
            get { return GetGuidValue("SupplierGUID", Guid.Empty); }
            set { SetValue("SupplierGUID", value); }
        }


        /// <summary>
        /// SupplierLastModified.
        /// </summary>
        public virtual DateTime SupplierLastModified
        {
            // DateTimeHelper.ZERO_TIME is the default, and TYPEINFO names this column as the
            // timestamp.
            get { return GetDateTimeValue("SupplierLastModified", DateTimeHelper.ZERO_TIME); }
            set { SetValue("SupplierLastModified", value); }
        }


        /// <summary>
        /// SupplierSiteID.
        /// </summary>
        public virtual int SupplierSiteID
        {
            // TYPEINFO names this as the site column, and 0 is the default given.
            get { return GetIntegerValue("SupplierSiteID", 0); }
            set { SetValue("SupplierSiteID", value); }
        }
    }
}

/*
 * Exposes one row of the manufacturer table as typed properties, each bound to a column name that
 * the getter and setter both pass to the inherited AbstractInfo accessors. TYPEINFO pairs the
 * manufacturer provider type and object type with the columns used for the ID, last-modified time,
 * GUID, code name, display name and site. The parameterless constructor starts with only TYPEINFO,
 * and the DataRow constructor also gives the base the row to read. The assembly attribute
 * registers the class under OBJECT_TYPE, whose value TYPEINFO spells out a second time.
 */
using System;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.Ecommerce;

[assembly: RegisterObjectType(typeof(ManufacturerInfo), ManufacturerInfo.OBJECT_TYPE)]

namespace CMS.Ecommerce
{
    /// <summary>
    /// Manufacturer of products (table COM_Manufacturer).
    /// </summary>
    [Serializable]
    public class ManufacturerInfo : AbstractInfo<ManufacturerInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "ecommerce.manufacturer";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(CMS.CMSEcommerce.ManufacturerInfoProvider), OBJECT_TYPE, "ecommerce.manufacturer", "ManufacturerID", "ManufacturerLastModified", "ManufacturerGUID", "ManufacturerName", "ManufacturerDisplayName", null, "ManufacturerSiteID", null, null);


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public ManufacturerInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the object from the row.
        /// </summary>
        public ManufacturerInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// ManufacturerID.
        /// </summary>
        public virtual int ManufacturerID
        {
            // The getter and setter use the same literal that TYPEINFO names, so any rename has to
            // be made in all three places.
            get { return GetIntegerValue("ManufacturerID", 0); }
            set { SetValue("ManufacturerID", value); }
        }


        /// <summary>
        /// ManufacturerName.
        /// </summary>
        public virtual string ManufacturerName
        {
            // Returns "" as the default; this is the column listed in TYPEINFO after the GUID
            // column.
            get { return GetStringValue("ManufacturerName", ""); }
            set { SetValue("ManufacturerName", value); }
        }


        /// <summary>
        /// ManufacturerDisplayName.
        /// </summary>
        public virtual string ManufacturerDisplayName
        {
            // The display-name column, with an empty string given as the default.
            get { return GetStringValue("ManufacturerDisplayName", ""); }
            set { SetValue("ManufacturerDisplayName", value); }
        }


        /// <summary>
        /// ManufacturerEnabled.
        /// </summary>
        public virtual bool ManufacturerEnabled
        {
            // The default given is false; nothing in this class reads the flag.
            get { return GetBooleanValue("ManufacturerEnabled", false); }
            set { SetValue("ManufacturerEnabled", value); }
        }


        /// <summary>
        /// ManufacturerGUID.
        /// </summary>
        public virtual Guid ManufacturerGUID
        {
            // The default given is Guid.Empty, and TYPEINFO names this column in its GUID slot.
            get { return GetGuidValue("ManufacturerGUID", Guid.Empty); }
            set { SetValue("ManufacturerGUID", value); }
        }


        /// <summary>
        /// ManufacturerLastModified.
        /// </summary>
        public virtual DateTime ManufacturerLastModified
        {
            // The default given is DateTimeHelper.ZERO_TIME; this is the column TYPEINFO lists
            // right after the ID.
            get { return GetDateTimeValue("ManufacturerLastModified", DateTimeHelper.ZERO_TIME); }
            set { SetValue("ManufacturerLastModified", value); }
        }


        /// <summary>
        /// ManufacturerSiteID.
        /// </summary>
        public virtual int ManufacturerSiteID
        {
            // An integer column that TYPEINFO also names, with 0 as the default.
            get { return GetIntegerValue("ManufacturerSiteID", 0); }
            set { SetValue("ManufacturerSiteID", value); }
        }
    }
}

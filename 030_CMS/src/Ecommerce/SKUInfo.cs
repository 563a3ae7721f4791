/*
 * Represents one product row of the SKU table as typed properties over its columns, read and
 * written through the AbstractInfo accessors with a fixed default for each type. TYPEINFO differs
 * from the other info types in these files: its name slot is null and SKUName fills the
 * display-name slot. The row holds integer references to departments, manufacturers, statuses,
 * suppliers and option categories, plus price, stock and size values as doubles and integers. It
 * only stores these numbers and never loads or checks the referenced records. SKUCustomData is the
 * one property that is not a plain column accessor. It builds a ContainerCustomData from the
 * SKUCustomData text column on first access and caches it in a field that serialization skips.
 */
using System;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.Ecommerce;

[assembly: RegisterObjectType(typeof(SKUInfo), SKUInfo.OBJECT_TYPE)]

namespace CMS.Ecommerce
{
    /// <summary>
    /// Product (stock keeping unit) of the store (table COM_SKU).
    /// </summary>
    [Serializable]
    public class SKUInfo : AbstractInfo<SKUInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "ecommerce.sku";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(CMS.CMSEcommerce.SKUInfoProvider), OBJECT_TYPE, "ecommerce.sku", "SKUID", "SKULastModified", "SKUGUID", null, "SKUName", null, "SKUSiteID", null, null);


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public SKUInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the object from the row.
        /// </summary>
        public SKUInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// SKUID.
        /// </summary>
        public virtual int SKUID
        {
            // The key column that TYPEINFO also names. The getter and setter must keep using this
            // exact literal.
            get { return GetIntegerValue("SKUID", 0); }
            set { SetValue("SKUID", value); }
        }


        /// <summary>
        /// SKUNumber.
        /// </summary>
        public virtual string SKUNumber
        {
            // A free-text number column that TYPEINFO does not list. An empty string is the
            // default.
            get { return GetStringValue("SKUNumber", ""); }
            set { SetValue("SKUNumber", value); }
        }


        /// <summary>
        /// SKUName.
        /// </summary>
        public virtual string SKUName
        {
            // TYPEINFO passes SKUName in the display-name slot and null in the name slot, so this
            // class has no separate code-name column.
            get { return GetStringValue("SKUName", ""); }
            set { SetValue("SKUName", value); }
        }


        /// <summary>
        /// SKUDescription.
        /// </summary>
        public virtual string SKUDescription
        {
            // The default given is an empty string; the class does not format or limit the text.
            get { return GetStringValue("SKUDescription", ""); }
            set { SetValue("SKUDescription", value); }
        }


        /// <summary>
        /// SKUPrice.
        /// </summary>
        public virtual double SKUPrice
        {
            // The price is held as a double, so arithmetic on it follows binary floating-point
            // rounding, and 0 is the default given.
            get { return GetDoubleValue("SKUPrice", 0); }
            set { SetValue("SKUPrice", value); }
        }


        /// <summary>
        /// SKUEnabled.
        /// </summary>
        public virtual bool SKUEnabled
        {
            // false is the default given to GetBooleanValue.
            get { return GetBooleanValue("SKUEnabled", false); }
            set { SetValue("SKUEnabled", value); }
        }


        /// <summary>
        /// SKUDepartmentID.
        /// </summary>
        public virtual int SKUDepartmentID
        {
            // These reference columns hold plain integers with 0 as the default, and the class
            // never loads or checks the record they point to.
            get { return GetIntegerValue("SKUDepartmentID", 0); }
            set { SetValue("SKUDepartmentID", value); }
        }


        /// <summary>
        /// SKUManufacturerID.
        /// </summary>
        public virtual int SKUManufacturerID
        {
            get { return GetIntegerValue("SKUManufacturerID", 0); }
            set { SetValue("SKUManufacturerID", value); }
        }


        /// <summary>
        /// SKUInternalStatusID.
        /// </summary>
        public virtual int SKUInternalStatusID
        {
            // The internal-status and public-status IDs are two separate columns, each defaulting
            // to 0.
            get { return GetIntegerValue("SKUInternalStatusID", 0); }
            set { SetValue("SKUInternalStatusID", value); }
        }


        /// <summary>
        /// SKUPublicStatusID.
        /// </summary>
        public virtual int SKUPublicStatusID
        {
            get { return GetIntegerValue("SKUPublicStatusID", 0); }
            set { SetValue("SKUPublicStatusID", value); }
        }


        /// <summary>
        /// SKUSupplierID.
        /// </summary>
        public virtual int SKUSupplierID
        {
            get { return GetIntegerValue("SKUSupplierID", 0); }
            set { SetValue("SKUSupplierID", value); }
        }


        /// <summary>
        /// SKUAvailableInDays.
        /// </summary>
        public virtual int SKUAvailableInDays
        {
            // An integer count with 0 as the default. The class sets no upper or lower bound.
            get { return GetIntegerValue("SKUAvailableInDays", 0); }
            set { SetValue("SKUAvailableInDays", value); }
        }


        /// <summary>
        /// SKUGUID.
        /// </summary>
        public virtual Guid SKUGUID
        {
            // Guid.Empty is the default, and TYPEINFO names this column in its GUID slot.
            get { return GetGuidValue("SKUGUID", Guid.Empty); }
            set { SetValue("SKUGUID", value); }
        }


        /// <summary>
        /// SKUImagePath.
        /// </summary>
        public virtual string SKUImagePath
        {
            // The path is stored as given, with "" as the default; the class does not resolve it
            // or check that it exists.
            get { return GetStringValue("SKUImagePath", ""); }
            set { SetValue("SKUImagePath", value); }
        }


        /// <summary>
        /// SKUWeight.
        /// </summary>
        public virtual double SKUWeight
        {
            // Weight and the three dimension columns that follow are doubles, each with 0 as the
            // default, and no unit is fixed here.
            get { return GetDoubleValue("SKUWeight", 0); }
            set { SetValue("SKUWeight", value); }
        }


        /// <summary>
        /// SKUWidth.
        /// </summary>
        public virtual double SKUWidth
        {
            get { return GetDoubleValue("SKUWidth", 0); }
            set { SetValue("SKUWidth", value); }
        }


        /// <summary>
        /// SKUDepth.
        /// </summary>
        public virtual double SKUDepth
        {
            get { return GetDoubleValue("SKUDepth", 0); }
            set { SetValue("SKUDepth", value); }
        }


        /// <summary>
        /// SKUHeight.
        /// </summary>
        public virtual double SKUHeight
        {
            get { return GetDoubleValue("SKUHeight", 0); }
            set { SetValue("SKUHeight", value); }
        }


        /// <summary>
        /// SKUAvailableItems.
        /// </summary>
        public virtual int SKUAvailableItems
        {
            // The stock count, with 0 as the default. Nothing here decrements it or compares it
            // with SKUSellOnlyAvailable.
            get { return GetIntegerValue("SKUAvailableItems", 0); }
            set { SetValue("SKUAvailableItems", value); }
        }


        /// <summary>
        /// SKUSellOnlyAvailable.
        /// </summary>
        public virtual bool SKUSellOnlyAvailable
        {
            // false is the default, so an unset value does not restrict selling to available
            // items.
            get { return GetBooleanValue("SKUSellOnlyAvailable", false); }
            set { SetValue("SKUSellOnlyAvailable", value); }
        }


        /// <summary>
        /// Custom data of the object, kept in the column SKUCustomData.
        /// </summary>
        public virtual ContainerCustomData SKUCustomData
        {
            // Read-only property: callers change the returned container rather than replacing it.
            get
            {
                // The container is built only on first access. Every later call returns the same
                // instance and does not reread the SKUCustomData column.
                if (mSKUCustomData == null)
                {
                    mSKUCustomData = new ContainerCustomData();
                    // The text that GetStringValue returns for the column, or "" if it gives the
                    // default, is loaded into the new container.
                    mSKUCustomData.LoadData(GetStringValue("SKUCustomData", ""));
                }
                return mSKUCustomData;
            }
        }


        /// <summary>
        /// Kept out of serialization, so after deserialization the field is null and the next
        /// access rebuilds the container from the stored column text.
        /// </summary>
        [NonSerialized]
        private ContainerCustomData mSKUCustomData;


        /// <summary>
        /// SKUOptionCategoryID.
        /// </summary>
        public virtual int SKUOptionCategoryID
        {
            // An integer reference defaulting to 0, stored here without checking the category it
            // names.
            get { return GetIntegerValue("SKUOptionCategoryID", 0); }
            set { SetValue("SKUOptionCategoryID", value); }
        }


        /// <summary>
        /// SKUOrder.
        /// </summary>
        public virtual int SKUOrder
        {
            // A plain integer with 0 as the default. The class assigns no ordering and checks
            // nothing for duplicates.
            get { return GetIntegerValue("SKUOrder", 0); }
            set { SetValue("SKUOrder", value); }
        }


        /// <summary>
        /// SKULastModified.
        /// </summary>
        public virtual DateTime SKULastModified
        {
            // The timestamp column named in TYPEINFO, with DateTimeHelper.ZERO_TIME as the
            // default.
            get { return GetDateTimeValue("SKULastModified", DateTimeHelper.ZERO_TIME); }
            set { SetValue("SKULastModified", value); }
        }


        /// <summary>
        /// SKUCreated.
        /// </summary>
        public virtual DateTime SKUCreated
        {
            // Unlike SKULastModified, this column is absent from TYPEINFO, and the class never
            // sets it automatically.
            get { return GetDateTimeValue("SKUCreated", DateTimeHelper.ZERO_TIME); }
            set { SetValue("SKUCreated", value); }
        }


        /// <summary>
        /// SKUSiteID.
        /// </summary>
        public virtual int SKUSiteID
        {
            // TYPEINFO names this as the site column, and 0 is the default given.
            get { return GetIntegerValue("SKUSiteID", 0); }
            set { SetValue("SKUSiteID", value); }
        }
    }
}

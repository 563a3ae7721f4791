/*
 * Holds one volume-discount record as an object whose properties each read and write a column of
 * the same name through the AbstractInfo getters and SetValue. TYPEINFO ties the object type to
 * VolumeDiscountInfoProvider and names the VolumeDiscountID, VolumeDiscountLastModified and
 * VolumeDiscountGUID columns. The assembly attribute registers the class under OBJECT_TYPE. The
 * DataRow constructor fills the object from a query row, and the parameterless one starts it
 * empty.
 */
using System;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.Ecommerce;

[assembly: RegisterObjectType(typeof(VolumeDiscountInfo), VolumeDiscountInfo.OBJECT_TYPE)]

namespace CMS.Ecommerce
{
    /// <summary>
    /// Discount of a product from VolumeDiscountMinCount units on (table COM_VolumeDiscount).
    /// </summary>
    [Serializable]
    public class VolumeDiscountInfo : AbstractInfo<VolumeDiscountInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "ecommerce.volumediscount";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(CMS.CMSEcommerce.VolumeDiscountInfoProvider), OBJECT_TYPE, "ecommerce.volumediscount", "VolumeDiscountID", "VolumeDiscountLastModified", "VolumeDiscountGUID", null, null, null, null, null, null);


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public VolumeDiscountInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the object from the row.
        /// </summary>
        public VolumeDiscountInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// VolumeDiscountID.
        /// </summary>
        public virtual int VolumeDiscountID
        {
            // The column name must be spelled exactly as the ID column in TYPEINFO, because both
            // refer to the same stored value.
            get { return GetIntegerValue("VolumeDiscountID", 0); }
            // SetValue writes the same named column the getter reads, so renaming only one side
            // would split them into two different values.
            set { SetValue("VolumeDiscountID", value); }
        }


        /// <summary>
        /// VolumeDiscountSKUID.
        /// </summary>
        public virtual int VolumeDiscountSKUID
        {
            // Identifies the product (SKU) the discount belongs to and is read with 0 as the
            // default.
            get { return GetIntegerValue("VolumeDiscountSKUID", 0); }
            set { SetValue("VolumeDiscountSKUID", value); }
        }


        /// <summary>
        /// VolumeDiscountMinCount.
        /// </summary>
        public virtual int VolumeDiscountMinCount
        {
            // Going by the class summary, the discount holds from this many units on: a stored 3
            // covers orders of 3 units or more.
            get { return GetIntegerValue("VolumeDiscountMinCount", 0); }
            set { SetValue("VolumeDiscountMinCount", value); }
        }


        /// <summary>
        /// VolumeDiscountValue.
        /// </summary>
        public virtual double VolumeDiscountValue
        {
            // The amount is read as a double, and VolumeDiscountIsFlatValue tells how it is meant.
            // Nothing in this class applies the amount to a price.
            get { return GetDoubleValue("VolumeDiscountValue", 0); }
            set { SetValue("VolumeDiscountValue", value); }
        }


        /// <summary>
        /// VolumeDiscountIsFlatValue.
        /// </summary>
        public virtual bool VolumeDiscountIsFlatValue
        {
            // False is the default handed to the getter for this flag.
            get { return GetBooleanValue("VolumeDiscountIsFlatValue", false); }
            set { SetValue("VolumeDiscountIsFlatValue", value); }
        }


        /// <summary>
        /// VolumeDiscountGUID.
        /// </summary>
        public virtual Guid VolumeDiscountGUID
        {
            // TYPEINFO names this as the GUID column, and Guid.Empty is the getter's default.
            get { return GetGuidValue("VolumeDiscountGUID", Guid.Empty); }
            set { SetValue("VolumeDiscountGUID", value); }
        }


        /// <summary>
        /// VolumeDiscountLastModified.
        /// </summary>
        public virtual DateTime VolumeDiscountLastModified
        {
            // TYPEINFO names this as the last-modified column, and DateTimeHelper.ZERO_TIME is the
            // getter's default.
            get { return GetDateTimeValue("VolumeDiscountLastModified", DateTimeHelper.ZERO_TIME); }
            set { SetValue("VolumeDiscountLastModified", value); }
        }
    }
}

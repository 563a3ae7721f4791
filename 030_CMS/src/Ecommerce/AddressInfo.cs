/*
 * Maps one address row to typed properties, each reading and writing the column of the same name
 * through the base class's Get…Value and SetValue calls, with a fallback given on every read. The
 * assembly attribute registers the class under OBJECT_TYPE. Both constructors pass TYPEINFO to the
 * base, so an empty object and one loaded from a DataRow share the provider type and the column
 * names listed there. Billing, shipping and company are separate boolean columns, so one address
 * can carry more than one role.
 */
using System;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.Ecommerce;

[assembly: RegisterObjectType(typeof(AddressInfo), AddressInfo.OBJECT_TYPE)]

namespace CMS.Ecommerce
{
    /// <summary>
    /// Billing, shipping or company address of a customer (table COM_Address).
    /// </summary>
    [Serializable]
    public class AddressInfo : AbstractInfo<AddressInfo>, IAddress
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "ecommerce.address";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(CMS.CMSEcommerce.AddressInfoProvider), OBJECT_TYPE, "ecommerce.address", "AddressID", "AddressLastModified", "AddressGUID", null, "AddressName", null, null, null, null);


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public AddressInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the object from the row.
        /// </summary>
        public AddressInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// AddressID.
        /// </summary>
        public virtual int AddressID
        {
            // 0 is the read fallback when no ID is stored.
            get { return GetIntegerValue("AddressID", 0); }
            // The string is the only link between property and column, so getter and setter must
            // use the same name.
            set { SetValue("AddressID", value); }
        }


        /// <summary>
        /// AddressName.
        /// </summary>
        public virtual string AddressName
        {
            // Reads with "" as the fallback, as do the other text properties.
            get { return GetStringValue("AddressName", ""); }
            set { SetValue("AddressName", value); }
        }


        /// <summary>
        /// AddressLine1.
        /// </summary>
        public virtual string AddressLine1
        {
            get { return GetStringValue("AddressLine1", ""); }
            set { SetValue("AddressLine1", value); }
        }


        /// <summary>
        /// AddressLine2.
        /// </summary>
        public virtual string AddressLine2
        {
            get { return GetStringValue("AddressLine2", ""); }
            set { SetValue("AddressLine2", value); }
        }


        /// <summary>
        /// AddressCity.
        /// </summary>
        public virtual string AddressCity
        {
            get { return GetStringValue("AddressCity", ""); }
            set { SetValue("AddressCity", value); }
        }


        /// <summary>
        /// AddressZip.
        /// </summary>
        public virtual string AddressZip
        {
            get { return GetStringValue("AddressZip", ""); }
            set { SetValue("AddressZip", value); }
        }


        /// <summary>
        /// AddressPhone.
        /// </summary>
        public virtual string AddressPhone
        {
            get { return GetStringValue("AddressPhone", ""); }
            set { SetValue("AddressPhone", value); }
        }


        /// <summary>
        /// AddressCustomerID.
        /// </summary>
        public virtual int AddressCustomerID
        {
            // ID of the customer the address belongs to; 0 is the fallback when none is stored.
            get { return GetIntegerValue("AddressCustomerID", 0); }
            set { SetValue("AddressCustomerID", value); }
        }


        /// <summary>
        /// AddressCountryID.
        /// </summary>
        public virtual int AddressCountryID
        {
            // Country and state are stored as IDs, with 0 as the read fallback.
            get { return GetIntegerValue("AddressCountryID", 0); }
            set { SetValue("AddressCountryID", value); }
        }


        /// <summary>
        /// AddressStateID.
        /// </summary>
        public virtual int AddressStateID
        {
            get { return GetIntegerValue("AddressStateID", 0); }
            set { SetValue("AddressStateID", value); }
        }


        /// <summary>
        /// AddressIsBilling.
        /// </summary>
        public virtual bool AddressIsBilling
        {
            // The role flags read false when no value is stored.
            get { return GetBooleanValue("AddressIsBilling", false); }
            set { SetValue("AddressIsBilling", value); }
        }


        /// <summary>
        /// AddressEnabled.
        /// </summary>
        public virtual bool AddressEnabled
        {
            // Read fallback is false, like the role flags.
            get { return GetBooleanValue("AddressEnabled", false); }
            set { SetValue("AddressEnabled", value); }
        }


        /// <summary>
        /// AddressPersonalName.
        /// </summary>
        public virtual string AddressPersonalName
        {
            // Text column separate from AddressName, which is the one TYPEINFO lists.
            get { return GetStringValue("AddressPersonalName", ""); }
            set { SetValue("AddressPersonalName", value); }
        }


        /// <summary>
        /// AddressIsShipping.
        /// </summary>
        public virtual bool AddressIsShipping
        {
            // Independent of AddressIsBilling; both may be true at once.
            get { return GetBooleanValue("AddressIsShipping", false); }
            set { SetValue("AddressIsShipping", value); }
        }


        /// <summary>
        /// AddressIsCompany.
        /// </summary>
        public virtual bool AddressIsCompany
        {
            get { return GetBooleanValue("AddressIsCompany", false); }
            set { SetValue("AddressIsCompany", value); }
        }


        /// <summary>
        /// AddressGUID.
        /// </summary>
        public virtual Guid AddressGUID
        {
            // Guid.Empty is the fallback for an address with no GUID stored.
            get { return GetGuidValue("AddressGUID", Guid.Empty); }
            set { SetValue("AddressGUID", value); }
        }


        /// <summary>
        /// AddressLastModified.
        /// </summary>
        public virtual DateTime AddressLastModified
        {
            // DateTimeHelper.ZERO_TIME is the fallback when no modification time is stored;
            // TYPEINFO also names this column.
            get { return GetDateTimeValue("AddressLastModified", DateTimeHelper.ZERO_TIME); }
            set { SetValue("AddressLastModified", value); }
        }
    }
}

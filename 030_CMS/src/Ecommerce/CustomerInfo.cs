/*
 * Maps one customer row to typed properties that read and write same-named columns through the
 * base class, each read passing its own fallback: "" for text, 0 for IDs, false for flags, and
 * Guid.Empty or DateTimeHelper.ZERO_TIME for the GUID and the dates. The assembly attribute
 * registers the class under OBJECT_TYPE. Both constructors pass TYPEINFO to the base, which lists
 * CustomerLastName and CustomerSiteID among its columns. The links to the user, currency, shipping
 * and payment options, country and state are held only as integer IDs, not as loaded objects.
 */
using System;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.Ecommerce;

[assembly: RegisterObjectType(typeof(CustomerInfo), CustomerInfo.OBJECT_TYPE)]

namespace CMS.Ecommerce
{
    /// <summary>
    /// Customer of the store, registered (CustomerUserID) or anonymous (table COM_Customer).
    /// </summary>
    [Serializable]
    public class CustomerInfo : AbstractInfo<CustomerInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "ecommerce.customer";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(CMS.CMSEcommerce.CustomerInfoProvider), OBJECT_TYPE, "ecommerce.customer", "CustomerID", "CustomerLastModified", "CustomerGUID", null, "CustomerLastName", null, "CustomerSiteID", null, null);


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public CustomerInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the object from the row.
        /// </summary>
        public CustomerInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// CustomerID.
        /// </summary>
        public virtual int CustomerID
        {
            // 0 is the read fallback when no ID is stored.
            get { return GetIntegerValue("CustomerID", 0); }
            set { SetValue("CustomerID", value); }
        }


        /// <summary>
        /// CustomerFirstName.
        /// </summary>
        public virtual string CustomerFirstName
        {
            get { return GetStringValue("CustomerFirstName", ""); }
            set { SetValue("CustomerFirstName", value); }
        }


        /// <summary>
        /// CustomerLastName.
        /// </summary>
        public virtual string CustomerLastName
        {
            // Listed in TYPEINFO, unlike CustomerFirstName.
            get { return GetStringValue("CustomerLastName", ""); }
            set { SetValue("CustomerLastName", value); }
        }


        /// <summary>
        /// CustomerEmail.
        /// </summary>
        public virtual string CustomerEmail
        {
            // Plain text; nothing in this class checks its format.
            get { return GetStringValue("CustomerEmail", ""); }
            set { SetValue("CustomerEmail", value); }
        }


        /// <summary>
        /// CustomerPhone.
        /// </summary>
        public virtual string CustomerPhone
        {
            get { return GetStringValue("CustomerPhone", ""); }
            set { SetValue("CustomerPhone", value); }
        }


        /// <summary>
        /// CustomerFax.
        /// </summary>
        public virtual string CustomerFax
        {
            get { return GetStringValue("CustomerFax", ""); }
            set { SetValue("CustomerFax", value); }
        }


        /// <summary>
        /// CustomerCompany.
        /// </summary>
        public virtual string CustomerCompany
        {
            get { return GetStringValue("CustomerCompany", ""); }
            set { SetValue("CustomerCompany", value); }
        }


        /// <summary>
        /// CustomerUserID.
        /// </summary>
        public virtual int CustomerUserID
        {
            // ID of the linked user, read as 0 when none is stored.
            get { return GetIntegerValue("CustomerUserID", 0); }
            set { SetValue("CustomerUserID", value); }
        }


        /// <summary>
        /// CustomerPreferredCurrencyID.
        /// </summary>
        public virtual int CustomerPreferredCurrencyID
        {
            // Preferences are stored as IDs only; 0 is the read fallback when none is stored.
            get { return GetIntegerValue("CustomerPreferredCurrencyID", 0); }
            set { SetValue("CustomerPreferredCurrencyID", value); }
        }


        /// <summary>
        /// CustomerPreferredShippingOptionID.
        /// </summary>
        public virtual int CustomerPreferredShippingOptionID
        {
            get { return GetIntegerValue("CustomerPreferredShippingOptionID", 0); }
            set { SetValue("CustomerPreferredShippingOptionID", value); }
        }


        /// <summary>
        /// CustomerCountryID.
        /// </summary>
        public virtual int CustomerCountryID
        {
            get { return GetIntegerValue("CustomerCountryID", 0); }
            set { SetValue("CustomerCountryID", value); }
        }


        /// <summary>
        /// CustomerEnabled.
        /// </summary>
        public virtual bool CustomerEnabled
        {
            // Read fallback is false, so a customer with no stored flag reads as disabled.
            get { return GetBooleanValue("CustomerEnabled", false); }
            set { SetValue("CustomerEnabled", value); }
        }


        /// <summary>
        /// CustomerPrefferedPaymentOptionID.
        /// </summary>
        public virtual int CustomerPrefferedPaymentOptionID
        {
            // The column name is spelled exactly as the property is, and the getter and setter
            // strings must stay identical to it.
            get { return GetIntegerValue("CustomerPrefferedPaymentOptionID", 0); }
            set { SetValue("CustomerPrefferedPaymentOptionID", value); }
        }


        /// <summary>
        /// CustomerStateID.
        /// </summary>
        public virtual int CustomerStateID
        {
            get { return GetIntegerValue("CustomerStateID", 0); }
            set { SetValue("CustomerStateID", value); }
        }


        /// <summary>
        /// CustomerGUID.
        /// </summary>
        public virtual Guid CustomerGUID
        {
            // Guid.Empty is the fallback when no GUID is stored.
            get { return GetGuidValue("CustomerGUID", Guid.Empty); }
            set { SetValue("CustomerGUID", value); }
        }


        /// <summary>
        /// CustomerTaxRegistrationID.
        /// </summary>
        public virtual string CustomerTaxRegistrationID
        {
            // Stored as text, unlike the integer ID columns.
            get { return GetStringValue("CustomerTaxRegistrationID", ""); }
            set { SetValue("CustomerTaxRegistrationID", value); }
        }


        /// <summary>
        /// CustomerOrganizationID.
        /// </summary>
        public virtual string CustomerOrganizationID
        {
            // Also text, with "" as the read fallback.
            get { return GetStringValue("CustomerOrganizationID", ""); }
            set { SetValue("CustomerOrganizationID", value); }
        }


        /// <summary>
        /// CustomerLastModified.
        /// </summary>
        public virtual DateTime CustomerLastModified
        {
            // TYPEINFO names this column; the fallback is DateTimeHelper.ZERO_TIME.
            get { return GetDateTimeValue("CustomerLastModified", DateTimeHelper.ZERO_TIME); }
            set { SetValue("CustomerLastModified", value); }
        }


        /// <summary>
        /// CustomerSiteID.
        /// </summary>
        public virtual int CustomerSiteID
        {
            // Site column named in TYPEINFO.
            get { return GetIntegerValue("CustomerSiteID", 0); }
            set { SetValue("CustomerSiteID", value); }
        }


        /// <summary>
        /// CustomerCreated.
        /// </summary>
        public virtual DateTime CustomerCreated
        {
            // Separate from CustomerLastModified; both fall back to DateTimeHelper.ZERO_TIME.
            get { return GetDateTimeValue("CustomerCreated", DateTimeHelper.ZERO_TIME); }
            set { SetValue("CustomerCreated", value); }
        }
    }
}

/*
 * Defines the stored binding between a shipping option and a tax class, held as two integer ID
 * columns. The type info names ShippingOptionID and the shipping option object type as the parent,
 * and marks the tax class as a required dependency. It also turns on event logging, cache
 * dependency touching, export logging and continuous integration for these bindings. Saving and
 * deleting an instance go through the provider. Permission checks map onto the e-commerce
 * configuration rights.
 */
using System;
using System.Data;

using CMS.Base;
using CMS.DataEngine;
using CMS.LicenseProvider;
using CMS.MacroEngine;
using CMS.Helpers;
using CMS.SiteProvider;
using CMS.FormEngine;

namespace CMS.Ecommerce
{
    /// <summary>
    /// ShippingOptionTaxClassInfo data container class.
    /// </summary>
    public class ShippingOptionTaxClassInfo : AbstractInfo<ShippingOptionTaxClassInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "ecommerce.shippingoptiontaxclass";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(ShippingOptionTaxClassInfoProvider), OBJECT_TYPE, "Ecommerce.ShippingOptionTaxClass", null, null, null, null, null, null, null, "ShippingOptionID", "ecommerce.shippingoption")
        {
            DependsOn = new System.Collections.Generic.List<ObjectDependency>()
            {
                new ObjectDependency("TaxClassID", "ecommerce.taxclass", ObjectDependencyEnum.Required),
            },
            LogEvents = true,
            TouchCacheDependencies = true,
			ModuleName = "CMS.Ecommerce",
			Feature = FeatureEnum.ECommerce,
			ImportExportSettings =
			{
				LogExport = true
			},
			ContinuousIntegrationSettings =
			{
				Enabled = true
			}
        };
        
        #region "Properties"

        /// <summary>
        /// Gets or sets the object's tax class ID.
        /// </summary>
        public virtual int TaxClassID
        {
            get
            {
                // Returns 0 when the column holds no value, so 0 means no tax class has been set.
                return GetIntegerValue("TaxClassID", 0);
            }
            set
            {
                // Only changes the column value; the binding is stored when the object is saved
                // through the provider.
                SetValue("TaxClassID", value);
            }
        }


        /// <summary>
        /// Gets or sets the shipping option ID.
        /// </summary>
        public virtual int ShippingOptionID
        {
            get
            {
                // Uses the same default of 0 as TaxClassID when no shipping option has been set.
                return GetIntegerValue("ShippingOptionID", 0);
            }
            set
            {
                SetValue("ShippingOptionID", value);
            }
        }

        #endregion

        #region "Private methods"

        /// <summary>
        /// Deleting the object through the base class ends up here, so every delete goes through
        /// the provider method.
        /// </summary>
        protected override void DeleteObject()
        {
            ShippingOptionTaxClassInfoProvider.DeleteShippingOptionTaxClassInfo(this);
        }


        /// <summary>
        /// Saving the object through the base class ends up here, so every insert or update goes
        /// through the provider method.
        /// </summary>
        protected override void SetObject()
        {
            ShippingOptionTaxClassInfoProvider.SetShippingOptionTaxClassInfo(this);
        }

        #endregion

        #region "Constructors"

        /// <summary>
        /// Constructor - Creates an empty ShippingOptionTaxClassInfo object.
        /// </summary>
        public ShippingOptionTaxClassInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Constructor - Creates a ShippingOptionTaxClassInfo object from the DataRow.
        /// </summary>
        /// <param name="dr">DataRow with the object data</param>
        public ShippingOptionTaxClassInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }

        #endregion

        /// <summary>
        /// Overridden CheckPermissions.
        /// </summary>
        /// <param name="permission">Required permission</param>
        /// <param name="siteName">Site name</param>
        /// <param name="userInfo">User info</param>
        /// <param name="exceptionOnFailure">Throw exception on failure</param>
        protected override bool CheckPermissionsInternal(PermissionsEnum permission, string siteName, IUserInfo userInfo, bool exceptionOnFailure)
        {
            switch (permission)
            {
                case PermissionsEnum.Read:
                    // Read needs only the ConfigurationRead permission, and the result does not
                    // depend on IsGlobal.
                    return ECommerceHelper.IsUserAuthorizedForPermission("ConfigurationRead", siteName, userInfo, exceptionOnFailure);

                // Create, Modify and Delete share one check that passes IsGlobal, so global and
                // site bindings can need different rights.
                case PermissionsEnum.Create:
                case PermissionsEnum.Modify:
                case PermissionsEnum.Delete:
                    return ECommerceHelper.IsUserAuthorizedToModifyConfiguration(IsGlobal, siteName, userInfo, exceptionOnFailure);

                // Any other permission falls back to the base class rules.
                default:
                    return base.CheckPermissionsInternal(permission, siteName, userInfo, exceptionOnFailure);
            }
        }
    }
}

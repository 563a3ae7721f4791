using System;
using System.Collections.Generic;
using System.Data;

using CMS;
using CMS.Base;
using CMS.Core;
using CMS.DataEngine;
using CMS.LicenseProvider;
using CMS.Ecommerce;
using CMS.EventLog;
using CMS.Helpers;
using CMS.Localization;
using CMS.Synchronization;


// Registers the custom data container
[assembly: RegisterCustomClass("ecommerce.departmenttaxclass", typeof(DepartmentTaxClassInfo))]
namespace CMS.Ecommerce
{
    /// <summary>
    /// DepartmentTaxClassInfo data container class.
    /// </summary>
    public class DepartmentTaxClassInfo : AbstractInfo<DepartmentTaxClassInfo>
    {
        #region "Type information"

        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "ecommerce.departmenttaxclass";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(DepartmentTaxClassInfoProvider), OBJECT_TYPE, "ECommerce.DepartmentTaxClass", null, null, null, null, null, null, null, "DepartmentID", "ecommerce.department")
                                                                        {
                                                                            DependsOn = new List<ObjectDependency>() 
                                                                            {
                                                                                new ObjectDependency("TaxClassID", "ecommerce.taxclass", ObjectDependencyEnum.Binding)
                                                                            },
                                                                            LogEvents = false,
                                                                            TouchCacheDependencies = true,
                                                                            ModuleName = ModuleName.ECOMMERCE,
                                                                            Feature = FeatureEnum.ECommerce,
                                                                            ImportExportSettings = { LogExport = false },
                                                                            ContinuousIntegrationSettings =
                                                                            {
                                                                                Enabled = true
                                                                            }
                                                                        };


        #endregion


        #region "Properties"

        /// <summary>
        /// Department ID.
        /// </summary>
        public virtual int DepartmentID
        {
            // Stored as 0 when no department has been assigned yet.
            get
            {
                // Returns 0 for a missing value, so 0 here means an unset binding rather than a
                // real department.
                return GetIntegerValue("DepartmentID", 0);
            }
            set
            {
                SetValue("DepartmentID", value);
            }
        }


        /// <summary>
        /// Tax class ID.
        /// </summary>
        public virtual int TaxClassID
        {
            // Stored as 0 when no tax class has been assigned yet.
            get
            {
                // As with the department, 0 signals an unset tax class.
                return GetIntegerValue("TaxClassID", 0);
            }
            set
            {
                SetValue("TaxClassID", value);
            }
        }


        #endregion


        #region "Methods"


        /// <summary>
        /// Deletes the object using appropriate provider.
        /// </summary>
        protected override void DeleteObject()
        {
            // Routes through the provider so that overrides of its Internal method also apply to
            // deletes made from the object.
            DepartmentTaxClassInfoProvider.DeleteDepartmentTaxClassInfo(this);
        }


        /// <summary>
        /// Updates the object using appropriate provider.
        /// </summary>
        protected override void SetObject()
        {
            // Saving goes through the provider for the same reason, so provider overrides are
            // honoured.
            DepartmentTaxClassInfoProvider.SetDepartmentTaxClassInfo(this);
        }


        /// <summary>
        /// Constructor - Creates an empty DepartmentTaxClassInfo object.
        /// </summary>
        public DepartmentTaxClassInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Constructor - Creates a new DepartmentTaxClassInfo object from the given DataRow.
        /// </summary>
        /// <param name="dr">DataRow with the object data</param>
        public DepartmentTaxClassInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// Checks permissions according to the given arguments.
        /// </summary>
        /// <param name="permission">Permission to check</param>
        /// <param name="siteName">Site name</param>
        /// <param name="userInfo">User info</param>
        /// <param name="exceptionOnFailure">Throw exception on failure?</param>
        /// <exception cref="PermissionCheckException">Thrown when the given permission is not allowed for current user and exception on failure is true.</exception>
        protected override bool CheckPermissionsInternal(PermissionsEnum permission, string siteName, IUserInfo userInfo, bool exceptionOnFailure)
        {
            // Reading a binding needs only configuration read rights, while every change needs
            // configuration modify rights.
            switch (permission)
            {
                case PermissionsEnum.Read:
                    // The helper throws instead of returning false when exceptionOnFailure is
                    // true.
                    return ECommerceHelper.IsUserAuthorizedForPermission("ConfigurationRead", siteName, userInfo, exceptionOnFailure);

                case PermissionsEnum.Create:
                case PermissionsEnum.Delete:
                case PermissionsEnum.Modify:
                    // Whether the object is global selects between global and site modify rights
                    // inside the helper.
                    return ECommerceHelper.IsUserAuthorizedToModifyConfiguration(IsGlobal, siteName, userInfo, exceptionOnFailure);

                default:
                    // Any other permission falls back to the default rules of the base class.
                    return base.CheckPermissionsInternal(permission, siteName, userInfo, exceptionOnFailure);
            }
        }

        #endregion
    }
}

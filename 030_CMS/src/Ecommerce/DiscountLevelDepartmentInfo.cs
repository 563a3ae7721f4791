using System.Data;

using CMS.Ecommerce;
using CMS.SettingsProvider;
using CMS.GlobalHelper;
using CMS.SiteProvider;
using CMS.Base;
using CMS.DataEngine;

namespace CMS.Ecommerce
{
    /// <summary>
    /// DiscountLevelDepartmentInfo data container class.
    /// </summary>
    public class DiscountLevelDepartmentInfo : Synchronization.SynchronizedInfo<DiscountLevelDepartmentInfo>
    {
        #region "Variables"

        /// <summary>
        /// Type information.
        /// </summary>
        public static TypeInfo TYPEINFO = new ObjectTypeInfo(typeof(DiscountLevelDepartmentInfoProvider), "ecommerce.discountleveldepartment", "ECommerce.DiscountLevelDepartment", null, null, null, null, null, null, null, "DiscountLevelID", "ecommerce.discountlevel")
        {
            ObjectDependencies = new object[,]
            { 
                { "DepartmentID", "ecommerce.department", true }
            },
            LogExport = false,
            LogEvents = false,
            TouchCacheDependencies = true,
            ModuleName = "CMS.Ecommerce",
        };

        #endregion


        #region "Properties"

        /// <summary>
        /// DepartmentID.
        /// </summary>
        public virtual int DepartmentID
        {
            // Returns 0 when the value is not set.
            get
            {
                return GetIntegerValue("DepartmentID", 0);
            }
            set
            {
                SetValue("DepartmentID", value);
            }
        }


        /// <summary>
        /// DiscountLevelID.
        /// </summary>
        public virtual int DiscountLevelID
        {
            get
            {
                return GetIntegerValue("DiscountLevelID", 0);
            }
            set
            {
                SetValue("DiscountLevelID", value);
            }
        }

        #endregion


        #region "Methods"

        /// <summary>
        /// Deletes the object using appropriate provider.
        /// </summary>
        protected override void DeleteObject()
        {
            // Delete goes through the provider, so the discount level cache is also cleared.
            DiscountLevelDepartmentInfoProvider.DeleteDiscountLevelDepartmentInfo(this);
        }


        /// <summary>
        /// Updates the object using appropriate provider.
        /// </summary>
        protected override void SetObject()
        {
            // Save goes through the provider, which also clears the discount level cache.
            DiscountLevelDepartmentInfoProvider.SetDiscountLevelDepartmentInfo(this);
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        public DiscountLevelDepartmentInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        public DiscountLevelDepartmentInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// Check user permissions.
        /// </summary>
        /// <param name="permission">Required permission.</param>
        /// <param name="siteName">Site name for which check permissions.</param>
        /// <param name="userInfo">User info.</param>
        /// <param name="exceptionOnFailure">If true, exception is thrown when user does not have specific permission</param>
        /// <returns>True if user have required permission to edit this binding.</returns>
        public override bool CheckPermissions(PermissionsEnum permission, string siteName, IUserInfo userInfo, bool exceptionOnFailure)
        {
            bool result;
            // Read needs ReadDiscounts. Create, modify and delete all use the discount level
            // modify rule, based on whether the binding is global.
            switch (permission)
            {
                case PermissionsEnum.Read:
                    return ECommerceHelper.IsUserAuthorizedForPermission("ReadDiscounts", siteName, (UserInfo)userInfo, exceptionOnFailure);

                case PermissionsEnum.Create:
                case PermissionsEnum.Modify:
                case PermissionsEnum.Delete:

                    result = DiscountLevelInfoProvider.IsUserAuthorizedToModifyDiscountLevel(IsGlobal, siteName, (UserInfo)userInfo);

                    if (exceptionOnFailure && !result)
                    {
                        // Unlike DiscountLevelInfo, this always reports ModifyDiscounts, even for
                        // global bindings.
                        throw new PermissionCheckException("CMS.Ecommerce", "ModifyDiscounts", siteName);
                    }

                    return result;

                default:
                    return base.CheckPermissions(permission, siteName, userInfo, exceptionOnFailure);
            }
        }

        #endregion
    }
}

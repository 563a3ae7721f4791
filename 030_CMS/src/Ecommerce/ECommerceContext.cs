using CMS.CMSHelper;

namespace CMS.Ecommerce
{
    /// <summary>
    /// E-commerce checks of the current user on the current site.
    /// </summary>
    public static class ECommerceContext
    {
        /// <summary>
        /// True when the current user has the e-commerce permission on the current site (see ECommerceHelper).
        /// </summary>
        /// <param name="permissionName">Permission of the e-commerce module</param>
        public static bool IsUserAuthorizedForPermission(string permissionName)
        {
            return ECommerceHelper.IsUserAuthorizedForPermission(permissionName, CMSContext.CurrentSiteName, CMSContext.CurrentUser);
        }


        /// <summary>
        /// True when the current user is a global administrator or a user of the department.
        /// </summary>
        /// <param name="departmentId">Department ID</param>
        public static bool IsUserAuthorizedForDepartment(int departmentId)
        {
            CurrentUserInfo user = CMSContext.CurrentUser;
            return (user != null) && (user.IsGlobalAdministrator || CMSEcommerce.DepartmentInfoProvider.IsUserInDepartment(departmentId, user.UserID));
        }


        /// <summary>
        /// True when the current user may modify global products (EcommerceGlobalModify) or the site's (ModifyProducts).
        /// </summary>
        /// <param name="global">True for a global product</param>
        public static bool IsUserAuthorizedToModifySKU(bool global)
        {
            return IsUserAuthorizedForPermission(global ? "EcommerceGlobalModify" : "ModifyProducts");
        }
    }
}

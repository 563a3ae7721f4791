using System;

using CMS.Base;
using CMS.DataEngine;

namespace CMS.Ecommerce
{
    /// <summary>
    /// Helper methods of the e-commerce module: discount values and permission checks.
    /// </summary>
    public static class ECommerceHelper
    {
        /// <summary>
        /// Discount of the price: the value itself when flat, else that percentage of the price.
        /// </summary>
        /// <param name="price">Price</param>
        /// <param name="value">Amount or percentage</param>
        /// <param name="isFlat">True when the value is an amount</param>
        public static double GetDiscountValue(double price, double value, bool isFlat)
        {
            return isFlat ? value : price * value / 100;
        }


        /// <summary>
        /// Discount of the price by the discount; the amount of a global flat discount is converted from the
        /// global main currency by applyExchangeRate first.
        /// </summary>
        /// <param name="price">Price</param>
        /// <param name="discount">Discount</param>
        /// <param name="applyExchangeRate">Conversion from the global main currency, null for none</param>
        public static double GetDiscountValue(double price, IItemDiscount discount, Func<double, double> applyExchangeRate)
        {
            double value = discount.ItemDiscountValue;
            if (discount.ItemDiscountIsFlat && discount.ItemDiscountIsGlobal && (applyExchangeRate != null))
            {
                value = applyExchangeRate(value);
            }
            return GetDiscountValue(price, value, discount.ItemDiscountIsFlat);
        }


        /// <summary>
        /// True when the user has the e-commerce permission on the site, or the general one that covers it:
        /// EcommerceModify for any permission, EcommerceRead for one that reads. Throws PermissionCheckException
        /// on failure when asked.
        /// </summary>
        /// <param name="permissionName">Permission of the e-commerce module</param>
        /// <param name="siteName">Site name</param>
        /// <param name="user">User</param>
        /// <param name="exceptionOnFailure">Throw on failure</param>
        public static bool IsUserAuthorizedForPermission(string permissionName, string siteName, IUserInfo user, bool exceptionOnFailure = false)
        {
            bool allowed = (user != null) && (user.IsAuthorizedPerResource(ModuleName.ECOMMERCE, permissionName, siteName, false)
                || user.IsAuthorizedPerResource(ModuleName.ECOMMERCE, "EcommerceModify", siteName, false)
                || ((permissionName.StartsWith("Read", StringComparison.OrdinalIgnoreCase) || permissionName.EndsWith("Read", StringComparison.OrdinalIgnoreCase)) && user.IsAuthorizedPerResource(ModuleName.ECOMMERCE, "EcommerceRead", siteName, false)));
            if (!allowed && exceptionOnFailure)
            {
                throw new PermissionCheckException(ModuleName.ECOMMERCE, permissionName, siteName);
            }
            return allowed;
        }


        /// <summary>
        /// True when the user may modify the store configuration: the global one (ConfigurationGlobalModify) or the site's (ConfigurationModify).
        /// </summary>
        /// <param name="global">True for global objects</param>
        /// <param name="siteName">Site name</param>
        /// <param name="user">User</param>
        /// <param name="exceptionOnFailure">Throw on failure</param>
        public static bool IsUserAuthorizedToModifyConfiguration(bool global, string siteName, IUserInfo user, bool exceptionOnFailure)
        {
            return IsUserAuthorizedForPermission(global ? "ConfigurationGlobalModify" : "ConfigurationModify", siteName, user, exceptionOnFailure);
        }
    }
}

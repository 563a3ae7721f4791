/*
 * Base page for editing a product in the content section. Before init it asks for a document
 * manager. On init it runs the content page security check and then requires the ReadProducts
 * permission. The static helpers test department access (returning a message) and site ownership
 * (clearing EditedObject). CheckProductPermissions runs the modify, document and department checks
 * in that order and returns false after any redirect call it makes.
 */
using System;

using CMS.CMSEcommerce;
using CMS.CMSHelper;
using CMS.DataEngine;
using CMS.Ecommerce;
using CMS.GlobalHelper;
using CMS.SettingsProvider;
using CMS.SiteProvider;
using CMS.UIControls;

namespace CMS.Ecommerce
{
    [Security(Resource = "CMS.Content", UIElements = "Product", ResourceSite = true)]
    public partial class CMSContentProductPage : CMSEcommercePage
    {
        #region "Methods"

        protected override void OnPreInit(EventArgs e)
        {
            // Set before base.OnPreInit runs, so the base pre-init already has the document
            // manager flag.
            base.EnsureDocumentManager = true;

            base.OnPreInit(e);
        }


        /// <summary>
        /// OnInit event.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // Content-section security runs first, then the product read permission is checked.
            CMSContentPage.CheckSecurity();

            // Check 'Read product' permission
            if (!ECommerceContext.IsUserAuthorizedForPermission("ReadProducts"))
            {
                RedirectToCMSDeskAccessDenied("CMS.Ecommerce", "EcommerceRead OR ReadProducts");
            }
        }


        /// <summary>
        /// Returns a localized message naming the department when the user lacks access to the
        /// product's department. It returns an empty string when the SKU is null, when access is
        /// granted, or when the department is not found.
        /// </summary>
        public static string CheckProductDepartmentPermissions(SKUInfo skuObj)
        {
            if (skuObj != null)
            {
                // Check access to product's department
                if (!ECommerceContext.IsUserAuthorizedForDepartment(skuObj.SKUDepartmentID))
                {
                    DepartmentInfo di = DepartmentInfoProvider.GetDepartmentInfo(skuObj.SKUDepartmentID);
                    if (di != null)
                    {
                        return string.Format(ResHelper.GetString("cmsdesk.notauthorizedtperdepartment"), di.DepartmentDisplayName);
                    }
                }
            }

            return string.Empty;
        }


        public static void CheckProductSiteID(int productSiteId)
        {
            // Global administrators, and products belonging to the current site, pass without
            // change.
            if (!CMSContext.CurrentUser.IsGlobalAdministrator && (productSiteId != CMSContext.CurrentSiteID))
            {
                // Global product and global access allowed
                if ((productSiteId == 0) && ECommerceSettings.AllowGlobalProducts(CMSContext.CurrentSiteName))
                {
                    return;
                }

                EditedObject = null;
            }
        }


        /// <summary>
        /// The sku must not be null, because SKUSiteID is read directly. A site ID of 0 or less
        /// counts as a global product.
        /// </summary>
        protected bool CheckProductPermissions(SKUInfo sku)
        {
            // Check general 'modify product' permission
            bool isGlobal = (sku.SKUSiteID <= 0);

            if (!ECommerceContext.IsUserAuthorizedToModifySKU(isGlobal))
            {
                if (isGlobal)
                {
                    RedirectToCMSDeskAccessDenied("CMS.Ecommerce", "EcommerceGlobalModify");
                }
                else
                {
                    RedirectToCMSDeskAccessDenied("CMS.Ecommerce", "EcommerceModify OR ModifyProducts");
                }

                // Reached only if the redirect call returns to this method.
                return false;
            }

            // Check 'modify' permissions for document
            base.CheckDocumentPermissions(PermissionsEnum.Modify);

            // Check department permissions
            string message = CheckProductDepartmentPermissions(sku);
            // Any non-empty message from the department check counts as a denial.
            if (!string.IsNullOrEmpty(message))
            {
                base.RedirectToAccessDenied(message);
                return false;
            }

            return true;
        }

        #endregion
    }
}

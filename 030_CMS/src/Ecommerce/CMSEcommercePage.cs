using System;

using CMS.CMSHelper;
using CMS.DataEngine;
using CMS.DocumentEngine;
using CMS.GlobalHelper;
using CMS.LicenseProvider;
using CMS.SiteProvider;
using CMS.UIControls;

namespace CMS.Ecommerce
{
    /// <summary>
    /// Base page for pages located in e-commerce section: desk pages behind the e-commerce licence.
    /// </summary>
    public abstract class CMSEcommercePage : CMSDeskPage
    {
        #region "Properties"

        /// <summary>
        /// Edited object of the request (CMSContext.EditedObject); null when the page must not show it.
        /// </summary>
        public static object EditedObject
        {
            get
            {
                return CMSContext.EditedObject;
            }
            set
            {
                CMSContext.EditedObject = value;
            }
        }


        /// <summary>
        /// Whether the page works with the document given by the query parameter "nodeid".
        /// </summary>
        public bool EnsureDocumentManager
        {
            get;
            set;
        }

        #endregion


        #region "Page events"

        /// <summary>
        /// Checks the licence of the e-commerce feature under the request's domain, after the security
        /// checks of the page's init, as CMSEcommerceReportingPage.CheckSecurity does.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            string domain = URLHelper.GetCurrentDomain();
            if (DataHelper.GetNotEmpty(domain, "") != "")
            {
                LicenseHelper.CheckFeatureAndRedirect(domain, FeatureEnum.Ecommerce);
            }

            base.OnLoad(e);
        }

        #endregion


        #region "Methods"

        /// <summary>
        /// Redirects to the access denied page with the message (CMSPage.RedirectToAccessDenied, for the pages' base calls).
        /// </summary>
        public new void RedirectToAccessDenied(string message)
        {
            CMSPage.RedirectToAccessDenied(message);
        }


        /// <summary>
        /// Redirects to the access denied page for the missing permission of the resource (CMSPage.RedirectToAccessDenied).
        /// </summary>
        public new void RedirectToAccessDenied(string resourceName, string permissionName)
        {
            CMSPage.RedirectToAccessDenied(resourceName, permissionName);
        }


        /// <summary>
        /// Redirects to access denied when the current user lacks the permission for the document given by
        /// the query parameter "nodeid".
        /// </summary>
        /// <param name="permission">Permission (Read or Modify)</param>
        protected void CheckDocumentPermissions(PermissionsEnum permission)
        {
            NodePermissionsEnum nodePermission = (NodePermissionsEnum)Enum.Parse(typeof(NodePermissionsEnum), permission.ToString());
            if (CMSContext.CurrentUser.IsAuthorizedPerTreeNode(QueryHelper.GetInteger("nodeid", 0), nodePermission) != AuthorizationResultEnum.Allowed)
            {
                RedirectToAccessDenied("CMS.Content", permission.ToString());
            }
        }

        #endregion
    }
}

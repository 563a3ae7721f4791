/*
 * Restricts file import pages: the Security attribute declares the ImportFiles permission on
 * CMS.FileImport, and OnInit also requires two CMS.Tools UI elements after base initialization.
 */
using System;

using CMS.SiteProvider;
using CMS.CMSHelper;

namespace CMS.UIControls
{
    /// <summary>
    /// Media import page
    /// </summary>
    [Security(Resource = "CMS.FileImport", Permission = "ImportFiles", ResourceSite = true)]
    public abstract class CMSFileImportPage : CMSToolsPage
    {
        #region "Methods"

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // User for authorization
            var user = CMSContext.CurrentUser;

            // Check module permissions
            if (!user.IsAuthorizedPerUIElement("CMS.Tools", "Tools.Content") || !user.IsAuthorizedPerUIElement("CMS.Tools", "FileImport"))
            {
                // Missing either element, Tools.Content or FileImport, leads to the same denial
                // reported against FileImport.
                RedirectToCMSDeskUIElementAccessDenied("CMS.Tools", "FileImport");
            }
        } 

        #endregion
    }
}

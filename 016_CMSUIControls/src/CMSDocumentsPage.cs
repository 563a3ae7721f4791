/*
 * Gates the Documents part of My Desk: the inherited My Desk checks in OnInit run first, then
 * users lacking the MyDeskDocuments UI element are sent to the access-denied page.
 */
using System;

namespace CMS.UIControls
{
    /// <summary>
    /// Common Documents page.
    /// </summary>
    public abstract class CMSDocumentsPage : CMSMyDeskPage
    {
        #region "Methods"

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // User for authorization
            var user = CMS.CMSHelper.CMSContext.CurrentUser;

            // Check module permissions
            if (!user.IsAuthorizedPerUIElement("CMS.MyDesk", "MyDeskDocuments"))
            {
                RedirectToCMSDeskUIElementAccessDenied("CMS.MyDesk", "MyDeskDocuments");
            }
        }

        #endregion
    }
}

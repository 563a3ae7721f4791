using System;

namespace CMS.UIControls
{

    /// <summary>
    /// Common MyData page
    /// </summary>
    public abstract class CMSMyDataPage : CMSMyDeskPage
    {
        #region "Page events handling"

        /// <summary>
        /// Page init event.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            // The My desk module and element checks from the base class run before the My data
            // element is checked.
            base.OnInit(e);

            // User for authorization
            var user = CMS.CMSHelper.CMSContext.CurrentUser;

            // Check module permissions
            if (!user.IsAuthorizedPerUIElement("CMS.MyDesk", "MyDeskMyData"))
            {
                RedirectToCMSDeskUIElementAccessDenied("CMS.MyDesk", "MyDeskMyData");
            }
        }
        #endregion
    }
}

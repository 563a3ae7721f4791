using CMS.CMSHelper;

namespace CMS.UIControls
{
    /// <summary>
    /// Base page of the content section of CMS Desk.
    /// </summary>
    public abstract class CMSContentPage : CMSDeskPage
    {
        /// <summary>
        /// Redirects when the current user lacks the UI element Content of CMS Desk.
        /// </summary>
        public static void CheckSecurity()
        {
            if (!CMSContext.CurrentUser.IsAuthorizedPerUIElement("CMS.Desk", "Content"))
            {
                RedirectToCMSDeskUIElementAccessDenied("CMS.Desk", "Content");
            }
        }
    }
}

using System;

using CMS.CMSHelper;

namespace CMS.UIControls
{
    /// <summary>
    /// Base page of the Site Manager: for global administrators only.
    /// </summary>
    public abstract class GlobalAdminPage : CMSPage
    {
        /// <summary>
        /// Refuses users who are not global administrators.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if ((CMSContext.CurrentUser == null) || !CMSContext.CurrentUser.IsGlobalAdministrator)
            {
                RedirectToAccessDenied(GetString("cmsmessages.accessdenied"));
            }
            base.OnInit(e);
        }


        /// <summary>
        /// Right to left and no caching.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            SetRTL();
            AddNoCacheTag();
            base.OnLoad(e);
        }
    }
}

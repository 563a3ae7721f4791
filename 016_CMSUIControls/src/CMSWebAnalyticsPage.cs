using System;

using CMS.GlobalHelper;
using CMS.LicenseProvider;

namespace CMS.UIControls
{
    /// <summary>
    /// Base page of web analytics: the licence of the current domain must grant OnlineMarketing.
    /// </summary>
    public abstract class CMSWebAnalyticsPage : CMSDeskPage
    {
        /// <summary>
        /// Checks the licence.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (DataHelper.GetNotEmpty(URLHelper.GetCurrentDomain(), "") != "")
            {
                LicenseHelper.CheckFeatureAndRedirect(URLHelper.GetCurrentDomain(), FeatureEnum.OnlineMarketing);
            }
            base.OnInit(e);
        }
    }
}

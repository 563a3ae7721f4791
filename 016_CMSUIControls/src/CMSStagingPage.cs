using System;

using CMS.GlobalHelper;
using CMS.LicenseProvider;

namespace CMS.UIControls
{
    /// <summary>
    /// Base page of staging: the licence of the current domain must grant Staging.
    /// </summary>
    public abstract class CMSStagingPage : CMSDeskPage
    {
        /// <summary>
        /// Checks the licence.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (DataHelper.GetNotEmpty(URLHelper.GetCurrentDomain(), "") != "")
            {
                LicenseHelper.CheckFeatureAndRedirect(URLHelper.GetCurrentDomain(), FeatureEnum.Staging);
            }
            base.OnInit(e);
        }
    }
}

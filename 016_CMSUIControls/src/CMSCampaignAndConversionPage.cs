using System;

using CMS.GlobalHelper;
using CMS.LicenseProvider;
using CMS.SettingsProvider;

namespace CMS.UIControls
{
    /// <summary>
    /// Page for campaign and conversion page
    /// </summary>
    public class CMSCampaignAndConversionPage : CMSWebAnalyticsPage
    {
        #region "Methods"

        /// <summary>
        /// Page_Load event.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Check licence limitations
            if (DataHelper.GetNotEmpty(URLHelper.GetCurrentDomain(), "") != "")
            {
                LicenseHelper.CheckFeatureAndRedirect(URLHelper.GetCurrentDomain(), FeatureEnum.AbTesting);
            }

            base.OnLoad(e);
        }
        #endregion
    }
}

using System;

using CMS.GlobalHelper;
using CMS.LicenseProvider;

namespace CMS.UIControls
{
    /// <summary>
    /// Base page of newsletters: the licence of the current domain must grant Newsletters.
    /// </summary>
    public abstract class CMSNewsletterPage : CMSDeskPage
    {
        /// <summary>
        /// Checks the licence.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (DataHelper.GetNotEmpty(URLHelper.GetCurrentDomain(), "") != "")
            {
                LicenseHelper.CheckFeatureAndRedirect(URLHelper.GetCurrentDomain(), FeatureEnum.Newsletters);
            }
            base.OnInit(e);
        }
    }
}

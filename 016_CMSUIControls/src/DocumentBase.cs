using System.Web.UI;

using CMS.CMSHelper;
using CMS.SettingsProvider;
using CMS.SiteProvider;

namespace CMS.UIControls
{
    /// <summary>
    /// The context of a page that serves documents or files: its site (the request's unless set) and user.
    /// </summary>
    public class DocumentBase
    {
        private string mCurrentSiteName;


        /// <summary>
        /// Context of the page.
        /// </summary>
        public DocumentBase(Page page)
        {
            Page = page;
        }


        /// <summary>
        /// The page.
        /// </summary>
        public Page Page { get; private set; }

        /// <summary>
        /// Code name of the site: the request's unless set.
        /// </summary>
        public string CurrentSiteName
        {
            get { return mCurrentSiteName ?? (mCurrentSiteName = CMSContext.CurrentSiteName); }
            set { mCurrentSiteName = value; }
        }

        /// <summary>
        /// The site.
        /// </summary>
        public SiteInfo CurrentSite => SiteInfoProvider.GetSiteInfo(CurrentSiteName);

        /// <summary>
        /// The user of the request.
        /// </summary>
        public CurrentUserInfo CurrentUser => CMSContext.CurrentUser;


        /// <summary>
        /// Whether browsers may keep the files (the site setting CMSAllowClientCache).
        /// </summary>
        public bool AllowClientCache()
        {
            return SettingsKeyProvider.GetBoolValue(CurrentSiteName + ".CMSAllowClientCache");
        }
    }
}

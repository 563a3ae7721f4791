using CMS.GlobalHelper;
using CMS.PortalEngine;
using CMS.SettingsProvider;

namespace CMS.CMSHelper
{
    /// <summary>
    /// The values of the current request's context by name (the generic context macros: CurrentSiteName,
    /// CurrentDocument, ViewMode, ...), read from CMSContext when asked.
    /// </summary>
    public class CMSDataContext : AbstractContext<CMSDataContext>
    {
        /// <summary>
        /// Whether this context is kept in the cache (shared, not to be changed).
        /// </summary>
        public bool IsCachedObject { get; set; }


        protected override void RegisterColumns()
        {
            RegisterColumn("CurrentUser", c => CMSContext.CurrentUser);
            RegisterColumn("CurrentSite", c => CMSContext.CurrentSite);
            RegisterColumn("CurrentSiteName", c => CMSContext.CurrentSiteName);
            RegisterColumn("CurrentSiteID", c => CMSContext.CurrentSiteID);
            RegisterColumn("CurrentDocument", c => CMSContext.CurrentDocument);
            RegisterColumn("CurrentPageInfo", c => CMSContext.CurrentPageInfo);
            RegisterColumn("OriginalAliasPath", c => CMSContext.OriginalAliasPath);
            RegisterColumn("PreferredCultureCode", c => CMSContext.PreferredCultureCode);
            RegisterColumn("ViewMode", c => CMSContext.ViewMode);
            RegisterColumn("RawUrl", c => CMSContext.RawUrl);
        }
    }
}

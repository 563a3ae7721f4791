using CMS.GlobalHelper;
using CMS.SettingsProvider;

namespace CMS.URLRewritingEngine
{
    /// <summary>
    /// URLs of the current request as the URL rewriting sees them, and the site's URL settings.
    /// </summary>
    public static class URLRewriter
    {
        /// <summary>
        /// Raw URL of the request (with the application path and query), null outside a request.
        /// </summary>
        public static string RawUrl => URLHelper.RawUrl;


        /// <summary>
        /// Application-relative URL of the request ("~/a.aspx?x=1"), null outside a request.
        /// </summary>
        public static string CurrentURL => URLHelper.CurrentURL;


        /// <summary>
        /// True if the site's cultures have their own domains (settings key CMSUseDomainForCulture of the site).
        /// </summary>
        public static bool UseDomainForCulture(string siteName)
        {
            return SettingsKeyProvider.GetBoolValue(siteName + ".CMSUseDomainForCulture");
        }
    

        /// <summary>
        /// Takes the culture asked for by the query parameter "lang" as the preferred culture when the site has it.
        /// </summary>
        public static void ValidateCulture(CMS.Base.SiteNameOnDemand siteName, CMS.PortalEngine.ViewModeOnDemand viewMode, CMS.Base.PreferredCultureOnDemand preferredCulture, URLRewritingParams parameters)
        {
            string culture = System.Web.HttpContext.Current?.Request.QueryString["lang"];
            if (string.IsNullOrEmpty(culture))
            {
                return;
            }
            var cultures = CMS.SiteProvider.CultureSiteInfoProvider.GetSiteCultures(siteName.Value);
            if (!DataHelper.DataSourceIsEmpty(cultures) && (cultures.Tables[0].Select("CultureCode = '" + culture.Replace("'", "''") + "'").Length > 0))
            {
                CMS.CMSHelper.CMSContext.PreferredCultureCode = culture;
                preferredCulture.Value = culture;
            }
        }
}
}

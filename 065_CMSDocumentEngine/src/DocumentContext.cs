using CMS.CMSHelper;
using CMS.GlobalHelper;
using CMS.PortalEngine;
using CMS.SettingsProvider;

namespace CMS.DocumentEngine
{
    /// <summary>
    /// Document of the current request.
    /// </summary>
    public static class DocumentContext
    {
        /// <summary>
        /// Alias path the request asked for (CMSContext's).
        /// </summary>
        public static string OriginalAliasPath => CMSContext.OriginalAliasPath;


        /// <summary>
        /// Page the request shows (CMSContext's), null when it shows none.
        /// </summary>
        public static PageInfo CurrentPageInfo => CMSContext.CurrentPageInfo;


        /// <summary>
        /// Page of the alias path the request asked for: the shown page when it is that one, else the document of the path
        /// in the preferred culture; null when there is none.
        /// </summary>
        public static PageInfo OriginalPageInfo
        {
            get
            {
                var page = CurrentPageInfo;
                string path = OriginalAliasPath;
                if ((page != null) || string.IsNullOrEmpty(path))
                {
                    return page;
                }
                string siteName = CMSContext.CurrentSiteName;
                return PageInfoProvider.GetPageInfo(siteName, path, CMSContext.PreferredCultureCode, null, SettingsKeyProvider.GetBoolValue(siteName + ".CMSCombineWithDefaultCulture"));
            }
        }
    }


    /// <summary>
    /// URLs of documents.
    /// </summary>
    public static class DocumentURLProvider
    {
        /// <summary>
        /// URL of the document ("~/[culture prefix/]path.aspx"): its URL path when it has one, else its alias path.
        /// </summary>
        /// <param name="aliasPath">Alias path</param>
        /// <param name="urlPath">URL path, empty for none</param>
        /// <param name="siteName">Site name</param>
        /// <param name="cultureUrlPrefix">Culture the URL begins with, empty for none</param>
        /// <param name="extension">Extension, null for ".aspx"</param>
        public static string GetUrl(string aliasPath, string urlPath, string siteName, string cultureUrlPrefix, string extension)
        {
            string path = string.IsNullOrEmpty(urlPath) ? aliasPath : urlPath;
            string url = TreePathUtils.GetUrl(path);
            if ((extension != null) && url.EndsWith(".aspx"))
            {
                url = url.Substring(0, url.Length - 5) + extension;
            }
            return string.IsNullOrEmpty(cultureUrlPrefix) ? url : "~/" + cultureUrlPrefix + url.Substring(1);
        }


        /// <summary>
        /// The domain with the "www." prefix when the site adds it (settings key CMSProcessDomainPrefix) and the request's host has it.
        /// </summary>
        public static string EnsureDomainPrefix(string domain, string siteName)
        {
            string host = URLHelper.GetCurrentDomain() ?? "";
            bool prefix = SettingsKeyProvider.GetBoolValue(siteName + ".CMSProcessDomainPrefix") && host.StartsWith("www.") && !domain.StartsWith("www.");
            return prefix ? "www." + domain : domain;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data;

using CMS.GlobalHelper;
using CMS.Base;
using CMS.DataEngine;
using CMS.DocumentEngine;
using CMS.Helpers;
using CMS.Membership;
using CMS.SiteProvider;
using CMS.URLRewritingEngine;
using CMS.PortalEngine;

namespace CMS.PortalControls
{
    /// <summary>
    /// Abstract web part class for the Language Selection web parts
    /// </summary>
    public class CMSAbstractLanguageWebPart : CMSAbstractWebPart
    {
        #region "Properties"

        /// <summary>
        /// Gets or sets the value that indicates whether all URLs should use culture URL prefix
        /// Note: This property is marked as obsolete, use WP property UseCultureSpecificURLs instead.
        /// </summary>
        public bool UseURLsWithLangPrefix
        {
            get
            {
#pragma warning disable 618
                // This is true only when the site uses language prefixes and the stored setting is
                // on; it reads the same "UseURLsWithLangPrefix" key as UseCultureSpecificURLs.
                return URLHelper.UseLangPrefixForUrls(SiteContext.CurrentSiteName) && ValidationHelper.GetBoolean(GetValue("UseURLsWithLangPrefix"), true);
#pragma warning restore 618
            }
            set
            {
                SetValue("UseURLsWithLangPrefix", value);
            }
        }


        /// <summary>
        /// Gets or sets the value that indicates whether culture specific URLs will be used
        /// </summary>
        public bool UseCultureSpecificURLs
        {
            get
            {
                // This shares the "UseURLsWithLangPrefix" key with the obsolete property, but it
                // ignores the site-level prefix setting, and it defaults to true when no value is
                // set.
                return ValidationHelper.GetBoolean(GetValue("UseURLsWithLangPrefix"), true);
            }
            set
            {
                SetValue("UseURLsWithLangPrefix", value);
            }
        }


        /// <summary>
        /// Gets or sets the value of the property which indicates whether the current culture is hidden from the list
        /// of available cultures.
        /// </summary>
        public bool HideCurrentCulture
        {
            get
            {
                return ValidationHelper.GetBoolean(GetValue("HideCurrentCulture"), false);
            }
            set
            {
                SetValue("HideCurrentCulture", value);
            }
        }


        /// <summary>
        /// Gets or sets the value that indicates whether the unavailable cultures should be hidden
        /// The culture is unavailable if document does not exist in particular culture
        /// </summary>
        public bool HideUnavailableCultures
        {
            get
            {
                return ValidationHelper.GetBoolean(GetValue("HideUnavailableCultures"), false);
            }
            set
            {
                SetValue("HideUnavailableCultures", value);
            }
        }


        /// <summary>
        /// Semicolon delimited list of query string parameters which affect the web part output and will be included in cache item name.
        /// Required to cache web part output for multiple query strings independently.
        /// </summary>
        public string CacheByQueryStringParameters
        {
            get
            {
                return ValidationHelper.GetString(GetValue("CacheByQueryStringParameters"), string.Empty);
            }
            set
            {
                SetValue("CacheByQueryStringParameters", value);
            }
        }

        #endregion


        #region "Methods"

        /// <summary>
        /// Gets the cache item name for the cached dropdownlist based on selected site.
        /// </summary>
        /// <param name="siteName">Site name</param>
        /// <param name="pi">Page info object</param>
        protected virtual string GetCurrentCacheItemName(string siteName, PageInfo pi)
        {
            // Get URL without query string
            string url = URLHelper.RemoveQuery(RequestContext.RawURL);
            // Empty entries are dropped, so a trailing semicolon or an empty setting adds no
            // parameters; for example, "page; ;sort" yields "page", " " and "sort", and the blank
            // one is trimmed and skipped when absent from the query.
            string[] parameters = CacheByQueryStringParameters.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            // Split never returns null, so only the length check matters here.
            if (parameters != null && parameters.Length > 0)
            {
                string parameter;
                foreach (string item in parameters)
                {
                    parameter = item.Trim();
                    // Ensure that query string parameter exists on request URL
                    if (QueryHelper.Contains(parameter))
                    {
                        // Append query string parameter with its current value to URL
                        url = URLHelper.AddParameterToUrl(url, parameter, QueryHelper.GetText(parameter, String.Empty));
                    }
                }
            }

            // The key includes every setting that changes the output; the current culture is added
            // only when it is hidden, because only then does the list depend on it.
            string cacheItemName = CacheHelper.GetCacheItemName(null, "languageselection", siteName.ToLowerCSafe(),
                pi.NodeAliasPath.ToLowerCSafe(), RequestContext.IsSSL, url, HideCurrentCulture, HideUnavailableCultures, UseCultureSpecificURLs,
                    HideCurrentCulture ? pi.DocumentCulture.ToLowerCSafe() : string.Empty);

            return cacheItemName;
        }


        /// <summary>
        /// Gets cultures for the webpart dropdown.
        /// </summary>
        public virtual List<String[]> GetCultures()
        {
            List<String[]> result = null;

            string siteName = SiteContext.CurrentSiteName;
            PageInfo currentPage = DocumentContext.OriginalPageInfo;
            if (currentPage == null)
            {
                // With no original page info there is nothing to link to, so callers get null
                // rather than an empty list.
                return null;
            }

            using (CachedSection<List<String[]>> cs = new CachedSection<List<String[]>>(ref result, CacheMinutes, true, CacheItemName, GetCurrentCacheItemName(siteName, currentPage)))
            {
                if (cs.LoadData)
                {
                    result = new List<String[]>();

                    DataSet ds = CultureSiteInfoProvider.GetSiteCultures(siteName);
                    if (!DataHelper.DataSourceIsEmpty(ds))
                    {
                        // A site with only one culture has nothing to switch to, so the result
                        // stays an empty list, and that empty list is cached too.
                        if (ds.Tables[0].Rows.Count > 1)
                        {
                            Dictionary<string, string> publishedCultures = null;
                            // If selected to display just available cultures
                            if (HideUnavailableCultures || UseCultureSpecificURLs)
                            {
                                // Get siteID/documentID combinations for current document across the site
                                TreeProvider tree = new TreeProvider(MembershipContext.AuthenticatedUser);
                                // Duplicate filtering and the default-culture fallback are turned
                                // off so there is one row for each culture the node really exists
                                // in, with that culture's own URL path.
                                tree.FilterOutDuplicates = false;
                                tree.CombineWithDefaultCulture = false;
                                // The node is selected in all cultures by the current page's
                                // NodeID, loading only the culture and URL path columns that the
                                // code below reads.
                                DataSet documents = tree.SelectNodes(SiteContext.CurrentSiteName,"/%", TreeProvider.ALL_CULTURES, false, null, "NodeID = " + currentPage.NodeID, null, -1, true, 0, "DocumentCulture, DocumentUrlPath");

                                if (!DataHelper.DataSourceIsEmpty(documents))
                                {
                                    // For HideUnavailableCultures to work properly, is required DocumentCulture column
                                    // For UseCultureSpecificURLS to work properly, is required DocumentUrlPath column
                                    publishedCultures = new Dictionary<string, string>();

                                    foreach (DataRow dr in documents.Tables[0].Rows)
                                    {
                                        string culture = ValidationHelper.GetString(dr["DocumentCulture"], string.Empty).ToLowerCSafe();
                                        string docUrlPath = ValidationHelper.GetString(dr["DocumentUrlPath"], String.Empty);
                                        // Add throws on a duplicate key, so two rows with the same
                                        // culture, compared case-insensitively, would fail the
                                        // whole list.
                                        publishedCultures.Add(culture, docUrlPath);
                                    }
                                }
                            }

                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                                // Need to figure out item URL and it may not have same culture as item indicates
                                string culture = dr["CultureCode"].ToString();
                                string shortCulture = dr["CultureShortName"].ToString();
                                string alias = Convert.ToString(dr["CultureAlias"]);

                                bool isPublished = true;
                                // Availability is checked only when HideUnavailableCultures is
                                // set; if the document query returned nothing, the dictionary
                                // stays null and every culture is shown.
                                if ((publishedCultures != null) && HideUnavailableCultures)
                                {
                                    isPublished = publishedCultures.ContainsKey(culture.ToLowerCSafe());
                                }

                                if (isPublished)
                                {
                                    // The current culture is skipped by a case-insensitive compare
                                    // of codes, not aliases.
                                    if (!HideCurrentCulture || (CMSString.Compare(currentPage.DocumentCulture, culture, true) != 0))
                                    {
                                        string itemUrl = null;
                                        string itemCulture = culture;
                                        if (!String.IsNullOrEmpty(alias))
                                        {
                                            // The culture alias, when set, replaces the code in
                                            // the URL prefix or language parameter, while the item
                                            // still reports the real culture code.
                                            itemCulture = alias;
                                        }

                                        // Process domain prefix
                                        string domainName = String.Empty;
                                        // Culture domains are skipped in the hierarchical-menu
                                        // design view, so links there stay on the current host.
                                        if (URLRewriter.UseDomainForCulture(siteName) && (PortalContext.ViewMode != ViewModeEnum.DesignNewHierarchicMenus))
                                        {
                                            domainName = SiteInfoProvider.GetDomainForCulture(siteName, culture);
                                            if (!string.IsNullOrEmpty(domainName))
                                            {
                                                domainName = DocumentURLProvider.EnsureDomainPrefix(domainName, siteName);
                                            }
                                        }

                                        // This branch needs the per-culture URL paths; when the
                                        // document query found no rows, it falls back to the
                                        // current URL with a language parameter.
                                        if (UseCultureSpecificURLs && (publishedCultures != null))
                                        {
                                            string docUrlPath = string.Empty;
                                            // A culture the document does not exist in gets an
                                            // empty URL path, so the URL is built from the alias
                                            // path.
                                            if (publishedCultures.ContainsKey(culture.ToLowerCSafe()))
                                            {
                                                docUrlPath = publishedCultures[culture.ToLowerCSafe()];
                                            }
#pragma warning disable 618
                                            string cultureUrlPrefix = URLHelper.UseLangPrefixForUrls(SiteContext.CurrentSiteName) ? itemCulture : string.Empty;
#pragma warning restore 618
                                            itemUrl = DocumentURLProvider.GetUrl(DocumentContext.OriginalAliasPath, docUrlPath, SiteContext.CurrentSiteName, cultureUrlPrefix, null);
                                            // The current query is carried over first, and the
                                            // language and alias-path parameters are then removed
                                            // so they cannot override the target culture.
                                            itemUrl += URLHelper.GetQuery(RequestContext.CurrentURL);
                                            itemUrl = URLHelper.RemoveParameterFromUrl(itemUrl, URLHelper.LanguageParameterName);
                                            itemUrl = URLHelper.RemoveParameterFromUrl(itemUrl, URLHelper.AliasPathParameterName);
                            
                                            if (!string.IsNullOrEmpty(domainName))
                                            {
                                                // For a culture domain, the URL is made
                                                // application-relative before the new host is
                                                // applied, so the application path is not doubled.
                                                itemUrl = URLHelper.UnResolveUrl(itemUrl, SystemContext.ApplicationPath);
                                                itemUrl = URLHelper.RemoveParameterFromUrl(itemUrl, URLHelper.LanguageParameterName);
                                                itemUrl = URLHelper.GetAbsoluteUrl(itemUrl, domainName);                                    
                                            }
                                            else if (string.IsNullOrEmpty(docUrlPath) && string.IsNullOrEmpty(cultureUrlPrefix))
                                            {
                                                // Default URL without alias, use language parameter
                                                itemUrl = URLHelper.AddParameterToUrl(itemUrl, URLHelper.LanguageParameterName, itemCulture);
                                            }
                                        }
                                        else
                                        {
                                            itemUrl = RequestContext.CurrentURL;
                                            itemUrl = URLHelper.RemoveParameterFromUrl(itemUrl, URLHelper.LanguageParameterName);
                                            itemUrl = URLHelper.RemoveParameterFromUrl(itemUrl, URLHelper.AliasPathParameterName);
                                            
                                            if (String.IsNullOrEmpty(domainName))
                                            {                                                
                                                // With no culture domain, the language parameter
                                                // alone selects the culture on the current URL.
                                                itemUrl = URLHelper.AddParameterToUrl(itemUrl, URLHelper.LanguageParameterName, itemCulture);
                                            }
                                            else
                                            {
                                                // Use domain with no language prefix (is have to be empty since culture based domains is used)                                                
                                                itemUrl = URLHelper.UnResolveUrl(itemUrl, SystemContext.ApplicationPath);
                                                itemUrl = URLHelper.RemoveParameterFromUrl(itemUrl, URLHelper.LanguageParameterName);
                                                itemUrl = URLHelper.GetAbsoluteUrl(itemUrl, domainName);
                                            }
                                        }

                                        // Each item holds, in this order, the URL, the culture
                                        // code and the culture short name, which callers read by
                                        // index.
                                        string[] item = new string[3];
                                        item[0] = itemUrl;
                                        item[1] = culture;
                                        item[2] = shortCulture;

                                        result.Add(item);
                                    }
                                }
                            }
                        }
                    }

                    // Dependencies are attached only when the section will really be cached, so
                    // editing a culture, a setting or the node clears the list.
                    if (cs.Cached)
                    {
                        // Get the cache dependencies
                        cs.CacheDependency = CacheHelper.GetCacheDependency(GetDefaultCacheDependendencies());
                    }

                    cs.Data = result;
                }
            }

            return result;
        }


        /// <summary>
        /// Clears the cache.
        /// </summary>
        public override void ClearCache()
        {
            string currentSiteName = SiteContext.CurrentSiteName;
            // An explicit CacheItemName takes precedence; otherwise the key is rebuilt from the
            // current request, so only this URL's variant is cleared.
            string zoneCacheItemName = DataHelper.GetNotEmpty(CacheItemName, GetCurrentCacheItemName(currentSiteName, CurrentPageInfo));

            // Clear cache
            CacheHelper.ClearCache(zoneCacheItemName, false, true);
        }


        /// <summary>
        /// Returns default cache dependencies for this web part.
        /// </summary>
        public override string GetDefaultCacheDependendencies()
        {
            string depKeys = base.GetDefaultCacheDependendencies();

            // The newline separator is added only when the base returned keys, so the list never
            // starts with an empty entry.
            if (depKeys != null)
            {
                depKeys += "\n";
            }

            depKeys += "cms.culturesite|all"; // When any culture site is updated (deleted, added, modified, import ...)
            depKeys += "\ncms.culture|all"; // When any culture is updated (new culture alias)
            depKeys += "\ncms.settingskey|cmsprocessdomainprefix"; // When general settings changes
            depKeys += "\ncms.settingskey|cmsdefaulpage"; // When general settings changes
            depKeys += "\ncms.settingskey|cmsuselangprefixforurls";  // When general settings changes
            depKeys += "\ncms.settingskey|cmsusedomainforculture"; // When general settings changes
            // When site settings changes
            depKeys += "\ncms.settingskey|" + CurrentSite.SiteID + "|cmsprocessdomainprefix"; // When site settings changes
            depKeys += "\ncms.settingskey|" + CurrentSite.SiteID + "|cmsdefaulpage"; // When site settings changes
            depKeys += "\ncms.settingskey|" + CurrentSite.SiteID + "|cmsuselangprefixforurls";  // When site settings changes
            depKeys += "\ncms.settingskey|" + CurrentSite.SiteID + "|cmsusedomainforculture"; // When site settings changes

            PageInfo pi = DocumentContext.CurrentPageInfo;
            if (pi != null)
            {
                // Get the page info depend on the path
                depKeys += "\nnode|" + CurrentSiteName.ToLowerCSafe() + "|" + pi.NodeAliasPath.ToLowerCSafe();
            }

            return depKeys;
        }

        #endregion
    }
}

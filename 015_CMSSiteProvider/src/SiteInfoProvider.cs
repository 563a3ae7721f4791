using System;
using System.Data;
using System.Web;

using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.SettingsProvider;

namespace CMS.SiteProvider
{
    /// <summary>
    /// Reads and saves the sites, finds the site of the request's domain and keeps the domain aliases.
    /// </summary>
    public class SiteInfoProvider : AbstractInfoProvider<SiteInfo, SiteInfoProvider>
    {
        /// <summary>
        /// The site with the ID, or null.
        /// </summary>
        public static SiteInfo GetSiteInfo(int siteId)
        {
            return ProviderObject.GetInfoById(siteId);
        }


        /// <summary>
        /// The site with the code name, or null.
        /// </summary>
        public static SiteInfo GetSiteInfo(string siteName)
        {
            return ProviderObject.GetInfoByCodeName(siteName);
        }


        /// <summary>
        /// ID of the site with the code name, 0 when there is none.
        /// </summary>
        public static int GetSiteID(string siteName)
        {
            SiteInfo site = GetSiteInfo(siteName);
            return (site != null) ? site.SiteID : 0;
        }


        /// <summary>
        /// Code name of the site with the ID, null when there is none.
        /// </summary>
        public static string GetSiteName(int siteId)
        {
            SiteInfo site = GetSiteInfo(siteId);
            return (site != null) ? site.SiteName : null;
        }


        /// <summary>
        /// All sites.
        /// </summary>
        public static ObjectQuery<SiteInfo> GetSites()
        {
            return ProviderObject.GetObjectQuery();
        }


        /// <summary>
        /// Inserts or updates the site.
        /// </summary>
        public static void SetSiteInfo(SiteInfo site)
        {
            ProviderObject.SetInfo(site);
        }


        /// <summary>
        /// ID of the current site, 0 for none.
        /// </summary>
        public static int CurrentSiteID
        {
            get
            {
                SiteInfo site = GetCurrentSite();
                return (site != null) ? site.SiteID : 0;
            }
        }


        /// <summary>
        /// The site whose domain or one of whose domain aliases is the host of the current request
        /// (without the port, in any case); null outside a request or when no site has the domain.
        /// </summary>
        public static SiteInfo GetCurrentSite()
        {
            string domain = URLHelper.GetCurrentDomain();
            int port = domain.LastIndexOf(':');
            if ((port >= 0) && (domain.IndexOf(']') < port))
            {
                domain = domain.Substring(0, port);
            }
            if (domain == "")
            {
                return null;
            }

            DataSet ds = ConnectionHelper.ExecuteQuery("cms.site.selectbydomain", new object[,] { { "@Domain", domain.ToLowerInvariant(), null } });
            return DataHelper.DataSourceIsEmpty(ds) ? null : new SiteInfo(ds.Tables[0].Rows[0]);
        }


        /// <summary>
        /// Whether the site has the domain alias (in any case).
        /// </summary>
        public static bool DomainAliasExists(string aliasName, int siteId)
        {
            SiteInfo site = GetSiteInfo(siteId);
            return (site != null) && !string.IsNullOrEmpty(aliasName) && site.SiteDomainAliases.ContainsKey(aliasName.ToLowerInvariant());
        }


        /// <summary>
        /// Adds the domain alias to the site, with the culture a visitor coming by the alias sees
        /// first (empty for the site's default). Unknown sites are refused.
        /// </summary>
        public static void AddDomainAlias(string siteName, string aliasName, string defaultVisitorCulture)
        {
            SiteInfo site = GetSiteInfo(siteName);
            if (site == null)
            {
                throw new Exception("[SiteInfoProvider.AddDomainAlias]: Site '" + siteName + "' not found.");
            }

            var alias = new DataClass("cms.sitedomainalias");
            alias.SetValue("SiteID", site.SiteID);
            alias.SetValue("SiteDomainAliasName", aliasName);
            alias.SetValue("SiteDefaultVisitorCulture", string.IsNullOrEmpty(defaultVisitorCulture) ? null : defaultVisitorCulture);
            alias.Insert();

            site.SiteDomainAliases = null;
        }


        /// <summary>
        /// Whether the current culture is combined with the site's default culture (site setting CMSCombineWithDefaultCulture).
        /// </summary>
        public static bool CombineWithDefaultCulture(string siteName)
        {
            return SettingsKeyProvider.GetBoolValue(siteName + ".CMSCombineWithDefaultCulture");
        }


        /// <summary>
        /// Whether files of the current culture are combined with those of the site's default
        /// culture (site setting CMSCombineImagesWithDefaultCulture).
        /// </summary>
        public static bool CombineFilesWithDefaultCulture(string siteName)
        {
            return SettingsKeyProvider.GetBoolValue(siteName + ".CMSCombineImagesWithDefaultCulture");
        }


        /// <summary>
        /// Domain alias of the site whose visitors get the culture by default; empty for none.
        /// </summary>
        public static string GetDomainForCulture(string siteName, string cultureCode)
        {
            DataSet ds = SqlHelperClass.ExecuteQuery("SELECT SiteDomainAliasName FROM CMS_SiteDomainAlias WHERE SiteID = @SiteID AND SiteDefaultVisitorCulture = @Culture",
                new object[,] { { "@SiteID", GetSiteID(siteName), null }, { "@Culture", cultureCode, null } }, CMS.IDataConnectionLibrary.QueryTypeEnum.SQLQuery);
            return DataHelper.DataSourceIsEmpty(ds) ? "" : Convert.ToString(ds.Tables[0].Rows[0][0]);
        }


        /// <summary>
        /// Empties the provider's hashtables of sites.
        /// </summary>
        /// <param name="logTasks">Not used: the hashtables of the other servers are not cleared</param>
        public static void Clear(bool logTasks)
        {
            ProviderObject.ClearHashtables(logTasks);
        }


        /// <summary>
        /// All sites (rows of CMS_Site).
        /// </summary>
        public static DataSet GetAllSites()
        {
            return ConnectionHelper.ExecuteQuery("cms.site.selectall", null);
        }


        /// <summary>
        /// Class names of the document types bound to the site (column ClassName).
        /// </summary>
        public static DataSet GetDocumentTypeClassPerSite(int siteId)
        {
            return ConnectionHelper.ExecuteQuery("cms.site.selectdocumenttypeclasses", new object[,] { { "@SiteID", siteId, null } });
        }


        /// <summary>
        /// Starts the site; a running site with the same domain stops it with RunningSiteException.
        /// </summary>
        public static void RunSite(string siteName)
        {
            SiteInfo site = GetSiteInfo(siteName);
            if (site == null)
            {
                return;
            }
            foreach (SiteInfo other in GetSites())
            {
                if ((other.SiteID != site.SiteID) && (other.Status == SiteStatusEnum.Running) && string.Equals(other.DomainName, site.DomainName, StringComparison.OrdinalIgnoreCase))
                {
                    throw new RunningSiteException(string.Format(ResHelper.GetString("Site.RunningSiteExists"), other.SiteName, site.DomainName));
                }
            }
            site.Status = SiteStatusEnum.Running;
            SetSiteInfo(site);
        }


        /// <summary>
        /// Deletes the site with its settings keys, domain aliases, culture, class and user bindings.
        /// </summary>
        public static void DeleteSite(string siteName)
        {
            SiteInfo site = GetSiteInfo(siteName);
            if (site != null)
            {
                ConnectionHelper.ExecuteQuery("cms.site.deletesitebindings", new object[,] { { "@SiteID", site.SiteID, null } });
                ProviderObject.DeleteInfo(site);
            }
        }
    }
}

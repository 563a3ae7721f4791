using System.Data;

using CMS.DataEngine;

namespace CMS.SiteProvider
{
    /// <summary>
    /// Cultures of the sites (tables CMS_Culture, CMS_SiteCulture).
    /// </summary>
    public static class CultureSiteInfoProvider
    {
        /// <summary>
        /// Cultures of the site (CultureCode, CultureName, CultureShortName, CultureAlias), by name.
        /// </summary>
        public static DataSet GetSiteCultures(string siteName)
        {
            return ConnectionHelper.ExecuteQuery("cms.culture.selectsitecultures", new object[,] { { "@SiteName", siteName, null } });
        }
    }
}

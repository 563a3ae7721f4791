using System.Data;
using System.Linq;

using CMS.DocumentEngine;
using CMS.GlobalHelper;

namespace CMS.PortalEngine
{
    /// <summary>
    /// Pages of documents: a document of the site, alias path and culture with its editable content and page template.
    /// </summary>
    public static class PageInfoProvider
    {
        /// <summary>
        /// The page of the document, or null when there is none.
        /// </summary>
        /// <param name="siteName">Site name</param>
        /// <param name="aliasPath">Alias path</param>
        /// <param name="cultureCode">Culture</param>
        /// <param name="urlPath">URL path of the document; null when found by the alias path</param>
        /// <param name="combineWithDefaultCulture">Use the default culture's version of a document not translated</param>
        public static PageInfo GetPageInfo(string siteName, string aliasPath, string cultureCode, string urlPath, bool combineWithDefaultCulture)
        {
            var tree = new TreeProvider();
            DataSet ds = tree.SelectNodes(siteName, string.IsNullOrEmpty(urlPath) ? aliasPath : "/%", cultureCode, combineWithDefaultCulture, null, null, null, -1, false);
            DataRow dr = ds.Tables.Cast<DataTable>().SelectMany(t => t.Rows.Cast<DataRow>())
                .FirstOrDefault(r => string.IsNullOrEmpty(urlPath) || string.Equals(ValidationHelper.GetString(r["DocumentUrlPath"], ""), urlPath, System.StringComparison.OrdinalIgnoreCase));
            if (dr == null)
            {
                return null;
            }
            var page = new PageInfo
            {
                NodeID = ValidationHelper.GetInteger(dr["NodeID"], 0),
                NodeAliasPath = ValidationHelper.GetString(dr["NodeAliasPath"], ""),
                NodeParentID = ValidationHelper.GetInteger(dr["NodeParentID"], 0),
                DocumentID = ValidationHelper.GetInteger(dr["DocumentID"], 0),
                DocumentCulture = ValidationHelper.GetString(dr["DocumentCulture"], ""),
                DocumentName = ValidationHelper.GetString(dr["DocumentName"], ""),
                DocumentUrlPath = ValidationHelper.GetString(dr["DocumentUrlPath"], ""),
                ClassName = ValidationHelper.GetString(dr["ClassName"], ""),
                DocumentPageTemplateID = ValidationHelper.GetInteger(dr["DocumentPageTemplateID"], 0)
            };
            if (page.DocumentPageTemplateID > 0)
            {
                page.UsedPageTemplateInfo = PageTemplateInfoProvider.GetPageTemplateInfo(page.DocumentPageTemplateID);
            }
            page.LoadContentXml(ValidationHelper.GetString(dr["DocumentContent"], ""));
            return page;
        }
    }
}

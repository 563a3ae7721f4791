/*
 * Keeps projects on the same site as their documents. Init hooks the before-update event, and the
 * handler notes the node's site ID. Once the update has finished, a changed site triggers one bulk
 * update of the projects under that node.
 */
using CMS.DataEngine;
using CMS.DocumentEngine;
using CMS.SettingsProvider;

namespace CMS.ProjectManagement
{
    /// <summary>
    /// Class handling various events on CMS.
    /// </summary>
    internal static class ProjectManagementHandlers
    {
        /// <summary>
        /// Initializes static handlers.
        /// </summary>
        public static void Init()
        {
            // Assign handlers
            DocumentEvents.Update.Before += Update_Before;
        }


        /// <summary>
        /// Updates project site ID if product site has changed.
        /// </summary>
        private static void Update_Before(object sender, DocumentEventArgs e)
        {
            // Read before the update so that the deferred check can compare the old site with the
            // new one.
            int nodeSiteId = e.Node.NodeSiteID;
            e.CallWhenFinished(() =>
            {
                var node = e.Node;
                var siteId = node.NodeSiteID;
                // If the site is unchanged, for example 2 before and 2 after, no query runs.
                if (nodeSiteId == siteId)
                {
                    return;
                }

                var parameters = new QueryDataParameters();
                parameters.Add("@SiteID", siteId);
                // Selects the node and every node beneath its alias path on the new site, so
                // projects on child documents move too.
                var subQuery =
                    DocumentHelper.GetDocuments().All().LatestVersion(false).Columns("NodeID")
                        .Path(node.NodeAliasPath, PathTypeEnum.Section)
                        .OnSite(siteId, false);
                var where = new WhereCondition().WhereIn("ProjectNodeID", subQuery);
                ProjectInfoProvider.UpdateData("ProjectSiteID = @SiteID", where.ToString(true), parameters);
            });
        }
    }
}

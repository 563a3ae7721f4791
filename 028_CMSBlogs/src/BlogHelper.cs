using System.Collections.Generic;
using System.Data;
using System.Linq;

using CMS.DocumentEngine;
using CMS.SiteProvider;

namespace CMS.Blogs
{
    /// <summary>
    /// Blogs (documents of the type cms.blog) and their posts.
    /// </summary>
    public static class BlogHelper
    {
        /// <summary>
        /// The nearest blog above the document (in its culture, else the site's default culture),
        /// null when there is none.
        /// </summary>
        /// <param name="documentId">Document ID of the post</param>
        /// <param name="selectOnlyPublished">Only a published blog</param>
        public static TreeNode GetParentBlog(int documentId, bool selectOnlyPublished)
        {
            TreeProvider tree = new TreeProvider();
            TreeNode document = tree.SelectSingleDocument(documentId);
            if (document == null)
            {
                return null;
            }

            var paths = new List<string>();
            for (string path = document.NodeAliasPath; path != "/"; )
            {
                path = TreePathUtils.GetParentPath(path);
                paths.Add(path);
            }

            DataSet blogs = tree.SelectNodes(SiteInfoProvider.GetSiteName(document.NodeSiteID), string.Join(";", paths), document.DocumentCulture, true, "cms.blog", null, "NodeLevel DESC", -1, selectOnlyPublished, 1, null);
            DataRow blog = blogs.Tables.Cast<DataTable>().SelectMany(t => t.Rows.Cast<DataRow>()).FirstOrDefault();
            return (blog != null) ? new TreeNode(blog, tree) : null;
        }
    }
}

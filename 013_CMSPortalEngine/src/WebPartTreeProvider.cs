using System.Data;
using System.Web;
using System.Collections;

using CMS.SiteProvider;
using CMS.GlobalHelper;

namespace CMS.PortalEngine
{
    /// <summary>
    /// Represents a provider that returns a structure of web parts for the purpouse of a tree.
    /// </summary>
    public class WebPartTreeProvider : StaticSiteMapProvider
    {
        #region "Private members"

        private bool mBindItemData;
        private SiteMapNode mRootNode = null;
        private SiteMapNode mBuildingRoot = null;
        private Hashtable mWebParts = new Hashtable();
        private Hashtable mCategories = new Hashtable();

        #endregion


        #region "Properties"

        /// <summary>
        /// When TRUE, the data object is also loaded to the tree node. WebPartInfo or WebPartCategoryInfo objects 
        /// are bound to WebPartTreeNode.
        /// </summary>
        public bool BindItemData
        {
            get
            {
                return mBindItemData;
            }
            set
            {
                mBindItemData = value;
            }
        }


        /// <summary>
        /// Gets the root tree node.
        /// </summary>
        public override SiteMapNode RootNode
        {
            get
            {
                if (mRootNode == null)
                {
                    // AddNode reads RootNode while the tree is being built: the root being built is the root
                    return mBuildingRoot ?? BuildSiteMap();
                }
                return mRootNode;
            }
        }


        /// <summary>
        /// Returns the root tree node.
        /// </summary>        
        protected override SiteMapNode GetRootNodeCore()
        {
            return RootNode;
        }
        
        #endregion


        #region "Methods"

        /// <summary>
        /// Clears the SiteMap.
        /// </summary>
        protected override void Clear()
        {
            // Clear any existing nodes.
            mRootNode = null;
            mBuildingRoot = null;
            mWebParts.Clear();
            mCategories.Clear();
            base.Clear();
        }


        /// <summary>
        /// Forces data reload.
        /// </summary>
        public void ReloadData()
        {
            Clear();
        }


        /// <summary>
        /// Builds the whole site map tree.
        /// </summary>
        public override SiteMapNode BuildSiteMap()
        {
            // Return immediately if this method has been called before.
            if (mRootNode != null)
            {
                return mRootNode;
            }

            // Create the root node and populate it with the basic site data.
            WebPartTreeNode rootNode = new WebPartTreeNode(this, "0", "", "Categories");

            WebPartCategoryInfo rootNodeData = new WebPartCategoryInfo();
            rootNodeData.CategoryDisplayName = "Categories";
            rootNode.ItemData = rootNodeData;
            mBuildingRoot = rootNode;

            AddNode(rootNode);

            // The root is stored under ID 0, so GetWebPartCategoryById(0) returns the root node.
            mCategories[0] = rootNode;

            // Get all the categories in the DB
            DataSet ds = WebPartCategoryInfoProvider.GetAllCategories();

            // Process the nodes if any.
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                // Add the top-level categories to the site map.
                PopulateCategories(ds, rootNode);
            }

            // Categories must be added before web parts, because each web part looks up its parent
            // in mCategories.
            ds = WebPartInfoProvider.GetAllWebParts();

            int webPartId = 0;
            int webPartCategoryId = 0;
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    webPartId = ValidationHelper.GetInteger(dr["WebPartID"], 0);
                    if (webPartId > 0)
                    {
                        webPartCategoryId = ValidationHelper.GetInteger(dr["WebPartCategoryID"], 0);
                        WebPartTreeNode category = null;
                        if (webPartCategoryId > 0)
                        {
                            // A web part whose category ID is 0, negative or not loaded falls back
                            // to the root node instead of being dropped.
                            category = (WebPartTreeNode)mCategories[webPartCategoryId];
                        }
                        if (category == null)
                        {
                            category = rootNode;
                        }

                        // Web part keys carry a "p" prefix so they cannot clash with category
                        // keys, which are the bare category ID; the provider rejects duplicate
                        // keys.
                        WebPartTreeNode node = new WebPartTreeNode(this, "p" + webPartId.ToString(), "", ValidationHelper.GetString(dr["WebPartDisplayName"], ""));
                        if (BindItemData)
                        {
                            // The root always gets ItemData, but web part and category nodes only
                            // get it when BindItemData is true.
                            node.ItemData = new WebPartInfo(dr);
                        }

                        AddNode(node, category);
                        mWebParts[webPartId] = node;
                    }
                }
            }
            // mRootNode is set only after the whole tree is built, so RootNode and later
            // BuildSiteMap calls return the cached tree; Clear resets it to force a rebuild.
            mRootNode = rootNode;
            return mRootNode;
        }


        /// <summary>
        /// Gets the nodes for a child level and recursively gets the nodes for the sublevels.
        /// </summary>
        /// <param name="ds">Dataset</param>
        /// <param name="parentNode">Parent node</param>
        private void PopulateCategories(DataSet ds, SiteMapNode parentNode)
        {
            // The root key "0" gives 0 here, which selects top-level categories; a category key
            // gives its own ID, e.g. key "12" selects rows with CategoryParentID = 12.
            int parentCategoryId = ValidationHelper.GetInteger(parentNode.Key, 0);
            string filter = null;

            if (parentCategoryId <= 0)
            {
                // Top-level categories may store their parent as either NULL or 0, so both are
                // matched.
                filter = "CategoryParentID IS NULL OR CategoryParentID = 0";
            }
            else
            {
                // The filter is built from an integer, so it is always a plain numeric comparison.
                filter = "CategoryParentID = " + parentCategoryId;
            }


            DataRow[] drs = ds.Tables[0].Select(filter);
            if (drs != null)
            {
                int catId = 0;
                foreach (DataRow dr in drs)
                {
                    catId = ValidationHelper.GetInteger(dr["CategoryID"], 0);
                    // Rows with a missing or non-positive ID are skipped together with their whole
                    // subtree, since recursion only runs on added nodes.
                    if (catId > 0)
                    {
                        WebPartTreeNode node = new WebPartTreeNode(this, catId.ToString(), "", ValidationHelper.GetString(dr["CategoryDisplayName"], ""));
                        if (BindItemData)
                        {
                            node.ItemData = new WebPartCategoryInfo(dr);
                        }

                        AddNode(node, parentNode);
                        mCategories[catId] = node;

                        // Depth-first recursion: each category's subtree is added before its next
                        // sibling.
                        PopulateCategories(ds, node);
                    }
                }
            }
            return;
        }


        /// <summary>
        /// Returns tree node for web part with given ID.
        /// </summary>
        /// <param name="webPartId">Web part ID</param>
        public WebPartTreeNode GetWebPartById(int webPartId)
        {
            // Ensures the tree and its lookup tables are loaded before reading; an unknown ID
            // returns null.
            BuildSiteMap();
            return (WebPartTreeNode)mWebParts[webPartId];
        }


        /// <summary>
        /// Returns tree node for web part CAtegory with given ID.
        /// </summary>
        /// <param name="webPartCategoryId">Web part category ID</param>
        public WebPartTreeNode GetWebPartCategoryById(int webPartCategoryId)
        {
            BuildSiteMap();
            return (WebPartTreeNode)mCategories[webPartCategoryId];
        }

        #endregion
    }
}

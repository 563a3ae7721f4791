using System.Web;

namespace CMS.PortalEngine
{
    /// <summary>
    /// Represents a node of the web part tree in the administration interface.
    /// </summary>
    public class WebPartTreeNode : SiteMapNode
    {
        #region "Members"

        /// <summary>
        /// Holds the bound data object only when the provider's BindItemData is set; otherwise it
        /// stays null, except on the root node.
        /// </summary>
        private object mItemData;

        #endregion


        #region "Properties"

        /// <summary>
        /// Data object where this node represents of (it can be either WebPartInfo of WebPartCategoryInfo).
        /// </summary>
        public object ItemData
        {
            get
            {
                return mItemData;
            }
            set
            {
                mItemData = value;
            }
        }

        #endregion


        #region "Constructors"

        /// <summary>
        /// Constructs a WebPartTreeNode object.
        /// </summary>
        public WebPartTreeNode(SiteMapProvider provider, string key) :
            base(provider, key)
        {
        }


        /// <summary>
        /// Constructs a WebPartTreeNode object.
        /// </summary>
        public WebPartTreeNode(SiteMapProvider provider, string key, string url) :
            base(provider, key, url)
        {
        }


        /// <summary>
        /// Constructs a WebPartTreeNode object.
        /// </summary>
        public WebPartTreeNode(SiteMapProvider provider, string key, string url, string title) :
            base(provider, key, url, title)
        {
        }


        /// <summary>
        /// Constructs a WebPartTreeNode object.
        /// </summary>
        public WebPartTreeNode(SiteMapProvider provider, string key, string url, string title, string description) :
            base(provider, key, url, title, description)
        {
        }

        #endregion
    }
}

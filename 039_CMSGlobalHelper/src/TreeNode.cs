namespace CMS.GlobalHelper
{
    /// <summary>
    /// A document of the content tree, thin: the node's identity, site and class (the members the
    /// built callers use; the document engine with its data is not in the build yet).
    /// </summary>
    public class TreeNode
    {
        /// <summary>
        /// New document.
        /// </summary>
        public TreeNode()
        {
        }


        /// <summary>
        /// New document of the given document type (class name such as "CMS.Folder").
        /// </summary>
        public TreeNode(string className)
        {
            NodeClassName = className;
        }


        /// <summary>
        /// Node ID.
        /// </summary>
        public int NodeID { get; set; }


        /// <summary>
        /// ID of the site the node belongs to.
        /// </summary>
        public int NodeSiteID { get; set; }


        /// <summary>
        /// Code name of the document's class (page type), e.g. "cms.menuitem".
        /// </summary>
        public string NodeClassName { get; set; }
    }
}

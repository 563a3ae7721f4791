// TEMPORARY: merged into C1's TreeNode at merge
namespace CMS.GlobalHelper
{
    /// <summary>
    /// A document of the tree (the members the document events and their tests need).
    /// </summary>
    public partial class TreeNode
    {
        /// <summary>
        /// New document of the given document type (class name such as "CMS.Folder").
        /// </summary>
        public TreeNode(string className)
        {
        }
    }
}

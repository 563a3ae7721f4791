using System;
using System.Collections;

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


        /// <summary>
        /// Class name of the document (the same as NodeClassName).
        /// </summary>
        public string ClassName
        {
            get
            {
                return NodeClassName;
            }
        }


        /// <summary>
        /// The document's own field values by column name (case-insensitive); null for a column it lacks.
        /// </summary>
        public Hashtable DocumentContent { get; } = new Hashtable(StringComparer.OrdinalIgnoreCase);


        /// <summary>
        /// Provider the document was read with (null for none).
        /// </summary>
        public TreeProvider TreeProvider { get; set; }


        /// <summary>
        /// New document of type T and of the given class, carrying the node's identity, provider and field values.
        /// </summary>
        public static T New<T>(TreeNode node, string className, TreeProvider provider)
            where T : TreeNode, new()
        {
            T result = new T
            {
                NodeClassName = className,
                TreeProvider = provider
            };
            if (node != null)
            {
                result.NodeID = node.NodeID;
                result.NodeSiteID = node.NodeSiteID;
                foreach (DictionaryEntry field in node.DocumentContent)
                {
                    result.DocumentContent[field.Key] = field.Value;
                }
            }
            return result;
        }
    }
}

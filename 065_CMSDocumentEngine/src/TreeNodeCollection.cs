using System;
using System.Collections.Generic;
using System.Linq;

using CMS.DataEngine;

namespace CMS.DocumentEngine
{
    /// <summary>
    /// Documents over a given set of nodes, restricted to class names and top N.
    /// </summary>
    public class TreeNodeCollection : AbstractObjectCollection
    {
        private readonly List<TreeNode> mNodes;
        private string mClassNames;


        /// <summary>
        /// Collection of the given documents.
        /// </summary>
        public TreeNodeCollection(IEnumerable<TreeNode> nodes)
        {
            mNodes = (nodes ?? Enumerable.Empty<TreeNode>()).ToList();
        }


        /// <summary>
        /// Class names of the documents kept, separated by semicolons; null or empty for all.
        /// </summary>
        public string ClassNames
        {
            get
            {
                return mClassNames;
            }
            set
            {
                mClassNames = value;
                ClearItems();
            }
        }


        protected override AbstractObjectCollection CreateNewCollection()
        {
            return new TreeNodeCollection(mNodes) { mClassNames = mClassNames };
        }


        protected override IEnumerable<object> LoadItems()
        {
            IEnumerable<TreeNode> nodes = mNodes;
            if (!string.IsNullOrEmpty(mClassNames))
            {
                var names = new HashSet<string>(mClassNames.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(n => n.Trim()), StringComparer.OrdinalIgnoreCase);
                nodes = nodes.Where(n => names.Contains(n.ClassName ?? ""));
            }
            if (TopN > 0)
            {
                nodes = nodes.Take(TopN);
            }
            return nodes.Cast<object>().ToList();
        }
    }
}

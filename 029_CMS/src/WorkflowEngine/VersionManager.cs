using CMS.DocumentEngine;

namespace CMS.WorkflowEngine
{
    /// <summary>
    /// Versions of the documents of a tree provider. Documents keep no version history here: the current version of a
    /// document is the document as stored.
    /// </summary>
    public class VersionManager
    {
        /// <summary>
        /// Tree provider of the documents.
        /// </summary>
        public TreeProvider TreeProvider { get; private set; }


        /// <summary>
        /// Version manager of the tree provider's documents.
        /// </summary>
        public static VersionManager GetInstance(TreeProvider tree)
        {
            return new VersionManager { TreeProvider = tree };
        }
    }
}

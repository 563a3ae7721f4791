using CMS.DocumentEngine;

using CMS.DataEngine;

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


        /// <summary>
        /// Links the attachment history record to the document version (CMS_VersionAttachment).
        /// </summary>
        public static void AddAttachmentToVersion(int versionHistoryId, int attachmentHistoryId, GeneralConnection connection)
        {
            connection.ExecuteQuery("cms.versionattachment.addtoversion", new object[,] { { "@VersionHistoryID", versionHistoryId, null }, { "@AttachmentHistoryID", attachmentHistoryId, null } });
        }
    }
}

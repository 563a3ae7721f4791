using System;
using System.Data;

using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.SiteProvider;

namespace CMS.DocumentEngine
{
    /// <summary>
    /// Events of documents, raised by the code that saves, moves or checks documents.
    /// </summary>
    public static class DocumentEvents
    {
        public static readonly AdvancedHandler<DocumentEventArgs> Insert = new AdvancedHandler<DocumentEventArgs>();

        public static readonly AdvancedHandler<DocumentEventArgs> InsertLink = new AdvancedHandler<DocumentEventArgs>();

        public static readonly AdvancedHandler<DocumentEventArgs> InsertNewCulture = new AdvancedHandler<DocumentEventArgs>();

        public static readonly AdvancedHandler<DocumentEventArgs> Update = new AdvancedHandler<DocumentEventArgs>();

        public static readonly AdvancedHandler<DocumentEventArgs> Delete = new AdvancedHandler<DocumentEventArgs>();

        public static readonly AdvancedHandler<DocumentEventArgs> Copy = new AdvancedHandler<DocumentEventArgs>();

        public static readonly AdvancedHandler<DocumentEventArgs> Move = new AdvancedHandler<DocumentEventArgs>();

        /// <summary>
        /// Raised to filter a data set of documents by the user's permissions (in place).
        /// </summary>
        public static readonly SimpleHandler<DocumentAuthorizationEventArgs> FilterDataSetByPermissions = new SimpleHandler<DocumentAuthorizationEventArgs>();

        /// <summary>
        /// Raised after a document permission check; handlers may change the result.
        /// </summary>
        public static readonly SimpleHandler<DocumentAuthorizationEventArgs> AuthorizeDocument = new SimpleHandler<DocumentAuthorizationEventArgs>();

        /// <summary>
        /// Raised when the searchable content of a document is made; handlers may replace it.
        /// </summary>
        public static readonly SimpleHandler<DocumentEventArgs> GetContent = new SimpleHandler<DocumentEventArgs>();
    }


    /// <summary>
    /// Arguments of a document event: the document, where it goes (insert, copy, move) and the
    /// tree provider doing the work.
    /// </summary>
    public class DocumentEventArgs : EventArgs
    {
        public TreeNode Node { get; set; }

        public int TargetParentNodeID { get; set; }

        public bool IncludeChildren { get; set; }

        public TreeProvider TreeProvider { get; set; }

        /// <summary>
        /// Searchable content (content events).
        /// </summary>
        public string Content { get; set; }

        private System.Collections.Generic.List<Action> mFinishActions;


        /// <summary>
        /// Runs the action when the operation has finished (after the After handlers).
        /// </summary>
        public void CallWhenFinished(Action action)
        {
            (mFinishActions ?? (mFinishActions = new System.Collections.Generic.List<Action>())).Add(action);
        }


        /// <summary>
        /// Runs the actions given to CallWhenFinished; called by the code that raised the event when it has finished.
        /// </summary>
        public void Finish()
        {
            if (mFinishActions != null)
            {
                mFinishActions.ForEach(a => a());
            }
        }
    }


    /// <summary>
    /// Arguments of a document permission check or filter.
    /// </summary>
    public class DocumentAuthorizationEventArgs : EventArgs
    {
        public UserInfo User { get; set; }

        public TreeNode Document { get; set; }

        public string PermissionName { get; set; }

        public AuthorizationResultEnum AuthorizationResult { get; set; }

        /// <summary>
        /// Documents to filter (filter events).
        /// </summary>
        public DataSet Data { get; set; }
    }
}

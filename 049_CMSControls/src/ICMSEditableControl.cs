using System;
using System.Collections.Generic;

using CMS.DocumentEngine;
using CMS.ExtendedControls;
using CMS.PortalEngine;

namespace CMS.Controls
{
    /// <summary>
    /// Editable region of a page: loads its content from the page and saves it back.
    /// </summary>
    public interface ICMSEditableControl
    {
        /// <summary>Page manager of the control.</summary>
        IPageManager PageManager { get; set; }

        /// <summary>Loads the content of the region from the page.</summary>
        void LoadContent(PageInfo pageInfo);

        /// <summary>Saves the content of the region to the page.</summary>
        void SaveContent(PageInfo pageInfo);

        /// <summary>True if the region edits with an HTML editor whose toolbar is at the location.</summary>
        bool UsesHtmlEditor(string toolbarLocation);

        /// <summary>True if the content is valid.</summary>
        bool IsValid();

        /// <summary>Client IDs of the fields to check spelling in, or null.</summary>
        List<string> GetSpellCheckFields();
    }


    /// <summary>
    /// Arguments of the document manager's events.
    /// </summary>
    public class DocumentManagerEventArgs : EventArgs
    {
        /// <summary>Document of the action.</summary>
        public TreeNode Node { get; set; }

        /// <summary>Name of the action (Save, CheckOut, UndoCheckout, ...).</summary>
        public string ActionName { get; set; }

        /// <summary>False when a validation handler refuses the data.</summary>
        public bool IsValid { get; set; } = true;
    }


    /// <summary>
    /// Manager of a page's document: loads it and saves it raising its events.
    /// </summary>
    public interface ICMSDocumentManager
    {
        /// <summary>The document.</summary>
        TreeNode Node { get; }

        /// <summary>Messages placeholder of the page.</summary>
        MessagesPlaceHolder LocalMessagesPlaceHolder { get; set; }

        /// <summary>Raised when the document's data are loaded.</summary>
        event EventHandler<DocumentManagerEventArgs> OnLoadData;

        /// <summary>Raised before saving to validate the data.</summary>
        event EventHandler<DocumentManagerEventArgs> OnValidateData;

        /// <summary>Raised to put the data into the document before it is saved.</summary>
        event EventHandler<DocumentManagerEventArgs> OnSaveData;

        /// <summary>Raised after an action.</summary>
        event EventHandler<DocumentManagerEventArgs> OnAfterAction;

        /// <summary>Validates the data and saves the document; false when the data are not valid.</summary>
        bool SaveDocument();
    }


    /// <summary>
    /// Document manager of a page over its document (the node of the alias path, site and culture): saving raises the
    /// validation, then the saving of the data into the node, then updates the node and raises the after action.
    /// </summary>
    public class DocumentManager : ICMSDocumentManager
    {
        private readonly Func<TreeNode> mGetNode;
        private TreeNode mNode;


        /// <summary>
        /// Manager of the document the function gives (read once, when first needed).
        /// </summary>
        public DocumentManager(Func<TreeNode> getNode)
        {
            mGetNode = getNode;
        }


        /// <inheritdoc />
        public TreeNode Node => mNode ?? (mNode = mGetNode());

        /// <inheritdoc />
        public MessagesPlaceHolder LocalMessagesPlaceHolder { get; set; }

        /// <inheritdoc />
        public event EventHandler<DocumentManagerEventArgs> OnLoadData;

        /// <inheritdoc />
        public event EventHandler<DocumentManagerEventArgs> OnValidateData;

        /// <inheritdoc />
        public event EventHandler<DocumentManagerEventArgs> OnSaveData;

        /// <inheritdoc />
        public event EventHandler<DocumentManagerEventArgs> OnAfterAction;


        /// <summary>
        /// Raises the loading of the data.
        /// </summary>
        public void LoadData()
        {
            OnLoadData?.Invoke(this, new DocumentManagerEventArgs { Node = Node, ActionName = "Load" });
        }


        /// <inheritdoc />
        public bool SaveDocument()
        {
            var args = new DocumentManagerEventArgs { Node = Node, ActionName = "Save" };
            OnValidateData?.Invoke(this, args);
            if (!args.IsValid)
            {
                return false;
            }
            OnSaveData?.Invoke(this, args);
            DocumentHelper.UpdateDocument(Node, Node.TreeProvider);
            OnAfterAction?.Invoke(this, args);
            return true;
        }
    }
}

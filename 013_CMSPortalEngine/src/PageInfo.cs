using System;
using System.Collections;
using System.Linq;
using System.Xml;

using CMS.DocumentEngine;

namespace CMS.PortalEngine
{
    /// <summary>
    /// The document a request shows, with its page settings (only the ones the built callers read).
    /// </summary>
    public class PageInfo
    {
        /// <summary>
        /// Whether visits of the document are logged as activities.
        /// </summary>
        public bool DocumentLogActivity { get; set; }


        /// <summary>
        /// Class name of the document (page type).
        /// </summary>
        public string ClassName { get; set; }


        /// <summary>
        /// Content of the page's editable regions by region name (case-insensitive); null for a region it lacks.
        /// </summary>
        public Hashtable EditableItems => mEditableItems;

        private Hashtable mEditableItems = new Hashtable(StringComparer.OrdinalIgnoreCase);


        /// <summary>
        /// The page template the page is shown with, null when none is loaded.
        /// </summary>
        public PageTemplateInfo UsedPageTemplateInfo { get; set; }

        /// <summary>
        /// Content of the page's editable web parts by web part ID (case-insensitive).
        /// </summary>
        public Hashtable EditableWebParts { get; private set; } = new Hashtable(StringComparer.OrdinalIgnoreCase);

        /// <summary>Node ID.</summary>
        public int NodeID { get; set; }

        /// <summary>Alias path of the node.</summary>
        public string NodeAliasPath { get; set; }

        /// <summary>ID of the parent node.</summary>
        public int NodeParentID { get; set; }

        /// <summary>ID of the culture version.</summary>
        public int DocumentID { get; set; }

        /// <summary>Culture of the version.</summary>
        public string DocumentCulture { get; set; }

        /// <summary>Name of the document.</summary>
        public string DocumentName { get; set; }

        /// <summary>ID of the page template the document names, 0 for none.</summary>
        public int DocumentPageTemplateID { get; set; }

        /// <summary>URL path of the document, empty for none.</summary>
        public string DocumentUrlPath { get; set; }

        /// <summary>Page of the parent document, when loaded.</summary>
        public PageInfo ParentPageInfo { get; set; }

        /// <summary>Page of the child document, when loaded.</summary>
        public PageInfo ChildPageInfo { get; set; }


        /// <summary>
        /// Name of the document.
        /// </summary>
        public string GetDocumentName()
        {
            return DocumentName;
        }


        /// <summary>
        /// Content of the editable regions and web parts as XML: &lt;content&gt; with &lt;region id=".."&gt; and
        /// &lt;webpart id=".."&gt; elements holding the values.
        /// </summary>
        public string DocumentContent
        {
            get
            {
                var doc = new XmlDocument();
                var content = doc.AppendChild(doc.CreateElement("content"));
                Action<Hashtable, string> add = (items, name) =>
                {
                    foreach (DictionaryEntry item in items)
                    {
                        var element = (XmlElement)content.AppendChild(doc.CreateElement(name));
                        element.SetAttribute("id", Convert.ToString(item.Key).ToLowerInvariant());
                        element.AppendChild(doc.CreateCDataSection(Convert.ToString(item.Value)));
                    }
                };
                add(EditableItems, "region");
                add(EditableWebParts, "webpart");
                return content.OuterXml;
            }
        }


        /// <summary>
        /// Loads the editable regions and web parts from the content XML (see DocumentContent); empty loads nothing.
        /// </summary>
        public void LoadContentXml(string contentXml)
        {
            EditableItems.Clear();
            EditableWebParts.Clear();
            if (string.IsNullOrEmpty(contentXml))
            {
                return;
            }
            var doc = new XmlDocument();
            doc.LoadXml(contentXml);
            foreach (XmlElement element in doc.DocumentElement.ChildNodes.OfType<XmlElement>())
            {
                var items = (element.Name == "webpart") ? EditableWebParts : EditableItems;
                items[element.GetAttribute("id")] = element.InnerText;
            }
        }


        /// <summary>
        /// Loads the content of the document's current version (its DocumentContent).
        /// </summary>
        public void LoadVersion(TreeNode node)
        {
            if (node != null)
            {
                LoadContentXml(Convert.ToString(node.GetValue("DocumentContent")));
            }
        }


        /// <summary>
        /// Loads the content of the page's document as stored.
        /// </summary>
        public void LoadVersion()
        {
            LoadVersion(DocumentHelper.GetDocument(DocumentID, new TreeProvider()));
        }


        /// <summary>
        /// Copy of the page with copies of its editable content.
        /// </summary>
        public PageInfo Clone()
        {
            var clone = (PageInfo)MemberwiseClone();
            clone.EditableWebParts = new Hashtable(EditableWebParts, StringComparer.OrdinalIgnoreCase);
            clone.mEditableItems = new Hashtable(EditableItems, StringComparer.OrdinalIgnoreCase);
            return clone;
        }
    }
}

using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;

using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.SettingsProvider;

namespace CMS.DocumentEngine
{
    /// <summary>
    /// A document of the content tree: its node (CMS_Tree), its culture version (CMS_Document)
    /// and the fields of its document type (the class's CONTENT_ table), all read and written by
    /// column name.
    /// </summary>
    public class TreeNode : BaseInfo
    {
        /// <summary>
        /// Type information.
        /// </summary>
        public static readonly ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(TreeProvider), "cms.document", "cms.document", "DocumentID", "DocumentModifiedWhen", "NodeGUID", "NodeAlias", "DocumentName", null, "NodeSiteID", "NodeParentID", null);


        /// <summary>
        /// New document.
        /// </summary>
        public TreeNode()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// New document of the given document type (class name such as "CMS.Folder").
        /// </summary>
        public TreeNode(string className)
            : this()
        {
            NodeClassName = className;
        }


        /// <summary>
        /// Document read from a row of the joined tree, document and type data.
        /// </summary>
        public TreeNode(DataRow dr, TreeProvider provider)
            : this()
        {
            foreach (DataColumn column in dr.Table.Columns)
            {
                DocumentContent[column.ColumnName] = dr[column];
            }
            TreeProvider = provider;
        }


        /// <summary>
        /// Document read from a row of the joined data (the class name is read from the row).
        /// </summary>
        public TreeNode(DataRow dr, string className)
            : this(dr, (TreeProvider)null)
        {
        }


        /// <summary>
        /// True when the document is published now: within DocumentPublishFrom and DocumentPublishTo.
        /// </summary>
        public bool PublishedVersionExists
        {
            get
            {
                DateTime now = DateTime.Now;
                return (DocumentPublishFrom <= now) && (now <= DocumentPublishTo);
            }
        }


        /// <summary>
        /// ID of the document in the search index (its DocumentID).
        /// </summary>
        public string GetSearchID()
        {
            return DocumentID.ToString();
        }


        #region "Fields"

        /// <summary>
        /// The document's field values by column name (case-insensitive); null for a column it lacks.
        /// </summary>
        public Hashtable DocumentContent { get; } = new Hashtable(StringComparer.OrdinalIgnoreCase);


        public override object GetValue(string columnName)
        {
            object value = DocumentContent[columnName];
            return (value == DBNull.Value) ? null : value;
        }


        public override bool SetValue(string columnName, object value)
        {
            DocumentContent[columnName] = value;
            return true;
        }


        public override bool TryGetValue(string columnName, out object value)
        {
            value = GetValue(columnName);
            return DocumentContent.ContainsKey(columnName);
        }


        /// <summary>
        /// True if the document has a value of the column or its class (ClassStructureInfo.GetTreeNodeDataSet) has the column.
        /// </summary>
        public override bool ContainsColumn(string columnName)
        {
            return DocumentContent.ContainsKey(columnName) || GetStructure(NodeClassName).Columns.Contains(columnName);
        }


        private static readonly ConcurrentDictionary<string, DataTable> mStructures = new ConcurrentDictionary<string, DataTable>(StringComparer.OrdinalIgnoreCase);


        private static DataTable GetStructure(string className)
        {
            return mStructures.GetOrAdd(className ?? "", name => ClassStructureInfo.GetTreeNodeDataSet(name, true, true).Tables[0]);
        }


        protected override List<string> GetColumnNames()
        {
            return DocumentContent.Keys.Cast<string>().ToList();
        }


        /// <summary>
        /// Class name of the document's data: the document's class.
        /// </summary>
        public override string ObjectClassName
        {
            get
            {
                return NodeClassName ?? base.ObjectClassName;
            }
        }


        /// <summary>
        /// Integer value of the column, 0 for none.
        /// </summary>
        public int GetIntegerValue(string columnName)
        {
            return GetIntegerValue(columnName, 0);
        }


        public int NodeID
        {
            get { return GetIntegerValue("NodeID", 0); }
            set { SetValue("NodeID", value); }
        }


        /// <summary>
        /// ID of the site the node belongs to.
        /// </summary>
        public int NodeSiteID
        {
            get { return GetIntegerValue("NodeSiteID", 0); }
            set { SetValue("NodeSiteID", value); }
        }


        public int NodeParentID
        {
            get { return GetIntegerValue("NodeParentID", 0); }
            set { SetValue("NodeParentID", value); }
        }


        public string NodeAliasPath
        {
            get { return GetStringValue("NodeAliasPath", ""); }
            set { SetValue("NodeAliasPath", value); }
        }


        /// <summary>
        /// URL path of the document, empty for none.
        /// </summary>
        public string DocumentUrlPath
        {
            get { return GetStringValue("DocumentUrlPath", ""); }
        }


        public string NodeAlias
        {
            get { return GetStringValue("NodeAlias", ""); }
            set { SetValue("NodeAlias", value); }
        }


        public Guid NodeGUID
        {
            get { return GetGuidValue("NodeGUID", Guid.Empty); }
            set { SetValue("NodeGUID", value); }
        }


        /// <summary>
        /// Code name of the document's class (page type), e.g. "cms.menuitem".
        /// </summary>
        public string NodeClassName
        {
            get { return GetStringValue("ClassName", null); }
            set { SetValue("ClassName", value); }
        }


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


        public int DocumentID
        {
            get { return GetIntegerValue("DocumentID", 0); }
            set { SetValue("DocumentID", value); }
        }


        public string DocumentName
        {
            get { return GetStringValue("DocumentName", ""); }
            set { SetValue("DocumentName", value); }
        }


        public string NodeName
        {
            get { return GetStringValue("NodeName", ""); }
        }


        /// <summary>
        /// ID of the user who checked the document out, 0 for none.
        /// </summary>
        public int DocumentCheckedOutByUserID => GetIntegerValue("DocumentCheckedOutByUserID", 0);


        /// <summary>
        /// True while the document is checked out.
        /// </summary>
        public bool IsCheckedOut => DocumentCheckedOutByUserID > 0;


        /// <summary>
        /// Name of the document (its node name when it has none).
        /// </summary>
        public string GetDocumentName()
        {
            return (DocumentName != "") ? DocumentName : NodeName;
        }


        public int DocumentPageTemplateID
        {
            get { return GetIntegerValue("DocumentPageTemplateID"); }
        }


        public int NodeTemplateID
        {
            get { return GetIntegerValue("NodeTemplateID"); }
        }


        public int NodeWireframeTemplateID
        {
            get { return GetIntegerValue("NodeWireframeTemplateID"); }
        }


        public int DocumentStylesheetID
        {
            get { return GetIntegerValue("DocumentStylesheetID"); }
        }


        public int NodeSKUID
        {
            get { return GetIntegerValue("NodeSKUID"); }
        }


        public int DocumentTagGroupID
        {
            get { return GetIntegerValue("DocumentTagGroupID"); }
        }


        /// <summary>
        /// Column of the page template the document uses: the node's when the document has none.
        /// </summary>
        public string GetUsedPageTemplateIdColumn()
        {
            return (DocumentPageTemplateID > 0) ? "DocumentPageTemplateID" : "NodeTemplateID";
        }


        public string DocumentCulture
        {
            get { return GetStringValue("DocumentCulture", ""); }
            set { SetValue("DocumentCulture", value); }
        }


        /// <summary>
        /// Start of publishing, DateTime.MinValue when not set.
        /// </summary>
        public DateTime DocumentPublishFrom
        {
            get { return GetDateTimeValue("DocumentPublishFrom", DateTime.MinValue); }
            set { SetValue("DocumentPublishFrom", (value == DateTime.MinValue) ? null : (object)value); }
        }


        /// <summary>
        /// End of publishing, DateTime.MaxValue when not set (published for ever).
        /// </summary>
        public DateTime DocumentPublishTo
        {
            get { return GetDateTimeValue("DocumentPublishTo", DateTime.MaxValue); }
            set { SetValue("DocumentPublishTo", (value == DateTime.MaxValue) ? null : (object)value); }
        }


        /// <summary>
        /// URL of the document that stays the same when it is moved or renamed (by its node
        /// GUID), absolute within a request.
        /// </summary>
        public string PermanentURL
        {
            get
            {
                string url = URLHelper.ResolveUrl("~/permanent/" + NodeGUID + "/" + NodeAlias + ".aspx");
                HttpContext context = HttpContext.Current;
                return (context != null) ? context.Request.Url.GetLeftPart(UriPartial.Authority) + url : url;
            }
        }

        #endregion


        /// <summary>
        /// Child documents in the document's culture, by node ID.
        /// </summary>
        public List<TreeNode> Children
        {
            get
            {
                TreeProvider tree = TreeProvider ?? new TreeProvider();
                return tree.SelectNodes(null, "/%", DocumentCulture, false, null, "NodeParentID = " + NodeID, "NodeID", -1, false).Tables
                    .Cast<DataTable>().SelectMany(t => t.Rows.Cast<DataRow>()).Select(dr => new TreeNode(dr, tree)).ToList();
            }
        }


        /// <summary>
        /// Links of the document placed elsewhere in the tree (documents keep none here).
        /// </summary>
        public List<TreeNode> Links
        {
            get { return new List<TreeNode>(); }
        }


        /// <summary>
        /// Objects connected to the document by collection name (none are declared).
        /// </summary>
        public InfoObjectCollections ConnectedObjects
        {
            get { return new InfoObjectCollections(Generalized, new string[0]); }
        }


        /// <summary>
        /// The document's values as an XML element (see GeneralizedInfo.ToXML).
        /// </summary>
        public string ToXML(string rootName, bool binary)
        {
            return Generalized.ToXML(rootName, binary);
        }


        /// <summary>
        /// The document's values as a JSON object (see GeneralizedInfo.ToJSON).
        /// </summary>
        public string ToJSON(string rootName, bool binary)
        {
            return Generalized.ToJSON(rootName, binary);
        }


        /// <summary>
        /// Provider the document was read with (null for none).
        /// </summary>
        public TreeProvider TreeProvider { get; set; }


        /// <summary>
        /// Saves the document's changes with its provider (DocumentHelper.UpdateDocument).
        /// </summary>
        public override void Update()
        {
            DocumentHelper.UpdateDocument(this, TreeProvider ?? new TreeProvider());
        }


        /// <summary>
        /// New document of type T and of the given class, carrying the node's identity, provider and field values.
        /// </summary>
        public static T New<T>(TreeNode node, string className, TreeProvider provider)
            where T : TreeNode, new()
        {
            T result = new T();
            if (node != null)
            {
                foreach (DictionaryEntry field in node.DocumentContent)
                {
                    result.DocumentContent[field.Key] = field.Value;
                }
            }
            result.NodeClassName = className;
            result.TreeProvider = provider;
            return result;
        }


        #region "Import"

        /// <summary>
        /// Document read from a row of the joined data, of the class, for the provider.
        /// </summary>
        public TreeNode(DataRow dr, string className, TreeProvider provider)
            : this(dr, provider)
        {
            NodeClassName = className;
        }


        /// <summary>
        /// Inserts the document as a new node under the parent node (see DocumentHelper.InsertDocument).
        /// </summary>
        public void Insert(int parentNodeId)
        {
            DocumentHelper.InsertDocument(this, parentNodeId, TreeProvider);
        }


        /// <summary>
        /// Inserts the document as a new culture version of its node (NodeID).
        /// </summary>
        public void InsertAsNewCultureVersion()
        {
            DocumentHelper.InsertNewCultureVersion(this, TreeProvider);
        }

        #endregion
    }
}

using System;
using System.Data;

using CMS.CMSHelper;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.SiteProvider;
using CMS.Staging;
using CMS.Synchronization;
using CMS.WorkflowEngine;

namespace CMS.DocumentEngine
{
    /// <summary>
    /// Saves documents (node, culture version and the fields of the document type) raising the
    /// document events, attaches files, and reads documents outside the live site.
    /// </summary>
    public static class DocumentHelper
    {
        /// <summary>
        /// Query for documents (DocumentQuery).
        /// </summary>
        public static DocumentQuery GetDocuments()
        {
            return new DocumentQuery();
        }


        #region "Saving"

        /// <summary>
        /// Inserts the document under the parent node: the node's alias is made from the document
        /// name (TreePathUtils.GetSafeNodeAlias), the culture defaults to the site's.
        /// </summary>
        public static void InsertDocument(TreeNode node, int parentNodeId, TreeProvider tree)
        {
            DataClass parent = new DataClass("cms.tree", parentNodeId, tree.Connection);
            if (parent.IsEmpty())
            {
                throw new Exception("[DocumentHelper.InsertDocument]: Parent node '" + parentNodeId + "' not found.");
            }
            DataRow cls = GetClass(node.NodeClassName, tree.Connection);

            int siteId = ValidationHelper.GetInteger(parent.GetValue("NodeSiteID"), 0);
            string siteName = SiteInfoProvider.GetSiteName(siteId);
            node.NodeClassName = Convert.ToString(cls["ClassName"]);
            node.SetValue("NodeClassID", cls["ClassID"]);
            node.SetValue("ClassTableName", cls["ClassTableName"]);
            node.NodeSiteID = siteId;
            node.NodeParentID = parentNodeId;
            if (node.NodeAlias == "")
            {
                node.NodeAlias = TreePathUtils.GetSafeNodeAlias(node.DocumentName, siteName);
            }
            node.SetValue("NodeName", node.DocumentName);
            node.NodeAliasPath = ValidationHelper.GetString(parent.GetValue("NodeAliasPath"), "").TrimEnd('/') + "/" + node.NodeAlias;
            node.SetValue("NodeLevel", ValidationHelper.GetInteger(parent.GetValue("NodeLevel"), 0) + 1);
            if (node.NodeGUID == Guid.Empty)
            {
                node.NodeGUID = Guid.NewGuid();
            }
            if (node.DocumentCulture == "")
            {
                node.DocumentCulture = CultureHelper.GetDefaultCulture(siteName);
            }
            node.SetValue("DocumentModifiedWhen", DateTime.Now);
            node.TreeProvider = tree;

            var e = new DocumentEventArgs { Node = node, TargetParentNodeID = parentNodeId, TreeProvider = tree };
            DocumentEvents.Insert.RaiseBefore(null, e);
            if (IsCoupled(node))
            {
                node.SetValue("DocumentForeignKeyValue", Save(node, node.NodeClassName, tree.Connection, true));
            }
            node.NodeID = Save(node, "cms.tree", tree.Connection, true);
            node.SetValue("DocumentNodeID", node.NodeID);
            node.DocumentID = Save(node, "cms.document", tree.Connection, true);
            DocumentEvents.Insert.RaiseAfter(null, e);
        }


        /// <summary>
        /// Saves the changes of the document.
        /// </summary>
        public static void UpdateDocument(TreeNode node, TreeProvider tree)
        {
            node.SetValue("DocumentModifiedWhen", DateTime.Now);

            var e = new DocumentEventArgs { Node = node, TreeProvider = tree };
            DocumentEvents.Update.RaiseBefore(null, e);
            if (IsCoupled(node))
            {
                Save(node, node.NodeClassName, tree.Connection, false);
            }
            Save(node, "cms.tree", tree.Connection, false);
            Save(node, "cms.document", tree.Connection, false);
            DocumentEvents.Update.RaiseAfter(null, e);
            e.Finish();
        }


        /// <summary>
        /// Deletes the culture version of the document (all versions with deleteAllCultures) with
        /// its attachments and fields; the node goes with its last version.
        /// </summary>
        public static void DeleteDocument(TreeNode node, TreeProvider tree, bool deleteAllCultures, bool destroyHistory, bool deleteProduct)
        {
            var e = new DocumentEventArgs { Node = node, TreeProvider = tree };
            DocumentEvents.Delete.RaiseBefore(null, e);

            DataSet versions = tree.Connection.ExecuteQuery("cms.document.selectall", new object[,] { { "@NodeID", node.NodeID, null } }, "DocumentNodeID = @NodeID");
            int left = versions.Tables[0].Rows.Count;
            foreach (DataRow version in versions.Tables[0].Rows)
            {
                int documentId = ValidationHelper.GetInteger(version["DocumentID"], 0);
                if (deleteAllCultures || (documentId == node.DocumentID))
                {
                    tree.Connection.ExecuteQuery("cms.attachment.deleteall", new object[,] { { "@DocumentID", documentId, null } }, "AttachmentDocumentID = @DocumentID");
                    if (IsCoupled(node))
                    {
                        new DataClass(node.NodeClassName, version["DocumentForeignKeyValue"], tree.Connection).Delete();
                    }
                    new DataClass("cms.document", documentId, tree.Connection).Delete();
                    left--;
                }
            }
            if (left == 0)
            {
                new DataClass("cms.tree", node.NodeID, tree.Connection).Delete();
            }

            DocumentEvents.Delete.RaiseAfter(null, e);
        }


        /// <summary>
        /// Stores the file as an attachment of the document (CMS_Attachment) and its GUID in the
        /// document's column; the document is saved by the caller.
        /// </summary>
        public static void AddAttachment(TreeNode node, string guidColumnName, string filePath, TreeProvider tree)
        {
            node.SetValue(guidColumnName, new AttachmentManager(tree.Connection).AddAttachment(filePath, node.DocumentID, node.NodeSiteID));
        }


        private static bool IsCoupled(TreeNode node)
        {
            return ValidationHelper.GetString(node.GetValue("ClassTableName"), "") != "";
        }


        /// <summary>
        /// The row of the class (any letter case).
        /// </summary>
        private static DataRow GetClass(string className, GeneralConnection conn)
        {
            DataSet ds = conn.ExecuteQuery("cms.class.selectall", new object[,] { { "@ClassName", (className ?? "").ToLowerInvariant(), null } }, "LOWER(ClassName) = @ClassName");
            if (ds.Tables[0].Rows.Count == 0)
            {
                throw new Exception("[DocumentHelper.GetClass]: Document type '" + className + "' not found.");
            }
            return ds.Tables[0].Rows[0];
        }


        /// <summary>
        /// Writes the document's values of the class's columns to its row (inserted or updated)
        /// and returns the row's ID; an inserted row's values come back to the document.
        /// </summary>
        private static int Save(TreeNode node, string className, GeneralConnection conn, bool insert)
        {
            DataClass dc = new DataClass(className, conn);
            foreach (string column in dc.ColumnNames)
            {
                if (node.DocumentContent.ContainsKey(column))
                {
                    dc.SetValue(column, node.GetValue(column));
                }
            }
            if (!insert)
            {
                dc.Update();
                return dc.ID;
            }

            dc.Insert();
            foreach (string column in dc.ColumnNames)
            {
                node.SetValue(column, dc.GetValue(column));
            }
            return dc.ID;
        }

        #endregion


        #region "Staging"

        /// <summary>
        /// Logs a staging task of the type for each culture version of the documents at the alias path
        /// (see TreeProvider.SelectNodes), for each enabled server of the site except serverId; without
        /// keepTaskData the earlier tasks of the documents are dropped first. runAsync logs in the
        /// background (DocumentTaskWorker).
        /// </summary>
        public static void LogSynchronization(string siteName, string aliasPath, TaskTypeEnum taskType, TreeProvider tree, int serverId, bool keepTaskData, bool runAsync)
        {
            if (runAsync)
            {
                new DocumentTaskWorker { SiteName = siteName, AliasPath = aliasPath, TaskType = taskType, ServerId = serverId, KeepTaskData = keepTaskData }.RunMultipleAsync();
                return;
            }

            foreach (DataTable table in tree.SelectNodes(siteName, aliasPath, TreeProvider.ALL_CULTURES, false, null, null, "NodeLevel, NodeID", -1, false).Tables)
            {
                foreach (DataRow dr in table.Rows)
                {
                    var node = new TreeNode(dr, tree);
                    if (!keepTaskData)
                    {
                        tree.Connection.ExecuteQuery("Staging.Task.deleteall", new object[,] { { "@DocumentID", node.DocumentID, null } }, "TaskDocumentID = @DocumentID");
                    }
                    LogSynchronization(node, taskType, tree, serverId, false);
                }
            }
        }


        /// <summary>
        /// Logs a staging task of the type for the document (TaskData: its exported XML) for each enabled
        /// server of its site except serverId; runAsync logs in the background (DocumentTaskWorker).
        /// </summary>
        public static void LogSynchronization(TreeNode node, TaskTypeEnum taskType, TreeProvider tree, int serverId, bool runAsync)
        {
            if (runAsync)
            {
                new DocumentTaskWorker { Node = node, TaskType = taskType, ServerId = serverId }.RunAsync();
                return;
            }

            string data = CMSHierarchyHelper.ExportObject(new ExportObjectSettings { IncludeChildren = false }, node);
            SynchronizationHelper.LogTasks(node.NodeSiteID, serverId, taskType, node.DocumentName, data, node.DocumentID, node.NodeAliasPath, null, 0);
        }


        /// <summary>
        /// Logs the change of the order of the documents under the alias path (a ChangeOrder task of each
        /// document there); runAsync logs in the background (DocumentTaskWorker).
        /// </summary>
        public static void LogChangeOrderSynchronization(string siteName, string aliasPath, TreeProvider tree, bool runAsync)
        {
            if (runAsync)
            {
                new DocumentTaskWorker { SiteName = siteName, AliasPath = aliasPath }.RunOrderChangeAsync();
                return;
            }

            LogSynchronization(siteName, aliasPath, TaskTypeEnum.ChangeOrder, tree, 0, true, false);
        }

        #endregion


        #region "Reading outside the live site"

        /// <summary>
        /// Documents as the other view modes show them: documents keep no versions here, so the
        /// stored data is the latest.
        /// </summary>
        public static TreeNodeDataSet GetDocuments(string siteName, string aliasPath, string cultureCode, bool combineWithDefaultCulture, string classNames, string where, string orderBy, int maxRelativeLevel, bool selectOnlyPublished, Guid relationshipWithNodeGuid, string relationshipName, bool relatedNodeIsOnTheLeftSide, int topN, string columns, TreeProvider tree)
        {
            return tree.SelectNodes(siteName, aliasPath, cultureCode, combineWithDefaultCulture, classNames, where, orderBy, maxRelativeLevel, selectOnlyPublished, relationshipWithNodeGuid, relationshipName, relatedNodeIsOnTheLeftSide, topN, columns);
        }


        public static TreeNodeDataSet GetDocuments(string siteName, string aliasPath, string cultureCode, bool combineWithDefaultCulture, string classNames, string where, string orderBy, int maxRelativeLevel, bool selectOnlyPublished, int topN, string columns, TreeProvider tree)
        {
            return GetDocuments(siteName, aliasPath, cultureCode, combineWithDefaultCulture, classNames, where, orderBy, maxRelativeLevel, selectOnlyPublished, Guid.Empty, null, false, topN, columns, tree);
        }


        /// <summary>
        /// The document read again as the other view modes show it (see GetDocuments).
        /// </summary>
        public static TreeNode GetDocument(TreeNode node, TreeProvider tree)
        {
            return tree.SelectSingleDocument(node.DocumentID);
        }


        /// <summary>
        /// The culture version of the document ID, or null.
        /// </summary>
        public static TreeNode GetDocument(int documentId, TreeProvider tree)
        {
            return tree.SelectSingleDocument(documentId);
        }

        #endregion


        #region "Import"

        /// <summary>
        /// Inserts the document (its culture version and type data) as a new culture version of its
        /// node (NodeID).
        /// </summary>
        public static void InsertNewCultureVersion(TreeNode node, TreeProvider tree)
        {
            node.TreeProvider = tree;
            node.SetValue("DocumentNodeID", node.NodeID);
            node.SetValue("DocumentModifiedWhen", DateTime.Now);
            var e = new DocumentEventArgs { Node = node, TreeProvider = tree };
            DocumentEvents.Insert.RaiseBefore(null, e);
            if (IsCoupled(node))
            {
                node.SetValue("DocumentForeignKeyValue", Save(node, node.NodeClassName, tree.Connection, true));
            }
            node.DocumentID = Save(node, "cms.document", tree.Connection, true);
            DocumentEvents.Insert.RaiseAfter(null, e);
        }


        /// <summary>
        /// Creates the root document "/" (class CMS.Root, the site's default culture, parent 0) of the site.
        /// </summary>
        public static TreeNode CreateSiteRoot(string siteName, TreeProvider tree)
        {
            DataRow cls = GetClass("cms.root", tree.Connection);
            var node = new TreeNode("CMS.Root") { TreeProvider = tree };
            node.NodeClassName = Convert.ToString(cls["ClassName"]);
            node.SetValue("NodeClassID", cls["ClassID"]);
            node.NodeSiteID = SiteInfoProvider.GetSiteID(siteName);
            node.NodeParentID = 0;
            node.NodeAlias = "";
            node.NodeAliasPath = "/";
            node.SetValue("NodeName", "");
            node.SetValue("NodeLevel", 0);
            node.NodeGUID = Guid.NewGuid();
            node.SetValue("DocumentName", "");
            node.DocumentCulture = CultureHelper.GetDefaultCulture(siteName);
            node.SetValue("DocumentModifiedWhen", DateTime.Now);
            node.NodeID = Save(node, "cms.tree", tree.Connection, true);
            node.SetValue("DocumentNodeID", node.NodeID);
            node.DocumentID = Save(node, "cms.document", tree.Connection, true);
            return node;
        }


        /// <summary>
        /// Copies the values of the source document to the target: its culture version's (Document*)
        /// columns and type data with copyDocumentData, its node's (Node*) columns with copyNodeData;
        /// the target keeps its IDs.
        /// </summary>
        public static void CopyNodeData(TreeNode source, TreeNode target, bool copyNodeData, bool copyDocumentData, bool copyCoupledData, bool copyVersionedData, bool copyNonVersionedData)
        {
            foreach (string column in new System.Collections.ArrayList(source.DocumentContent.Keys))
            {
                bool nodeColumn = column.StartsWith("Node", StringComparison.OrdinalIgnoreCase);
                bool keep = column.Equals("DocumentID", StringComparison.OrdinalIgnoreCase) || column.Equals("DocumentNodeID", StringComparison.OrdinalIgnoreCase);
                if (!keep && (nodeColumn ? copyNodeData : (copyDocumentData || copyCoupledData)))
                {
                    target.SetValue(column, source.GetValue(column));
                }
            }
        }


        /// <summary>
        /// Deletes all documents of the site: their attachments, culture versions and nodes.
        /// </summary>
        public static void DeleteSiteTree(string siteName, TreeProvider tree)
        {
            ConnectionHelper.ExecuteQuery("cms.tree.deletesitetree", new object[,] { { "@SiteID", SiteInfoProvider.GetSiteID(siteName), null } });
        }

        #endregion
    }
}

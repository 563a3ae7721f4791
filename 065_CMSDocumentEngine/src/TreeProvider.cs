using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.IDataConnectionLibrary;
using CMS.SiteProvider;

namespace CMS.DocumentEngine
{
    /// <summary>
    /// Works on the document tree for a user: selects documents of a site by alias path, culture,
    /// class and publishing, reads and writes them through its connection, and the document events
    /// carry it so that their handlers know who acts.
    /// </summary>
    public class TreeProvider
    {
        /// <summary>
        /// Culture code selecting the documents of every culture.
        /// </summary>
        public const string ALL_CULTURES = "##ALL##";


        /// <summary>
        /// True to leave out the duplicates of linked documents (documents are not linked here, so there are none).
        /// </summary>
        public bool FilterOutDuplicates { get; set; } = true;


        /// <summary>
        /// True to use the default culture's version of documents not translated (the default of the selections).
        /// </summary>
        public bool CombineWithDefaultCulture { get; set; }


        /// <summary>
        /// Site name selecting the documents of every site.
        /// </summary>
        public const string ALL_SITES = null;

        private GeneralConnection mConnection;


        /// <summary>
        /// Provider acting for no particular user.
        /// </summary>
        public TreeProvider()
        {
        }


        /// <summary>
        /// Provider acting for the given user.
        /// </summary>
        public TreeProvider(UserInfo userInfo)
        {
            UserInfo = userInfo;
        }


        /// <summary>
        /// Provider acting for the given user with the given connection (null for the default one).
        /// </summary>
        public TreeProvider(UserInfo userInfo, GeneralConnection connection)
            : this(userInfo)
        {
            mConnection = connection;
        }


        /// <summary>
        /// The user the provider acts for (null for none).
        /// </summary>
        public UserInfo UserInfo { get; private set; }


        /// <summary>
        /// Connection the provider reads and writes with.
        /// </summary>
        public GeneralConnection Connection
        {
            get
            {
                return mConnection ?? (mConnection = ConnectionHelper.GetConnection());
            }
        }


        #region "Single documents"

        /// <summary>
        /// The document (culture version) with the ID, null when there is none.
        /// </summary>
        public TreeNode SelectSingleDocument(int documentId)
        {
            return First(SelectNodes(null, "/%", ALL_CULTURES, false, null, "DocumentID = " + documentId, null, -1, false, Guid.Empty, null, false, 1, null));
        }


        /// <summary>
        /// The node with the ID in the culture, combined with its site's default culture.
        /// </summary>
        public TreeNode SelectSingleNode(int nodeId, string cultureCode)
        {
            DataClass node = new DataClass("cms.tree", nodeId, Connection);
            string siteName = node.IsEmpty() ? null : SiteInfoProvider.GetSiteName(ValidationHelper.GetInteger(node.GetValue("NodeSiteID"), 0));
            return First(SelectNodes(siteName, "/%", cultureCode, true, null, "NodeID = " + nodeId, null, -1, false, Guid.Empty, null, false, 1, null));
        }


        /// <summary>
        /// The node with the ID in the culture (combined with its site's default culture; the data of its type are read with it).
        /// </summary>
        public TreeNode SelectSingleNode(int nodeId, string cultureCode, bool combineWithDefaultCulture, bool coupledData)
        {
            return SelectSingleNode(nodeId, cultureCode);
        }


        /// <summary>
        /// The document at the alias path, null when there is none.
        /// </summary>
        public TreeNode SelectSingleNode(string siteName, string aliasPath, string cultureCode, bool combineWithDefaultCulture, string className, bool selectOnlyPublished)
        {
            return SelectSingleNode(siteName, aliasPath, cultureCode, combineWithDefaultCulture, className, selectOnlyPublished, false);
        }


        /// <summary>
        /// The document at the alias path; with checkPermissions null also when the provider's user may not read it.
        /// </summary>
        public TreeNode SelectSingleNode(string siteName, string aliasPath, string cultureCode, bool combineWithDefaultCulture, string className, bool selectOnlyPublished, bool checkPermissions)
        {
            TreeNode node = First(SelectNodes(siteName, aliasPath, cultureCode, combineWithDefaultCulture, className, null, null, -1, selectOnlyPublished, 1, null));
            if ((node != null) && checkPermissions && (DocumentSecurityHelper.IsAuthorizedPerDocument(node, NodePermissionsEnum.Read, false, node.DocumentCulture, UserInfo) != AuthorizationResultEnum.Allowed))
            {
                return null;
            }
            return node;
        }


        private TreeNode First(TreeNodeDataSet ds)
        {
            DataRow row = ds.Tables.Cast<DataTable>().SelectMany(t => t.Rows.Cast<DataRow>()).FirstOrDefault();
            return (row != null) ? new TreeNode(row, this) : null;
        }

        #endregion


        #region "Document sets"

        public TreeNodeDataSet SelectNodes(string siteName, string aliasPath, string cultureCode, bool combineWithDefaultCulture, string classNames, string where)
        {
            return SelectNodes(siteName, aliasPath, cultureCode, combineWithDefaultCulture, classNames, where, null, -1, false);
        }


        public TreeNodeDataSet SelectNodes(string siteName, string aliasPath, string cultureCode, bool combineWithDefaultCulture, string classNames, string where, string orderBy, int maxRelativeLevel, bool selectOnlyPublished)
        {
            return SelectNodes(siteName, aliasPath, cultureCode, combineWithDefaultCulture, classNames, where, orderBy, maxRelativeLevel, selectOnlyPublished, Guid.Empty, null, false, 0, null);
        }


        public TreeNodeDataSet SelectNodes(string siteName, string aliasPath, string cultureCode, bool combineWithDefaultCulture, string classNames, string where, string orderBy, int maxRelativeLevel, bool selectOnlyPublished, int topN, string columns)
        {
            return SelectNodes(siteName, aliasPath, cultureCode, combineWithDefaultCulture, classNames, where, orderBy, maxRelativeLevel, selectOnlyPublished, Guid.Empty, null, false, topN, columns);
        }


        public TreeNodeDataSet SelectNodes(string siteName, string aliasPath, string cultureCode, bool combineWithDefaultCulture, string classNames, string where, string orderBy, int maxRelativeLevel, bool selectOnlyPublished, Guid relationshipWithNodeGuid, string relationshipName, bool relatedNodeIsOnTheLeftSide)
        {
            return SelectNodes(siteName, aliasPath, cultureCode, combineWithDefaultCulture, classNames, where, orderBy, maxRelativeLevel, selectOnlyPublished, relationshipWithNodeGuid, relationshipName, relatedNodeIsOnTheLeftSide, 0, null);
        }


        /// <summary>
        /// Documents of the site (all sites for null) at the alias paths (separated by ";", "%"
        /// matching any text, e.g. "/News/%" for all below /News), one table per class with the
        /// class's fields. The culture "##ALL##" takes every culture version; otherwise a node
        /// missing in the culture is taken in the site's default culture when combining.
        /// Published means within DocumentPublishFrom and DocumentPublishTo (empty: open).
        /// maxRelativeLevel (-1 for all) counts levels below a single path; topN (0 for all) and
        /// columns (null for all) apply per class.
        /// </summary>
        public TreeNodeDataSet SelectNodes(string siteName, string aliasPath, string cultureCode, bool combineWithDefaultCulture, string classNames, string where, string orderBy, int maxRelativeLevel, bool selectOnlyPublished, Guid relationshipWithNodeGuid, string relationshipName, bool relatedNodeIsOnTheLeftSide, int topN, string columns)
        {
            var conditions = new List<string>();
            var parameters = new List<object[]>();
            Func<object, string> param = value =>
            {
                string name = "@TreeP" + parameters.Count;
                parameters.Add(new[] { name, value });
                return name;
            };

            if (!string.IsNullOrEmpty(siteName))
            {
                conditions.Add("NodeSiteID = " + param(SiteInfoProvider.GetSiteID(siteName)));
            }

            string[] paths = (aliasPath ?? "/%").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            conditions.Add("(" + string.Join(" OR ", paths.Select(p => "NodeAliasPath " + (p.Contains("%") ? "LIKE " : "= ") + param(p.Trim()))) + ")");
            if ((maxRelativeLevel >= 0) && (paths.Length == 1))
            {
                string basePath = paths[0].Trim().TrimEnd('%').TrimEnd('/');
                int baseLevel = basePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Length;
                conditions.Add("NodeLevel <= " + param(baseLevel + maxRelativeLevel));
            }

            if (!string.IsNullOrEmpty(cultureCode) && (cultureCode != ALL_CULTURES))
            {
                string culture = param(cultureCode);
                if (combineWithDefaultCulture)
                {
                    conditions.Add("(DocumentCulture = " + culture + " OR (DocumentCulture = " + param(CultureHelper.GetDefaultCulture(siteName ?? "")) + " AND NodeID NOT IN (SELECT DocumentNodeID FROM CMS_Document WHERE DocumentCulture = " + culture + ")))");
                }
                else
                {
                    conditions.Add("DocumentCulture = " + culture);
                }
            }

            if (selectOnlyPublished)
            {
                string now = param(DateTime.Now);
                conditions.Add("(DocumentPublishFrom IS NULL OR DocumentPublishFrom <= " + now + ") AND (DocumentPublishTo IS NULL OR DocumentPublishTo >= " + now + ")");
            }

            if (!string.IsNullOrEmpty(classNames))
            {
                conditions.Add("LOWER(ClassName) IN (" + string.Join(", ", classNames.Split(';').Select(c => param(c.Trim().ToLowerInvariant()))) + ")");
            }

            if ((relationshipWithNodeGuid != Guid.Empty) && !string.IsNullOrEmpty(relationshipName))
            {
                string related = relatedNodeIsOnTheLeftSide ? "LeftNodeID" : "RightNodeID";
                string selected = relatedNodeIsOnTheLeftSide ? "RightNodeID" : "LeftNodeID";
                conditions.Add("NodeID IN (SELECT R." + selected + " FROM CMS_Relationship R JOIN CMS_Tree T ON T.NodeID = R." + related + " WHERE T.NodeGUID = " + param(relationshipWithNodeGuid) + " AND R.RelationshipName = " + param(relationshipName) + ")");
            }

            if (!string.IsNullOrEmpty(where))
            {
                conditions.Add("(" + where + ")");
            }

            string whereText = string.Join(" AND ", conditions);
            Func<object[,]> values = () =>
            {
                object[,] array = new object[parameters.Count, 3];
                for (int i = 0; i < parameters.Count; i++)
                {
                    array[i, 0] = parameters[i][0];
                    array[i, 1] = parameters[i][1];
                }
                return array;
            };

            // One table per class, joined with the class's own table when it has one
            TreeNodeDataSet result = new TreeNodeDataSet();
            DataSet classes = Connection.ExecuteQuery("cms.document.selectclasses", values(), whereText);
            foreach (DataRow cls in classes.Tables[0].Rows)
            {
                string className = Convert.ToString(cls["ClassName"]);
                string sql = "SELECT " + ((topN > 0) ? "TOP " + topN + " " : "") + (string.IsNullOrEmpty(columns) ? "*" : columns) + " FROM View_CMS_Tree_Joined";
                if (ValidationHelper.GetString(cls["ClassTableName"], "") != "")
                {
                    ClassStructureInfo info = ClassStructureInfo.GetClassInfo(className, Connection);
                    sql += " LEFT JOIN [" + info.TableName + "] ON [" + info.TableName + "].[" + info.IDColumn + "] = View_CMS_Tree_Joined.DocumentForeignKeyValue";
                }
                sql += " WHERE ClassName = " + param(className) + " AND " + whereText + (string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY " + orderBy);

                DataTable table = Connection.DataConnection.ExecuteQuery(sql, values(), QueryTypeEnum.SQLQuery).Tables[0].Copy();
                table.TableName = className;
                result.Tables.Add(table);
            }

            return result;
        }

        #endregion


        /// <summary>
        /// The document at the alias path in the culture (ALL_CULTURES: any), null when there is none.
        /// </summary>
        public TreeNode SelectSingleNode(string siteName, string aliasPath, string cultureCode)
        {
            return SelectSingleNode(siteName, aliasPath, cultureCode, false, null, false);
        }


        /// <summary>
        /// Creates the root document of the site (see DocumentHelper.CreateSiteRoot).
        /// </summary>
        public TreeNode CreateSiteRoot(string siteName)
        {
            return DocumentHelper.CreateSiteRoot(siteName, this);
        }
    }
}

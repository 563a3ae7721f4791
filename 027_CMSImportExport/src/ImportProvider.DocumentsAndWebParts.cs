/*
 * Imports global and site objects from exported XML data sets into the database and rewrites every
 * foreign key through maps from old IDs to new IDs. Each public method reads one or more tables
 * through GetDataSetFromXml, wraps its work in InitAction and EndAction, and checks
 * settings.CancelImport before each row. It also records the new ID for each old ID so later steps
 * can resolve references. A mapped value of 0 marks an object that was not imported, and rows that
 * depend on it are skipped. Call order matters: documents use maps for workflow steps, page
 * templates, stylesheets, users and document types, and the history imports use the document and
 * version maps.
 */
using System.Collections;

using CMS.SiteProvider;
using CMS.TreeEngine;
using CMS.DocumentEngine;
using CMS.WorkflowEngine;
using CMS.DataEngine;
using CMS.PortalEngine;
using CMS.LicenseProvider;
using System;
using System.Data;

using CMS.EventLog;
using CMS.CMSHelper;
using CMS.GlobalHelper;
using CMS.Staging;
using CMS.Synchronization;
using CMS.Ecommerce;
using CMS.CMSEcommerce;
using CMS.Newsletter;
using CMS.WebFarmSync;
using CMS.EmailEngine;
using CMS.Forums;
using CMS.FileManager;
using CMS.SettingsProvider;

using CMS.DataProviderSQL;
using CMS.FormEngine;

namespace CMS.ImportExport
{
    public static partial class ImportProvider
    {
        #region "Global import methods"

        /// <summary>
        /// Import global permission items.
        /// </summary>
        /// <param name="settings">Settings for import</param>
        public static void SetPermissions(SiteImportSettings settings)
        {
            // A cancelled import returns before InitAction runs, so this step starts no action at
            // all.
            if (settings.CancelImport)
            {
                return;
            }

            InitAction(settings);

            // Import global permissions first
            DataSet permissionsDataSet = GetDataSetFromXml(settings, "globalpermissions.xml.export", "names");
            // The "names" table must be processed completely before the "matrixes" table below,
            // because role links resolve their permission through permissionsHashTable, which this
            // loop fills.
            if (permissionsDataSet != null)
            {
                // Update progress label
                UpdateLog(settings, "Importing permissions", false);

                // Process permission names
                foreach (DataRow permissionRow in permissionsDataSet.Tables[0].Rows)
                {
                    // Cancelling mid-loop returns at once. Permissions written so far stay in the
                    // database, and EndAction is not reached.
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    // Get permission info
                    string permissionName = permissionRow["PermissionName"].ToString();

                    // Import permission name
                    try
                    {
                        // Initialize properties
                        bool isResource = permissionRow.Table.Columns.Contains("ResourceName") && !permissionRow.IsNull("ResourceName");
                        // A row belongs to a module when it has a non-null ResourceName column;
                        // otherwise it belongs to a document type. Only one of the two mapped IDs
                        // below is looked up, and the other stays 0.
                        int newPermissionId = 0;
                        // Convert.ToInt32 turns a null lookup result into 0, so an old resource or
                        // class ID with no recorded mapping gives 0. Example: ResourceID 12 mapped
                        // to 40 gives newResourceId 40, while a ResourceID that was never imported
                        // gives 0.
                        int newResourceId = isResource ? Convert.ToInt32(resourcesHashTable[Convert.ToInt32(permissionRow["ResourceID"])]) : 0;
                        int newDocumentTypeId = isResource ? 0 : Convert.ToInt32(documenttypeHashTable[Convert.ToInt32(permissionRow["ClassID"])]);

                        // A permission whose resource or document type was not imported is
                        // skipped. Its old PermissionID is then mapped to 0 below, which makes
                        // every role link to it be dropped in the matrix step.
                        if ((isResource && (newResourceId != 0)) || (!isResource && (newDocumentTypeId != 0)))
                        {
                            // Try to get existing permission
                            PermissionNameInfo oldPermission = null;
                            // Existing permissions are matched by permission name plus resource
                            // name or class name, not by the exported ID, because those IDs come
                            // from the source database.
                            if (isResource)
                            {
                                oldPermission = PermissionNameInfoProvider.GetPermissionNameInfo(permissionName, Convert.ToString(permissionRow["ResourceName"]), null);
                            }
                            else
                            {
                                oldPermission = PermissionNameInfoProvider.GetPermissionNameInfo(permissionName, null, Convert.ToString(permissionRow["ClassName"]));
                            }

                            // Full match found
                            if (oldPermission != null)
                            {
                                // The existing ID is recorded even when overwriting is not
                                // allowed, so role links from the export still attach to the
                                // permission already in the database.
                                newPermissionId = oldPermission.PermissionId;

                                // Overwrite existing permission
                                if (settings.OverwriteAllowed)
                                {
                                    // The exported row values replace the existing record. Both
                                    // owner IDs are reset first, so an ID of the other owner kind
                                    // copied from the row cannot survive into the saved record.
                                    PermissionNameInfo newPermissionInfo = new PermissionNameInfo(permissionRow);

                                    // Ensure correct class/resource id (deleting ids of unselected webs)
                                    newPermissionInfo.ClassId = 0;
                                    newPermissionInfo.ResourceId = 0;
                                    if (isResource)
                                    {
                                        newPermissionInfo.ResourceId = newResourceId;
                                    }
                                    else
                                    {
                                        newPermissionInfo.ClassId = newDocumentTypeId;
                                    }

                                    // With the found ID kept, SetPermissionInfo writes to that
                                    // existing record; the insert branch below instead clears the
                                    // ID to 0.
                                    newPermissionInfo.PermissionId = oldPermission.PermissionId;
                                    PermissionNameInfoProvider.SetPermissionInfo(newPermissionInfo);
                                }
                            }
                            else
                            {
                                // Insert new permission
                                PermissionNameInfo newPermissionInfo = new PermissionNameInfo(permissionRow);
                                // ID 0 marks the object for insertion. The generated ID is read
                                // back from the object after SetPermissionInfo and stored in the
                                // map.
                                newPermissionInfo.PermissionId = 0;

                                // Ensure correct class/resource id (deleting ids of unselected webs)
                                if (isResource)
                                {
                                    newPermissionInfo.ResourceId = newResourceId;
                                }
                                else
                                {
                                    newPermissionInfo.ClassId = newDocumentTypeId;
                                }

                                PermissionNameInfoProvider.SetPermissionInfo(newPermissionInfo);
                                newPermissionId = newPermissionInfo.PermissionId;
                            }
                        }
                        // Update permissions hash
                        permissionsHashTable[Convert.ToInt32(permissionRow["PermissionID"])] = newPermissionId;
                    }
                    catch (Exception ex)
                    {
                        // On failure the permission name is logged and the exception is rethrown
                        // wrapped, with the original as its inner exception. This ends the whole
                        // permission step, so later permissions and all role links are not
                        // imported.
                        ExceptionAction(settings);
                        UpdateErrorLog(settings, "Importing permission '" + permissionName + "'", ex.Message, ex.StackTrace);

                        throw new Exception(ex.Message, ex);
                    }
                }
            }

            // Import role permissions
            DataSet rolePermissionDataSet = GetDataSetFromXml(settings, "globalpermissions.xml.export", "matrixes");
            // Role-permission pairs are linked only after every name row is processed, because
            // each link needs the new permission ID recorded above.
            if (rolePermissionDataSet != null)
            {
                foreach (DataRow rolePermissionRow in rolePermissionDataSet.Tables[0].Rows)
                {
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    // Both IDs go through their maps, and an unimported role or permission
                    // resolves to 0. Example: RoleID 5 mapped to 9 together with PermissionID 7
                    // mapped to 0 creates no link.
                    int newRoleId = Convert.ToInt32(rolesHashTable[Convert.ToInt32(rolePermissionRow["RoleID"])]);
                    int newPermissionId = Convert.ToInt32(permissionsHashTable[Convert.ToInt32(rolePermissionRow["PermissionID"])]);

                    if ((newRoleId != 0) && (newPermissionId != 0))
                    {
                        GlobalPermissionProvider.SetRolePermission(newRoleId, newPermissionId);
                    }
                }
            }

            GC.Collect();

            EndAction(settings);
        }


        /// <summary>
        /// Set documents from export file.
        /// </summary>
        /// <param name="settings">Settings for import</param>
        public static void SetDocuments(SiteImportSettings settings)
        {
            if (settings.CancelImport)
            {
                return;
            }

            InitAction(settings);

            // This table set is used by both document passes below. The first pass inserts nodes;
            // the second restores references that exist only after ACLs and histories are
            // imported.
            DataSet dsTemp = GetDataSetFromXml(settings, "documents.xml.export", "documents");
            
            if (dsTemp != null)
            {
                // When per-document logging is off, a single summary line replaces the per-row
                // messages.
                if (!settings.LogDocumentsImport)
                {
                    UpdateLog(settings, "Creating documents", true);
                }

                TreeProvider modifyTree = InitTreeProvider(settings);
                // Insertion goes level by level, starting at level 1. Each parent node is created,
                // and its new ID stored in treeHashTable, before any child looks it up. Level 0 is
                // not inserted; the new site's root is fetched separately below.
                int treeLevel = 1;
                bool notEnd = true;
                bool foundMatch = false;
                int oldNodeId = 0;
                // rootNode is the target site's existing root, selected in all cultures. Its ACL
                // is later updated in place instead of inserted.
                TreeNode rootNode = modifyTree.SelectSingleNode(settings.NewSiteName, "/", "##ALL##");
                TreeNode node = null;

                // Each pass handles one tree level across every table. When a level has no rows in
                // any table, the loop ends, so the walk stops at the first empty level.
                while (notEnd)
                {
                    foundMatch = false;

                    foreach (DataTable table in dsTemp.Tables)
                    {
                        if (settings.CancelImport)
                        {
                            return;
                        }

                        // Rows are chosen with a DataTable filter expression on NodeLevel. For
                        // example, the third pass uses "NodeLevel=3".
                        DataRow[] rowCollection = table.Select("NodeLevel=" + treeLevel);

                        foreach (DataRow documentRow in rowCollection)
                        {
                            // Import document
                            try
                            {
                                string documentAliasPath = documentRow["NodeAliasPath"].ToString();
                                string documentCulture = documentRow["DocumentCulture"].ToString();

                                if (settings.LogDocumentsImport)
                                {
                                    settings.LogGlobalImportState(LogStatusEnum.Info, "Creating document '" + documentAliasPath + "' (" + documentCulture + ")");
                                }

                                // Update progress label for the first two levels
                                if (treeLevel <= 2)
                                {
                                    settings.LogPartialImportState(LogStatusEnum.Info, "Creating document '" + documentAliasPath + "'");
                                }

                                // Insert usual document
                                foundMatch = true;
                                // The parent's new ID comes from treeHashTable, which was filled
                                // when the parent level was inserted. The row is rewritten with
                                // this ID and the new site ID, so the TreeNode built from it
                                // belongs to the target site. An unmapped parent yields 0.
                                int documentParentId = Convert.ToInt32(treeHashTable[Convert.ToInt32(documentRow["NodeParentID"])]);

                                documentRow["NodeParentID"] = documentParentId;
                                documentRow["NodeSiteID"] = settings.NewSiteId;

                                node = new TreeNode(documentRow, documentRow["ClassName"].ToString(), modifyTree);
                                EnsureUniqueGUID(node);

                                // Clear dependant properties
                                node.SetValue("DocumentCheckedOutVersionHistoryID", null);
                                // The version history IDs are cleared here and restored in the
                                // second pass, after SetVersionHistory has filled
                                // versionHistoriesHashTable. The ACL ID is cleared for the same
                                // reason, because aclsHashTable is filled only after all nodes
                                // exist.
                                node.SetValue("DocumentPublishedVersionHistoryID", null);

                                node.SetValue("NodeACLID", null);

                                // Check if feature have been licensed
                                bool featureLicenseLimits = LicenseHelper.CheckFeature(settings.CurrentUrl, FeatureEnum.Workflows);

                                // Set dependent properties
                                SetDependentDocumentProperty(settings, node, documentRow, "DocumentWorkflowStepID", workflowstepsHashTable, !featureLicenseLimits);
                                // Workflow step, page template and stylesheet IDs are remapped
                                // through their tables. The last argument is true for the step
                                // when the Workflows feature check fails, and true for the
                                // stylesheet when stylesheets are not being imported.
                                SetDependentDocumentProperty(settings, node, documentRow, "DocumentPageTemplateID", pagetemplatesHashTable, false);
                                SetDependentDocumentProperty(settings, node, documentRow, "DocumentStylesheetID", cssStylesHashTable, (!settings.ImportCssStylesheets));

                                // Set user properties
                                SetDependentDocumentUserProperty(settings, node, documentRow, "DocumentCheckedOutByUserID");
                                SetDependentDocumentUserProperty(settings, node, documentRow, "DocumentCreatedByUserID");
                                SetDependentDocumentUserProperty(settings, node, documentRow, "DocumentModifiedByUserID");

                                // A row with the same NodeID as the row just handled is another
                                // culture of that node. It reuses the node's new ID and is added
                                // as a culture version. This works only when the culture rows of
                                // one node follow each other in the results. Example: NodeID 50 in
                                // en-US followed by NodeID 50 in de-DE gives one node with two
                                // cultures.
                                if (Convert.ToInt32(documentRow["NodeID"]) == oldNodeId)
                                {
                                    // Insert as new culture version
                                    node.SetValue("NodeID", Convert.ToInt32(treeHashTable[Convert.ToInt32(documentRow["NodeID"])]));
                                    node.InsertAsNewCultureVersion();
                                }
                                else
                                {
                                    // Insert as new node
                                    node.Insert(documentParentId);
                                    // If new doc, ID is changed
                                    treeHashTable[Convert.ToInt32(documentRow["NodeID"])] = node.NodeID;
                                }

                                // Every inserted row, whether a new node or a culture version,
                                // maps its old DocumentID to the new one. SetVersionHistory looks
                                // up documents through this map.
                                documentsHashTable[Convert.ToInt32(documentRow["DocumentID"])] = node.DocumentID;

                                // Remembered for the culture-version check on the next row. The
                                // value persists across tables and levels.
                                oldNodeId = Convert.ToInt32(documentRow["NodeID"]);
                            }
                            catch (Exception ex)
                            {
                                // A single failing document ends the whole document import after
                                // its alias path is logged. Nodes inserted before it remain.
                                ExceptionAction(settings);
                                UpdateErrorLog(settings, "Creating document with alias path '" + documentRow["NodeAliasPath"] + "'", ex.Message, ex.StackTrace);

                                throw new Exception(ex.Message, ex);
                            }

                        } // foreach documentRow
                    } // foreach table

                    if (!foundMatch)
                    {
                        notEnd = false;
                    }
                    treeLevel++;

                } // while notEnd


                // Add ACLs of the documents
                settings.LogPartialImportState(LogStatusEnum.Info, "Importing ACLs of the documents");
                // ACLs are read only after all nodes exist, because each ACL's owner node is
                // resolved through treeHashTable.
                DataSet aclDataSet = GetDataSetFromXml(settings, "documents.xml.export", "acls");
                if (aclDataSet != null)
                {
                    UpdateLog(settings, "Importing documents' ACLs", false);

                    foreach (DataRow aclRow in aclDataSet.Tables[0].Rows)
                    {
                        if (settings.CancelImport)
                        {
                            return;
                        }

                        int oldANodeId = Convert.ToInt32(aclRow["ACLOwnerNodeID"]);
                        try
                        {
                            // An ACL whose owner node was not imported is skipped and gets no
                            // entry in aclsHashTable.
                            if (treeHashTable.ContainsKey(oldANodeId))
                            {
                                int aclNodeId = Convert.ToInt32(treeHashTable[oldANodeId]);

                                // If new root node, create
                                if (aclNodeId == rootNode.NodeID)
                                {
                                    // The target site's root already has an ACL. The exported root
                                    // ACL therefore only copies its ACLInheritedACLs value onto
                                    // that existing record and maps to the existing ID.
                                    int newAclId = Convert.ToInt32(rootNode.GetValue("NodeACLID"));
                                    DataClass dc = new DataClass("cms.acl", newAclId);

                                    dc.SetValue("ACLInheritedACLs", aclRow["ACLInheritedACLs"]);
                                    dc.Update();

                                    // Store newly insert ACL
                                    aclsHashTable[Convert.ToInt32(aclRow["ACLID"])] = newAclId;
                                }
                                else
                                {
                                    // Every other owner gets a new cms.acl record. Its generated
                                    // ACLID is read back after Insert and stored for the second
                                    // document pass and for the ACL items.
                                    DataClass dc = new DataClass("cms.acl");

                                    // Update ACL settings
                                    dc.SetValue("ACLOwnerNodeID", aclNodeId);
                                    dc.SetValue("ACLInheritedACLs", aclRow["ACLInheritedACLs"]);
                                    dc.Insert();

                                    int newACLId = Convert.ToInt32(dc.GetValue("ACLID"));

                                    // Store newly insert ACL
                                    aclsHashTable[Convert.ToInt32(aclRow["ACLID"])] = newACLId;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ExceptionAction(settings);
                            // The ACL has no name, so the old owner node ID identifies it in the
                            // error log.
                            UpdateErrorLog(settings, "Creating ACL (old nodeId '" + oldANodeId + "')", ex.Message, ex.StackTrace);

                            throw new Exception(ex.Message, ex);
                        }
                    }
                }

                // Garbage collection after this set
                GC.Collect();


                // Set version histories
                if (settings.ImportDocumentHistory)
                {
                    // Order matters here. Version histories come first, because workflow history
                    // looks up versionHistoriesHashTable. All three imports run after the insert
                    // pass, because they depend on the documents being created.
                    SetVersionHistory(settings);
                    SetWorkFlowHistory(settings);
                    SetAttachmentHistory(settings);
                }

                UpdateLog(settings, "Importing documents' additional properties", false);


                // Update version history and ACL references of the documents
                settings.LogPartialImportState(LogStatusEnum.Info, "Importing additional document properties");
                // The second pass walks the levels again, this time from 0. It updates nodes that
                // are already in the database instead of inserting them.
                treeLevel = 0;
                notEnd = true;
                foundMatch = false;

                while (notEnd)
                {
                    foundMatch = false;

                    foreach (DataTable table in dsTemp.Tables)
                    {
                        if (settings.CancelImport)
                        {
                            return;
                        }

                        DataRow[] rowCollection = table.Select("NodeLevel=" + treeLevel);

                        foreach (DataRow documentRow in rowCollection)
                        {
                            if (Convert.ToInt32(documentRow["NodeLevel"]) == treeLevel)
                            {
                                int nodeId = Convert.ToInt32(documentRow["NodeID"]);
                                // The old NodeID is mapped to the new one. If no node is selected
                                // for the mapped ID, the row is skipped.
                                int newNodeId = Convert.ToInt32(treeHashTable[nodeId]);

                                // Original node
                                TreeNode updateNode = modifyTree.SelectSingleNode(newNodeId, "##ALL##");

                                if (updateNode != null)
                                {
                                    // Set version histories hash
                                    SetDependentDocumentProperty(settings, updateNode, documentRow, "DocumentCheckedOutVersionHistoryID", versionHistoriesHashTable, true);
                                    SetDependentDocumentProperty(settings, updateNode, documentRow, "DocumentPublishedVersionHistoryID", versionHistoriesHashTable, true);

                                    // The ACL reference uses aclsHashTable, which the ACL step
                                    // above fills. This is why ACLs are imported between the two
                                    // document passes.
                                    SetDependentDocumentProperty(settings, updateNode, documentRow, "NodeACLID", aclsHashTable, false);

                                    // A single Update saves the restored version history
                                    // references and the ACL reference together.
                                    updateNode.Update();
                                }

                                // foundMatch is set for every row of the level, including rows
                                // whose node was not found. A missing node therefore does not end
                                // the walk early.
                                foundMatch = true;
                            }
                        }
                    }

                    if (!foundMatch)
                    {
                        notEnd = false;
                    }
                    treeLevel++;
                }

                // Add ACL items
                settings.LogPartialImportState(LogStatusEnum.Info, "Importing ACL items");
                // ACL items come last, because they need the new ACL IDs as well as the user and
                // role maps.
                DataSet aclitemDataSet = GetDataSetFromXml(settings, "documents.xml.export", "aclitems");
                if (aclitemDataSet != null)
                {
                    foreach (DataRow aclitemRow in aclitemDataSet.Tables[0].Rows)
                    {
                        if (settings.CancelImport)
                        {
                            return;
                        }

                        int aclId = Convert.ToInt32(aclitemRow["ACLID"]);
                        // A missing or null UserID reads as 0 and is then looked up as key 0 in
                        // usersHashTable. An absent map entry also becomes 0 through
                        // Convert.ToInt32.
                        int userId = Convert.ToInt32(usersHashTable[ValidationHelper.GetInteger(DataHelper.GetDataRowValue(aclitemRow, "UserID"), 0)]);
                        int lastModifyUserId = Convert.ToInt32(usersHashTable[ValidationHelper.GetInteger(DataHelper.GetDataRowValue(aclitemRow, "LastModifiedByUserID"), 0)]);

                        try
                        {
                            // An item is inserted only when its ACL was imported and the user IDs
                            // that are present resolved to non-zero values.
                            if (aclsHashTable.ContainsKey(aclId) && ((userId != 0) || !aclitemRow.Table.Columns.Contains("UserID") || aclitemRow.IsNull("UserID")) && (lastModifyUserId != 0))
                            {
                                // Example: a role item with a null UserID and a
                                // LastModifiedByUserID mapped to 14 passes the check and stores
                                // the mapped role. A user item whose UserID maps to 0 is dropped.
                                DataClass dc = new DataClass("cms.aclitem");

                                dc.SetValue("ACLID", aclsHashTable[aclId]);

                                // A user ID takes precedence over a role ID. If neither column
                                // holds a value, the item is stored with neither.
                                if (aclitemRow.Table.Columns.Contains("UserID") && !aclitemRow.IsNull("UserID"))
                                {
                                    dc.SetValue("UserID", userId);
                                }
                                else if (aclitemRow.Table.Columns.Contains("RoleID") && !aclitemRow.IsNull("RoleID"))
                                {
                                    dc.SetValue("RoleID", rolesHashTable[Convert.ToInt32(aclitemRow["RoleID"])]);
                                }
                                dc.SetValue("Allowed", aclitemRow["Allowed"]);
                                dc.SetValue("Denied", aclitemRow["Denied"]);
                                dc.SetValue("LastModified", aclitemRow["LastModified"]);
                                dc.SetValue("LastModifiedByUserID", lastModifyUserId);
                                dc.Insert();

                            }
                        }
                        catch (Exception ex)
                        {
                            // Any failing item ends the step, and its old ACLID is logged.
                            ExceptionAction(settings);
                            UpdateErrorLog(settings, "Importing ACL item for ACL(old ACLID '" + aclId + "')", ex.Message, ex.StackTrace);

                            throw new Exception(ex.Message, ex);
                        }
                    }
                }
            }
            // The finish state is logged even when the documents export was absent and nothing was
            // created.
            settings.LogPartialImportState(LogStatusEnum.Finish, "Creating documents has finished.");
            EndAction(settings);
        }
        

        /// <summary>
        /// Set workflows from export xml.
        /// </summary>
        /// <param name="settings">Settings for import</param>
        public static void SetWorkflows(SiteImportSettings settings)
        {
            if (settings.CancelImport)
            {
                return;
            }

            // Workflows are part of lincece check
            if (LicenseHelper.CheckFeature(settings.CurrentUrl, FeatureEnum.Workflows))
            {
                // Without the Workflows feature license, this method imports nothing and adds no
                // entries to workflowsHashTable or workflowstepsHashTable.
                InitAction(settings);

                #region "Import workflows"

                // Holds the IDs of existing workflows that were overwritten. Only the steps of
                // these workflows are overwritten later; steps of other existing workflows stay
                // unchanged.
                ArrayList resultIDs = new ArrayList();

                DataSet workflowsDataSet = GetDataSetFromXml(settings, "workflows.xml.export", "workflows");

                if (workflowsDataSet != null)
                {
                    // Update progress label
                    UpdateLog(settings, "Importing workflows", false);

                    foreach (DataRow workflowsRow in workflowsDataSet.Tables[0].Rows)
                    {
                        if (settings.CancelImport)
                        {
                            return;
                        }

                        // Names are lower-cased before the lookup and before the selection check,
                        // so SelectedWorkflows must contain lower-case names to match.
                        string workflowName = workflowsRow["WorkflowName"].ToString().ToLower();

                        try
                        {
                            int newWorkflowId = 0;

                            // If is template or selected some sites or want to overwrite all
                            bool isSelectedSite = (settings.SelectedWorkflows != null) && (Array.IndexOf(settings.SelectedWorkflows, workflowName) != -1);
                            // Try to get existing workflow
                            WorkflowInfo oldWorkflow = WorkflowInfoProvider.GetWorkflowInfo(workflowName);
                            // The existing workflow's ID is taken before the selection check. An
                            // unselected workflow that already exists still maps to its existing
                            // ID, so scopes and steps can attach to it.
                            if (oldWorkflow != null)
                            {
                                newWorkflowId = oldWorkflow.WorkflowID;
                            }

                            // A workflow is written only for web templates, when it is selected,
                            // or when everything is overwritten. Otherwise a workflow that does
                            // not yet exist maps to 0 and is skipped by scopes and steps.
                            if (settings.IsWebTemplate || isSelectedSite || settings.OverwriteAll)
                            {
                                // Full match found
                                if (oldWorkflow != null)
                                {
                                    if (settings.OverwriteAllowed)
                                    {
                                        WorkflowInfo newWorkflowInfo = new WorkflowInfo(workflowsRow);
                                        newWorkflowInfo.WorkflowID = oldWorkflow.WorkflowID;

                                        WorkflowInfoProvider.SetWorkflowInfo(newWorkflowInfo);

                                        // Add to ArrayList that steps of this workflow cannot be inserted
                                        resultIDs.Add(newWorkflowId);
                                    }
                                }
                                else
                                {
                                    // Insert new workflow
                                    WorkflowInfo newWorkflowInfo = new WorkflowInfo(workflowsRow);

                                    newWorkflowInfo.WorkflowID = 0;

                                    WorkflowInfoProvider.SetWorkflowInfo(newWorkflowInfo);
                                    // The generated ID is read back from the info object after
                                    // SetWorkflowInfo.
                                    newWorkflowId = newWorkflowInfo.WorkflowID;
                                }
                            }
                            // Add to hash table
                            workflowsHashTable[Convert.ToInt32(workflowsRow["WorkflowID"])] = newWorkflowId;
                        }
                        catch (Exception ex)
                        {
                            // A failure ends the workflow import before scopes, steps and role
                            // links are processed.
                            ExceptionAction(settings);
                            UpdateErrorLog(settings, "Importing workflow '" + workflowName + "'", ex.Message, ex.StackTrace);

                            throw new Exception(ex.Message, ex);
                        }
                    }
                }

                #endregion


                #region "Import workflow scopes"

                DataSet workflowscopesDataSet = GetDataSetFromXml(settings, "workflows.xml.export", "workflowscopes");

                if (workflowscopesDataSet != null)
                {
                    // Update progress label
                    UpdateLog(settings, "Importing workflows' scopes", false);

                    foreach (DataRow workflowscopesRow in workflowscopesDataSet.Tables[0].Rows)
                    {
                        // Cancel whole import thread
                        if (settings.CancelImport)
                        {
                            return;
                        }

                        string scopeStartingPath = workflowscopesRow["scopeStartingPath"].ToString();
                        // Scopes are never matched to existing ones: every scope that passes the
                        // check is inserted as a new record on the new site. A scope whose
                        // document type or workflow resolves to 0 is skipped.
                        int newClassId = Convert.ToInt32(documenttypeHashTable[Convert.ToInt32(workflowscopesRow["ScopeClassID"])]);
                        int newWorkflowId = Convert.ToInt32(workflowsHashTable[Convert.ToInt32(workflowscopesRow["ScopeWorkflowID"])]);

                        if ((newWorkflowId != 0) && (newClassId != 0))
                        {
                            try
                            {
                                WorkflowScopeInfo newWorkflowScopeInfo = new WorkflowScopeInfo(workflowscopesRow);

                                newWorkflowScopeInfo.ScopeID = 0;
                                newWorkflowScopeInfo.ScopeClassID = newClassId;
                                newWorkflowScopeInfo.ScopeSiteID = settings.NewSiteId;
                                newWorkflowScopeInfo.ScopeWorkflowID = newWorkflowId;

                                WorkflowInfoProvider.SetWorkflowScopeInfo(newWorkflowScopeInfo);
                            }
                            catch (Exception ex)
                            {
                                ExceptionAction(settings);

                                UpdateErrorLog(settings, "Importing workflow scope with starting path '" + scopeStartingPath + "'", ex.Message, ex.StackTrace);

                                throw new Exception(ex.Message, ex);
                            }
                        }
                    }
                }

                #endregion


                #region "Import workflow steps and steproles"

                DataSet workflowstepsDataSet = GetDataSetFromXml(settings, "workflows.xml.export", "workflowsteps");

                if (workflowstepsDataSet != null)
                {
                    // Update progress label
                    UpdateLog(settings, "Importing workflows' steps", false);

                    foreach (DataRow workflowstepsRow in workflowstepsDataSet.Tables[0].Rows)
                    {
                        // Cancel whole import thread
                        if (settings.CancelImport)
                        {
                            return;
                        }

                        string stepName = workflowstepsRow["StepName"].ToString();

                        // Import workflow step
                        try
                        {
                            // Set new workflow id
                            int newWorkflowId = Convert.ToInt32(workflowsHashTable[Convert.ToInt32(workflowstepsRow["StepWorkflowID"])]);

                            int newStepId = 0;

                            // Steps of workflows that resolved to 0 are not imported, and their
                            // old StepID maps to 0.
                            if (newWorkflowId != 0)
                            {
                                // Try to get existing workflow step
                                WorkflowStepInfo oldStep = WorkflowInfoProvider.GetWorkflowStepInfo(workflowstepsRow["StepName"].ToString(), newWorkflowId);
                                // Existing steps are matched by step name within the mapped
                                // workflow. An existing step is overwritten only when its workflow
                                // was overwritten above. For a newly inserted workflow no step
                                // exists yet, so every step is inserted.
                                if (oldStep != null)
                                {
                                    newStepId = oldStep.StepID;
                                    if (resultIDs.Contains(newWorkflowId))
                                    {
                                        // Overwrite existing workflow step definition
                                        WorkflowStepInfo newWorkflowStepInfo = new WorkflowStepInfo(workflowstepsRow);

                                        newWorkflowStepInfo.StepID = oldStep.StepID;
                                        newWorkflowStepInfo.StepWorkflowID = newWorkflowId;

                                        WorkflowInfoProvider.SetWorkflowStepInfo(newWorkflowStepInfo);
                                    }
                                }
                                else
                                {
                                    // Insert new workflow step
                                    WorkflowStepInfo newWorkflowStepInfo = new WorkflowStepInfo(workflowstepsRow);

                                    newWorkflowStepInfo.StepID = 0;
                                    newWorkflowStepInfo.StepWorkflowID = newWorkflowId;

                                    WorkflowInfoProvider.SetWorkflowStepInfo(newWorkflowStepInfo);

                                    newStepId = newWorkflowStepInfo.StepID;
                                }
                            }

                            // Add workflowstep to hash table
                            workflowstepsHashTable[Convert.ToInt32(workflowstepsRow["StepID"])] = newStepId;
                        }
                        catch (Exception ex)
                        {
                            ExceptionAction(settings);

                            UpdateErrorLog(settings, "Importing workflow step '" + stepName + "'", ex.Message, ex.StackTrace);

                            throw new Exception(ex.Message, ex);
                        }
                    }
                }


                // Add steps to roles
                DataSet workflowstepsrolesDataSet = GetDataSetFromXml(settings, "workflows.xml.export", "workflowsteproles");
                if (workflowstepsrolesDataSet != null)
                {
                    foreach (DataRow workflowstepsrolesRow in workflowstepsrolesDataSet.Tables[0].Rows)
                    {
                        // Cancel whole import thread
                        if (settings.CancelImport)
                        {
                            return;
                        }

                        // A step-role link needs both maps. A link to an unimported role or step
                        // is skipped.
                        int roleId = Convert.ToInt32(rolesHashTable[Convert.ToInt32(workflowstepsrolesRow["RoleID"])]);
                        int stepId = Convert.ToInt32(workflowstepsHashTable[Convert.ToInt32(workflowstepsrolesRow["StepID"])]);

                        if ((roleId != 0) && (stepId != 0))
                        {
                            // Import new step role connections
                            WorkflowInfoProvider.AddRoleToStep(stepId, roleId);
                        }
                    }
                }

                #endregion

                EndAction(settings);
            }
        }

        /// <summary>
        /// Set workflow histories from export xml.
        /// </summary>
        /// <param name="settings">Settings for import</param>
        public static void SetWorkFlowHistory(SiteImportSettings settings)
        {
            if (settings.CancelImport)
            {
                return;
            }

            // Workflows are part of lincece check
            if (LicenseHelper.CheckFeature(settings.CurrentUrl, FeatureEnum.Workflows))
            {
                InitAction(settings);

                #region "Import history"

                DataSet historyDataSet = GetDataSetFromXml(settings, "workflowhistories.xml.export", "workflowhistories");

                if (historyDataSet != null)
                {
                    // Update progress label
                    UpdateLog(settings, "Importing workflow histories", false);

                    foreach (DataRow history in historyDataSet.Tables[0].Rows)
                    {
                        // Cancel whole import thread
                        if (settings.CancelImport)
                        {
                            return;
                        }

                        // GetNewUserId resolves the approving user, and lookups default to 0. Rows
                        // with no mapped user or no imported version history are skipped. A step
                        // that resolves to 0 does not block the insert and is stored as 0.
                        int newUserId = GetNewUserId(Convert.ToInt32(history["ApprovedByUserID"]));
                        int newVersionHistoryId = ValidationHelper.GetInteger(versionHistoriesHashTable[Convert.ToInt32(history["VersionHistoryID"])], 0);
                        int newStepId = ValidationHelper.GetInteger(workflowstepsHashTable[Convert.ToInt32(history["StepID"])], 0);

                        if ((newUserId != 0) && (newVersionHistoryId != 0))
                        {
                            // The record is built from the exported row. Its ID is then set to 0
                            // and its foreign keys replaced with the new values before Insert.
                            DataClass dc = new DataClass("cms.workflowhistory", history);

                            dc.SetValue("WorkflowHistoryID", 0);
                            dc.SetValue("VersionHistoryID", newVersionHistoryId);
                            dc.SetValue("ApprovedByUserID", newUserId);
                            dc.SetValue("StepID", newStepId);
                            dc.Insert();
                        }
                    }
                }

                #endregion

                EndAction(settings);
            }
        }

        /// <summary>
        /// Set version histories from export xml
        /// </summary>
        /// <param name="settings">Settings for import</param>
        public static void SetVersionHistory(SiteImportSettings settings)
        {
            if (settings.CancelImport)
            {
                return;
            }

            InitAction(settings);

            #region "Import history"

            DataSet historyDataSet = GetDataSetFromXml(settings, "versionhistories.xml.export", "versionhistories");

            if (historyDataSet != null)
            {
                // Update progress label
                UpdateLog(settings, "Importing version histories", false);

                foreach (DataRow history in historyDataSet.Tables[0].Rows)
                {
                    // Cancel whole import thread
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    // The document lookup needs documentsHashTable from the document insert pass,
                    // so this method must run after nodes are created.
                    int newDocumentId = ValidationHelper.GetInteger(documentsHashTable[Convert.ToInt32(history["DocumentID"])], 0);
                    int newUserId = GetNewUserId(Convert.ToInt32(history["ModifiedByUserID"]));

                    int newVersionHistoryId = 0;

                    // Every old VersionHistoryID gets an entry, with 0 for skipped rows, so
                    // workflow history rows that refer to a skipped version are dropped. Example:
                    // a history modified by a user who was not imported maps to 0.
                    if ((newDocumentId != 0) && (newUserId != 0))
                    {
                        DataClass dc = new DataClass("cms.versionhistory", history);

                        dc.SetValue("VersionHistoryID", 0);
                        dc.SetValue("DocumentID", newDocumentId);
                        dc.SetValue("ModifiedByUserID", newUserId);
                        dc.SetValue("NodeSiteID", settings.NewSiteId);
                        dc.Insert();

                        // The generated ID is read back from the data class after Insert.
                        newVersionHistoryId = Convert.ToInt32(dc.GetValue("VersionHistoryID"));
                    }

                    versionHistoriesHashTable[Convert.ToInt32(history["VersionHistoryID"])] = newVersionHistoryId;
                }
            }

            #endregion


            EndAction(settings);
        }


        /// <summary>
        /// Set WebParts from export xml.
        /// </summary>
        /// <param name="settings">Settings for import</param>
        public static void SetWebParts(SiteImportSettings settings)
        {
            if (settings.CancelImport)
            {
                return;
            }

            InitAction(settings);


            #region "Import webpart categories"

            // Import webpart categories 
            DataSet webpartcategoriesDataSet = GetDataSetFromXml(settings, "webparts.xml.export", "categories");

            // Categories are imported before web parts, which then read their category from
            // webPartCategoriesHashTable.
            if (webpartcategoriesDataSet != null)
            {
                // Update progress label
                UpdateLog(settings, "Importing web parts categories", false);

                // Start recursion with 0 - root node
                ImportAllWebPartCategories(webpartcategoriesDataSet, 0);
            }

            #endregion


            #region "Import webparts"

            DataSet webpartsDataSet = GetDataSetFromXml(settings, "webparts.xml.export", "webparts");

            if (webpartsDataSet != null)
            {
                // Update progress label
                UpdateLog(settings, "Importing web parts", false);

                // Import web parts
                foreach (DataRow webpartRow in webpartsDataSet.Tables[0].Rows)
                {
                    // Cancel whole import thread
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    // The name is lower-cased for both the lookup and the comparison with
                    // SelectedWebParts.
                    string webpartName = webpartRow["WebPartName"].ToString().ToLower();

                    // Import webpart
                    try
                    {
                        string fileName = webpartRow["WebPartFileName"].ToString();
                        int newWebpartId = 0;

                        // If is template or selected some sites or want to overwrite all
                        bool isSelectedWebpart = (settings.SelectedWebParts != null) && (Array.IndexOf(settings.SelectedWebParts, webpartName) != -1);
                        // Try to get existing webpart
                        WebPartInfo oldWebPart = WebPartInfoProvider.GetWebPartInfo(webpartName);
                        // The existing ID is recorded before the selection check, so unselected
                        // web parts that already exist still map to their current ID.
                        if (oldWebPart != null)
                        {
                            newWebpartId = oldWebPart.WebPartID;
                        }

                        if (settings.IsWebTemplate || isSelectedWebpart || settings.OverwriteAll)
                        {
                            // A row without a category column, or with a null category, keeps
                            // whatever category value the info object took from the row.
                            bool hasCategory = (webpartRow.Table.Columns.Contains("WebPartCategoryID") && !webpartRow.IsNull("WebPartCategoryID"));

                            // Full match found
                            if (oldWebPart != null)
                            {
                                if (settings.OverwriteAllowed)
                                {
                                    WebPartInfo newWebpartInfo = new WebPartInfo(webpartRow);
                                    if (hasCategory)
                                    {
                                        int parentId = Convert.ToInt32(webpartRow["WebPartCategoryID"]);
                                        // An old category ID with no mapping resolves to 0.
                                        newWebpartInfo.WebPartCategoryID = Convert.ToInt32(webPartCategoriesHashTable[parentId]);
                                    }
                                    newWebpartInfo.WebPartID = oldWebPart.WebPartID;
                                    WebPartInfoProvider.SetWebPartInfo(newWebpartInfo);

                                    // The web part file is copied unless this is a web template
                                    // imported as the first site, and it is never copied during
                                    // installation.
                                    if (!settings.IsWebTemplate || !settings.SiteIsFirst)
                                    {
                                        if (!settings.IsPartOfInstallation)
                                        {
                                            CopyWebPartFile(settings, webpartName, fileName);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Insert new webpart
                                WebPartInfo newWebpartInfo = new WebPartInfo(webpartRow);

                                newWebpartInfo.WebPartID = 0; // For insert
                                if (hasCategory)
                                {
                                    int parentId = Convert.ToInt32(webpartRow["WebPartCategoryID"]);
                                    newWebpartInfo.WebPartCategoryID = Convert.ToInt32(webPartCategoriesHashTable[parentId]);
                                }
                                WebPartInfoProvider.SetWebPartInfo(newWebpartInfo);
                                newWebpartId = newWebpartInfo.WebPartID;

                                // Copy file to the file system (only for stand-alone site)
                                if (!settings.IsWebTemplate || !settings.SiteIsFirst)
                                {
                                    if (!settings.IsPartOfInstallation)
                                    {
                                        CopyWebPartFile(settings, webpartName, fileName);
                                    }
                                }
                            }
                        }
                        // Create webparts hash table
                        webPartHashTable[Convert.ToInt32(webpartRow["WebPartID"])] = newWebpartId;
                    }
                    catch (Exception ex)
                    {
                        // A failure logs the web part name and ends the web part import; parts
                        // written before it remain.
                        ExceptionAction(settings);
                        UpdateErrorLog(settings, "Importing web part '" + webpartName + "'", ex.Message, ex.StackTrace);

                        throw new Exception(ex.Message, ex);
                    }
                }
            }

            #endregion

            EndAction(settings);
        }


        /// <summary>
        /// Set WebPart containers from export xml.
        /// </summary>
        /// <param name="settings">Settings for import</param>
        public static void SetWebPartContainers(SiteImportSettings settings)
        {
            if (settings.CancelImport)
            {
                return;
            }

            InitAction(settings);


            #region "Import webpart containers"

            // Import webpart containers
            DataSet webpartcontainersDataSet = GetDataSetFromXml(settings, "webparts.xml.export", "containers");

            if (webpartcontainersDataSet != null)
            {
                // Update progress label
                UpdateLog(settings, "Importing web part containers", false);

                // Import web part containers
                foreach (DataRow webpartcontainerRow in webpartcontainersDataSet.Tables[0].Rows)
                {
                    // Cancel whole import thread
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    string webpartcontainerName = webpartcontainerRow["ContainerName"].ToString().ToLower();

                    // Import webpart container
                    try
                    {
                        // If is template or selected some sites or want to overwrite all
                        bool isSelectedWebpartContainer = (settings.SelectedWebPartContainers != null) && (Array.IndexOf(settings.SelectedWebPartContainers, webpartcontainerName) != -1);

                        // Containers are recorded in no ID map, and the lookup of an existing
                        // container happens only for containers that pass this check. Unselected
                        // containers are left untouched.
                        if (settings.IsWebTemplate || isSelectedWebpartContainer || settings.OverwriteAll)
                        {
                            // Try to get existing webpart container
                            WebPartContainerInfo oldWebPartContainer = WebPartContainerInfoProvider.GetWebPartContainerInfo(webpartcontainerName);

                            // Full match found
                            if (oldWebPartContainer != null)
                            {
                                // An existing container is overwritten in place with its current
                                // ID only when overwriting is allowed.
                                if (settings.OverwriteAllowed)
                                {
                                    WebPartContainerInfo newWebpartContainerInfo = new WebPartContainerInfo(webpartcontainerRow);
                                    newWebpartContainerInfo.ContainerID = oldWebPartContainer.ContainerID;
                                    WebPartContainerInfoProvider.SetWebPartContainerInfo(newWebpartContainerInfo);
                                }
                            }
                            else
                            {
                                // Insert new webpart container
                                WebPartContainerInfo newWebpartContainerInfo = new WebPartContainerInfo(webpartcontainerRow);

                                newWebpartContainerInfo.ContainerID = 0; // For insert
                                WebPartContainerInfoProvider.SetWebPartContainerInfo(newWebpartContainerInfo);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionAction(settings);
                        UpdateErrorLog(settings, "Importing web part container '" + webpartcontainerName + "'", ex.Message, ex.StackTrace);

                        throw new Exception(ex.Message, ex);
                    }
                }
            }

            #endregion

            EndAction(settings);
        }


        /// <summary>
        /// Set form user controls from export xml.
        /// </summary>
        /// <param name="settings">Settings for import</param>
        public static void SetFormUserControls(SiteImportSettings settings)
        {
            if (settings.CancelImport)
            {
                return;
            }

            InitAction(settings);

            // Import form user controls
            DataSet formUserControlDataSet = GetDataSetFromXml(settings, "formusercontrols.xml.export", "formusercontrols");

            // Update progress label
            if (!DataHelper.DataSourceIsEmpty(formUserControlDataSet))
            {
                UpdateLog(settings, "Importing form user controls", false);

                // Import form user controls
                foreach (DataRow formUserControlRow in formUserControlDataSet.Tables[0].Rows)
                {
                    // Cancel whole import thread
                    if (settings.CancelImport)
                    {
                        return;
                    }

                    // The code name is lower-cased for both the lookup and the comparison with
                    // SelectedFormUserControls.
                    string formusercontrolCodeName = formUserControlRow["UserControlCodeName"].ToString().ToLower();

                    // Import formUserControl
                    try
                    {
                        int newFormUserControl = 0;

                        // If is template or selected some sites or want to overwrite all
                        bool isSelectedFormUserControl = (settings.SelectedFormUserControls != null) && (Array.IndexOf(settings.SelectedFormUserControls, formusercontrolCodeName) != -1);

                        // Try to get existing form user control
                        FormUserControlInfo oldFormUserControl = FormUserControlInfoProvider.GetFormUserControlInfo(formusercontrolCodeName);
                        // The existing ID is recorded before the selection check, so an unselected
                        // control that already exists still maps to its current ID.
                        if (oldFormUserControl != null)
                        {
                            newFormUserControl = oldFormUserControl.UserControlID;
                        }

                        if (settings.IsWebTemplate || isSelectedFormUserControl || settings.OverwriteAll)
                        {
                            // Full match found
                            if (oldFormUserControl != null)
                            {
                                if (settings.OverwriteAllowed)
                                {
                                    FormUserControlInfo newformusercontrolInfo = new FormUserControlInfo(formUserControlRow);

                                    newformusercontrolInfo.UserControlID = oldFormUserControl.UserControlID;
                                    FormUserControlInfoProvider.SetFormUserControlInfo(newformusercontrolInfo);

                                    // The control file is copied under the same rule as web part
                                    // files: not for a web template imported as the first site,
                                    // and not during installation.
                                    if (!settings.IsWebTemplate || !settings.SiteIsFirst)
                                    {
                                        if (!settings.IsPartOfInstallation)
                                        {
                                            CopyFormUserControlFile(settings, formUserControlRow["UserControlFileName"].ToString());
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Insert new form user control
                                FormUserControlInfo newFormUserControlInfo = new FormUserControlInfo(formUserControlRow);

                                newFormUserControlInfo.UserControlID = 0; // For insert 
                                FormUserControlInfoProvider.SetFormUserControlInfo(newFormUserControlInfo);
                                newFormUserControl = newFormUserControlInfo.UserControlID;

                                // Copy file to the file system (only for stand-alone site)
                                if (!settings.IsWebTemplate || !settings.SiteIsFirst)
                                {
                                    if (!settings.IsPartOfInstallation)
                                    {
                                        CopyFormUserControlFile(settings, formUserControlRow["UserControlFileName"].ToString());
                                    }
                                }
                            }
                        }
                        // Create form user control hash table
                        formUserControlHashTable[Convert.ToInt32(formUserControlRow["UserControlID"])] = newFormUserControl;
                    }
                    catch (Exception ex)
                    {
                        // A failure logs the control's code name and ends the form control import.
                        ExceptionAction(settings);
                        UpdateErrorLog(settings, "Importing form user control '" + formusercontrolCodeName + "'", ex.Message, ex.StackTrace);

                        throw new Exception(ex.Message, ex);
                    }
                }
            }
            EndAction(settings);
        }


        #endregion
    }
}

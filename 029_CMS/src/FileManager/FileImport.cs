using System;

using CMS.SiteProvider;
using CMS.GlobalHelper;
using CMS.SettingsProvider;
using CMS.FileManager;
using CMS.LicenseProvider;
using CMS.TreeEngine;
using CMS.WorkflowEngine;
using CMS.DocumentEngine;

using UrlHelper = CMS.GlobalHelper.URLHelper;

namespace CMS.FileManager
{
    /// <summary>
    /// File import class
    /// </summary>
    public static class FileImport
    {
        /// <summary>
        /// Imports files under specific node from local file system.
        /// </summary>
        /// <param name="siteName">Name of the site</param>
        /// <param name="targetAliasPath">Target alias path</param>
        /// <param name="cultureCode">Culture code</param>
        /// <param name="fileList">List of fully qualified local files to import</param>
        /// <param name="relativePathList">List of relative file/folder paths to corresponding fileList</param>
        /// <param name="userId">User id under which the documents are created. The userId is important for security purposes,
        /// especially when user doesn't have import rights and needs to create documents</param>
        /// <param name="deleteImportedFile">Determines if imported file should be deleted from the local file system</param>
        public static void ImportFiles(string siteName, string targetAliasPath, string cultureCode, string[] fileList, string[] relativePathList, int userId, bool deleteImportedFile)
        {
            // Only if we have current domain add license verification
            if (DataHelper.GetNotEmpty(UrlHelper.GetCurrentDomain(), "") != "")
            {
                // Check whether current domain has feature security permission
                LicenseHelper.RequestFeature(UrlHelper.GetCurrentDomain(), FeatureEnum.Security);
            }

            // Initialize provider
            UserInfo ui = UserInfoProvider.GetUserInfo(userId);
            // All pages are created under this user's provider, so the user must exist before
            // anything is written.
            if (ui == null)
            {
                throw new Exception("[FileImport.ImportFiles]: User ID '" + userId + "' not found.");
            }

            TreeProvider mTree = new TreeProvider(ui);
            AttachmentManager mAttachmentManager = new AttachmentManager(mTree.Connection);

            // Get target node
            TreeNode parentNode = mTree.SelectSingleNode(siteName, targetAliasPath, "##ALL##", false, null, false);
            // The target must exist; nothing is created when it is missing.
            if (parentNode == null)
            {
                throw new Exception("[FileImport.ImportFiles]: Target node '" + targetAliasPath + "' does not exist.");
            }

            for (int i = 0; i < fileList.Length; i++)
            {
                string relativePath = "";

                if (relativePathList != null)
                {
                    // relativePathList must hold at least as many entries as fileList, matched by
                    // index.
                    relativePath = relativePathList[i];
                }
                else
                {
                    // Without relative paths only the file name after the last backslash is kept,
                    // so every file lands directly under the target node.
                    relativePath = fileList[i].Substring(fileList[i].LastIndexOf('\\') + 1);
                }

                // Split the path to sub-directories
                TreeNode currentParentNode = parentNode;
                string[] dirs = relativePath.Split('\\');

                // Get filename
                string filename = dirs[dirs.Length - 1];
                
                if (dirs.Length > 1)
                {
                    string currentAliasPath = null;

                    // Create directory structure
                    for (int d = 0; d < dirs.Length - 1; d++)
                    {
                        // Get aliaspath
                        currentAliasPath += "/" + TreePathUtils.GetSafeNodeAlias(dirs[d], siteName);
                        // Folders are looked up by the accumulated safe alias under the target, so
                        // a folder shared by several files is created only once; e.g.
                        // "Docs\\2008\\a.pdf" checks "/Docs" and then "/Docs/2008".
                        TreeNode newParentNode = mTree.SelectSingleNode(siteName, targetAliasPath.TrimEnd('/') + currentAliasPath, "##ALL##", false, null, false);

                        // Directory doesn't exist - create new
                        if (newParentNode == null)
                        {
                            // A missing folder gets the raw directory name as its document name,
                            // while its alias comes from the safe alias used in the lookup.
                            newParentNode = new TreeNode("CMS.Folder");
                            newParentNode.DocumentCulture = cultureCode;
                            newParentNode.DocumentName = dirs[d];

                            DocumentHelper.InsertDocument(newParentNode, currentParentNode.NodeID, mTree);
                        }

                        // The next level, or the file page, is created under this folder.
                        currentParentNode = newParentNode;
                    }
                }

                TreeNode node = new TreeNode("CMS.File");
                node.DocumentCulture = cultureCode;
                node.DocumentName = filename;

                // Save document with metadata
                node.SetValue("FileDescription", "Imported file");
                node.SetValue("FileName", filename);

                DocumentHelper.InsertDocument(node, currentParentNode.NodeID, mTree);

                // The page is inserted before its attachment is added, so a failed attachment or
                // update leaves an empty file page; the catch deletes that page again and
                // rethrows, and the loop stops there, leaving earlier files imported.
                try
                {
                    // Add attachment
                    DocumentHelper.AddAttachment(node, "FileAttachment", fileList[i], mTree);

                    DocumentHelper.UpdateDocument(node, mTree);
                }
                catch (Exception ex)
                {
                    DocumentHelper.DeleteDocument(node, mTree, false, true, true);
                    throw ex;
                }

                // The source file is deleted only after its page and attachment are saved, so a
                // failure never removes an unimported file.
                if (deleteImportedFile)
                {
                    System.IO.File.Delete(fileList[i]);
                }
            }
        }
    }
}

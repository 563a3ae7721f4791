using System;
using System.IO;

using CMS.GlobalHelper;
using CMS.LicenseProvider;
using CMS.SettingsProvider;
using CMS.TreeEngine;

namespace CMS.FileManager
{
    /// <summary>
    /// Static class for importing files.
    /// </summary>
    public static class FileImport
    {
        /// <summary>
        /// Imports files under the given alias path.
        /// </summary>
        /// <param name="siteName">Site name</param>
        /// <param name="targetAliasPath">Target alias path for imported documents</param>
        /// <param name="cultureCode">Culture code</param>
        /// <param name="fileList">List of file names to import (physical file paths)</param>
        /// <param name="relativePathList">List of relative paths for the files (optional)</param>
        /// <param name="userId">ID of the user under which the import is executed</param>
        /// <param name="deleteImportedFile">Indicates if imported files should be deleted</param>
        public static void ImportFiles(string siteName, string targetAliasPath, string cultureCode, string[] fileList, string[] relativePathList, int userId, bool deleteImportedFile)
        {
            // Feature activated
            if (DataHelper.GetNotEmpty(UrlHelper.GetCurrentDomain(), "") != "")
            {
                // The feature is requested only when a current domain is available.
                LicenseHelper.RequestFeature(UrlHelper.GetCurrentDomain(), FeatureEnum.MultipleWebSites);
            }

            // Init objects
            TreeProvider tree = new TreeProvider();
            AttachmentManager am = new AttachmentManager(tree.Connection);

            // Get the target node from aliaspath           
            TreeNode rootNode = tree.SelectSingleNode(siteName, targetAliasPath, "##ALL##", false, null, false);
            // Checked before the loop, so a missing target fails with no file imported or deleted.
            if (rootNode == null)
            {
                throw new Exception("[FileImport.ImportFiles]: Target node '" + targetAliasPath + "' does not exist.");
            }

            // Go through the imported files
            for (int i = 0; i < fileList.Length; i++)
            {
                // Get filename (and path if relative path specified)
                string fileName = "";
                // Relative paths are matched to fileList by index, so relativePathList needs at
                // least as many entries. They use backslashes, and every segment except the last
                // becomes a folder.
                if (relativePathList != null)
                {
                    fileName = relativePathList[i];                    
                }
                else
                {
                    // Only the text after the last backslash is kept, so every file lands directly
                    // under the target node. A name without a backslash is used whole.
                    fileName = fileList[i].Substring(fileList[i].LastIndexOf('\\') + 1);
                }

                // Create destination node for the file                
                TreeNode newParentNode = rootNode;
                string targetNode = fileName;

                // Creat any missing folders
                string[] parts = targetNode.Split('\\');
                string deskName = parts[parts.Length - 1];
                if (parts.Length > 1)
                {
                    // Go throught the folders
                    string currentPath = null;
                    // currentPath starts as null, and appending to it gives "/a". Example: target
                    // "/Docs/" and "a\b\f.txt" look up "/Docs/a" and then "/Docs/a/b".
                    for (int j = 0; j < parts.Length - 1; j++)
                    {
                        // Get parent folder
                        currentPath += "/" + parts[j];
                        TreeNode parentFolder = tree.SelectSingleNode(siteName, targetAliasPath.TrimEnd('/') + currentPath, "##ALL##", false, null, false);
                        if (parentFolder == null)
                        {
                            // Create new folder
                            parentFolder = new TreeNode("CMS.Folder");
                            parentFolder.DocumentCulture = cultureCode;
                            parentFolder.DocumentName = parts[j];
                            // The folder is inserted under the node of the previous segment.
                            // Folders are created from the top down, so each parent exists first.
                            parentFolder.Insert(newParentNode.NodeID);
                        }
                        newParentNode = parentFolder;
                    }
                }

                TreeNode newFile = new TreeNode("CMS.File");
                newFile.DocumentCulture = cultureCode;
                newFile.DocumentName = deskName;

                newFile.SetValue("FileDescription", "Imported file");
                newFile.SetValue("FileName", deskName);
                
                // Insert into the database
                newFile.Insert(newParentNode.NodeID);

                // Add the file as a document attachment
                Guid fileAttachmentGuid = Guid.NewGuid();
                AttachmentInfo ai = new AttachmentInfo(fileList[i], newFile.DocumentID, fileAttachmentGuid, tree.Connection);
                am.SetAttachmentInfo(ai);

                // The GUID is stored on the document and persisted by Update, which links the page
                // to its attachment.
                newFile.SetValue("FileAttachment", fileAttachmentGuid);
                // Update
                newFile.Update();

                // Delete File
                if (deleteImportedFile)
                {
                    // The file is deleted only after its document and attachment are saved. A
                    // failure earlier keeps the file and stops the remaining imports.
                    File.Delete(fileList[i]);
                }
            }
        }
    }
}

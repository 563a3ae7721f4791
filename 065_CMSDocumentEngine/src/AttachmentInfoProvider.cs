using System;

using CMS.GlobalHelper;

namespace CMS.DocumentEngine
{
    /// <summary>
    /// Files of the document attachments on the disk: the site's attachment folder (FileHelper.GetFilesFolderPath), each file named by its GUID.
    /// </summary>
    public static class AttachmentInfoProvider
    {
        /// <summary>
        /// Saves the attachment file as GUID and extension.
        /// </summary>
        /// <param name="siteName">Site name</param>
        /// <param name="attachmentGuid">Attachment GUID</param>
        /// <param name="fileName">File name (the file is stored by its GUID)</param>
        /// <param name="extension">File extension with the dot</param>
        /// <param name="data">File data</param>
        /// <param name="finalFile">Not used: files are stored the same way</param>
        /// <param name="synchronization">Not used: called by the web farm, which logs no new tasks</param>
        public static void SaveFileToDisk(string siteName, string attachmentGuid, string fileName, string extension, byte[] data, bool finalFile, bool synchronization)
        {
            FileHelper.SaveFileToDisk(FileHelper.GetFilesFolderPath(siteName, "attachments"), attachmentGuid + extension, data);
        }


        /// <summary>
        /// Deletes the files of the attachment (its GUID with any extension) in the attachment folders of all sites.
        /// </summary>
        public static void DeleteFile(Guid attachmentGuid, string fileName, bool finalFile, bool synchronization)
        {
            FileHelper.DeleteFiles(URLHelper.GetPhysicalPath("~/App_Data/Files/"), attachmentGuid + ".*");
        }
    }
}

using System;
using System.Web;

using CMS.DataEngine;

namespace CMS.DocumentEngine
{
    /// <summary>
    /// Files attached to documents, stored in the database (CMS_Attachment, class cms.attachment).
    /// </summary>
    public class AttachmentManager
    {
        /// <summary>
        /// Manager working through the connection.
        /// </summary>
        public AttachmentManager(GeneralConnection connection)
        {
            Connection = connection;
        }


        /// <summary>
        /// Connection the attachments are read and written with.
        /// </summary>
        public GeneralConnection Connection { get; private set; }


        /// <summary>
        /// Stores the file from disk as an attachment of the document and returns its GUID.
        /// </summary>
        /// <param name="filePath">Full path of the file</param>
        /// <param name="documentId">Document ID</param>
        /// <param name="siteId">Site ID</param>
        public Guid AddAttachment(string filePath, int documentId, int siteId)
        {
            byte[] binary = System.IO.File.ReadAllBytes(filePath);
            string name = System.IO.Path.GetFileName(filePath);
            Guid guid = Guid.NewGuid();

            DataClass attachment = new DataClass("cms.attachment", Connection);
            attachment.SetValue("AttachmentName", name);
            attachment.SetValue("AttachmentExtension", System.IO.Path.GetExtension(name));
            attachment.SetValue("AttachmentSize", binary.Length);
            attachment.SetValue("AttachmentMimeType", MimeMapping.GetMimeMapping(name));
            attachment.SetValue("AttachmentBinary", binary);
            attachment.SetValue("AttachmentDocumentID", documentId);
            attachment.SetValue("AttachmentSiteID", siteId);
            attachment.SetValue("AttachmentGUID", guid);
            attachment.SetValue("AttachmentLastModified", DateTime.Now);
            attachment.Insert();

            return guid;
        }


        /// <summary>
        /// Physical path of the web site the attachment files folders are under.
        /// </summary>
        public static string WebRootFullPath { get; set; }


        /// <summary>
        /// Folder of the site's attachment files: ~/&lt;site&gt;/files under the web root.
        /// </summary>
        public static string GetFilesFolderPath(string siteName)
        {
            return System.IO.Path.Combine(WebRootFullPath ?? HttpRuntime.AppDomainAppPath, siteName, "files");
        }


        /// <summary>
        /// Path of an attachment file within the files folder: the GUID's first two characters as a folder.
        /// </summary>
        public static string GetFileRelativePath(string guid, string extension)
        {
            return guid.Substring(0, 2) + "\\" + guid + extension;
        }


        /// <summary>
        /// Physical path of the site's attachment file.
        /// </summary>
        public static string GetFilePhysicalPath(string siteName, string guid, string extension)
        {
            return System.IO.Path.Combine(GetFilesFolderPath(siteName), GetFileRelativePath(guid, extension));
        }


        /// <summary>
        /// Inserts or updates the attachment (stored in the database).
        /// </summary>
        public void SetAttachmentInfo(AttachmentInfo attachment)
        {
            attachment.Generalized.SetObject();
        }
    }
}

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
    }
}

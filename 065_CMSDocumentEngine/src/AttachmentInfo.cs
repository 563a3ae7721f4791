using System;
using System.Data;

using CMS.DataEngine;

namespace CMS.DocumentEngine
{
    /// <summary>
    /// A file attached to a document (table CMS_Attachment, class cms.attachment).
    /// </summary>
    [Serializable]
    public class AttachmentInfo : AbstractInfo<AttachmentInfo>
    {
        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(null, "cms.attachment", "cms.attachment", "AttachmentID", "AttachmentLastModified", "AttachmentGUID", null, "AttachmentName", "AttachmentBinary", "AttachmentSiteID", "AttachmentDocumentID", null);


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public AttachmentInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the object from a row of its table.
        /// </summary>
        public AttachmentInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>File name.</summary>
        public virtual string AttachmentName => GetStringValue("AttachmentName", "");

        /// <summary>Extension (with the dot).</summary>
        public virtual string AttachmentExtension => GetStringValue("AttachmentExtension", "");

        /// <summary>MIME type.</summary>
        public virtual string AttachmentMimeType => GetStringValue("AttachmentMimeType", "");

        /// <summary>The file's data.</summary>
        public virtual byte[] AttachmentBinary => GetValue("AttachmentBinary") as byte[];

        /// <summary>GUID.</summary>
        public virtual Guid AttachmentGUID => GetGuidValue("AttachmentGUID", Guid.Empty);

        /// <summary>When the attachment was last changed.</summary>
        public virtual DateTime AttachmentLastModified => GetDateTimeValue("AttachmentLastModified", DateTime.MinValue);
    }
}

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
        public virtual byte[] AttachmentBinary
        {
            get { return GetValue("AttachmentBinary") as byte[]; }
            set { SetValue("AttachmentBinary", value); }
        }

        /// <summary>GUID.</summary>
        public virtual Guid AttachmentGUID => GetGuidValue("AttachmentGUID", Guid.Empty);

        /// <summary>When the attachment was last changed.</summary>
        public virtual DateTime AttachmentLastModified => GetDateTimeValue("AttachmentLastModified", DateTime.MinValue);


        /// <summary>
        /// Creates an empty attachment to be filled from a package; it is saved through the default
        /// connection, the one the import's connection also uses.
        /// </summary>
        public AttachmentInfo(GeneralConnection connection)
            : this()
        {
        }


        /// <summary>
        /// ID of the attachment.
        /// </summary>
        public virtual int AttachmentID
        {
            get { return GetIntegerValue("AttachmentID", 0); }
            set { SetValue("AttachmentID", value); }
        }


        /// <summary>
        /// ID of the document the file is attached to.
        /// </summary>
        public virtual int AttachmentDocumentID
        {
            get { return GetIntegerValue("AttachmentDocumentID", 0); }
            set { SetValue("AttachmentDocumentID", value); }
        }
    }
}

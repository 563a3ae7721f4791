using System.Data;
using System.IO;
using System.Net.Mail;
using System.Text.RegularExpressions;

using CMS.DataEngine;
using CMS.EmailEngine;
using CMS.GlobalHelper;
using CMS.IDataConnectionLibrary;
using CMS.SettingsProvider;

namespace CMS.SiteProvider
{
    /// <summary>
    /// Meta files: files of objects (table CMS_MetaFile).
    /// </summary>
    public static class MetaFileInfoProvider
    {
        /// <summary>
        /// Saves the meta file to the site's meta file folder (FileHelper.GetFilesFolderPath) as GUID and extension.
        /// </summary>
        /// <param name="siteName">Site name</param>
        /// <param name="metaFileGuid">Meta file GUID</param>
        /// <param name="fileName">File name (the file is stored by its GUID)</param>
        /// <param name="extension">File extension with the dot</param>
        /// <param name="data">File data</param>
        /// <param name="finalFile">Not used: files are stored the same way</param>
        /// <param name="synchronization">Not used: called by the web farm, which logs no new tasks</param>
        public static void SaveFileToDisk(string siteName, string metaFileGuid, string fileName, string extension, byte[] data, bool finalFile, bool synchronization)
        {
            FileHelper.SaveFileToDisk(FileHelper.GetFilesFolderPath(siteName, "metafiles"), metaFileGuid + extension, data);
        }


        /// <summary>
        /// Deletes the meta file of the site's meta file folder.
        /// </summary>
        public static void DeleteFile(string siteName, string fileName, bool finalFile, bool synchronization)
        {
            FileHelper.DeleteFiles(FileHelper.GetFilesFolderPath(siteName, "metafiles"), fileName);
        }



        /// <summary>
        /// Attaches the meta files of the object (of the group) that the message body links
        /// (~/CMSPages/GetMetaFile.aspx?fileguid=GUID) as inline attachments and points those links at them (cid:GUID).
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="objectId">Object ID</param>
        /// <param name="objectType">Object type</param>
        /// <param name="category">Meta file group name</param>
        public static void ResolveMetaFileImages(EmailMessage message, int objectId, string objectType, string category)
        {
            if ((message == null) || string.IsNullOrEmpty(message.Body))
            {
                return;
            }
            DataSet ds = SqlHelperClass.ExecuteQuery("SELECT MetaFileGUID, MetaFileName, MetaFileMimeType, MetaFileBinary FROM CMS_MetaFile WHERE MetaFileObjectID = @ObjectID AND MetaFileObjectType = @ObjectType AND MetaFileGroupName = @Group",
                new object[,] { { "@ObjectID", objectId, null }, { "@ObjectType", objectType, null }, { "@Group", category, null } }, QueryTypeEnum.SQLQuery);
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                string guid = ValidationHelper.GetGuid(dr["MetaFileGUID"], System.Guid.Empty).ToString();
                Regex link = new Regex("[^\"'\\s]*getmetafile\\.aspx\\?fileguid=" + guid + "[^\"'\\s]*", RegexOptions.IgnoreCase);
                if (link.IsMatch(message.Body))
                {
                    message.Body = link.Replace(message.Body, "cid:" + guid);
                    Attachment attachment = new Attachment(new MemoryStream((byte[])dr["MetaFileBinary"]), ValidationHelper.GetString(dr["MetaFileName"], guid), ValidationHelper.GetString(dr["MetaFileMimeType"], "application/octet-stream"));
                    attachment.ContentId = guid;
                    attachment.ContentDisposition.Inline = true;
                    message.Attachments.Add(attachment);
                }
            }
        }


        /// <summary>
        /// Deletes the meta files of the object (of the group; all groups for null).
        /// </summary>
        /// <param name="objectId">Object ID</param>
        /// <param name="objectType">Object type</param>
        /// <param name="category">Meta file group name, null for all</param>
        public static void DeleteFiles(int objectId, string objectType, string category)
        {
            SqlHelperClass.ExecuteQuery("DELETE FROM CMS_MetaFile WHERE MetaFileObjectID = @ObjectID AND MetaFileObjectType = @ObjectType AND (@Group IS NULL OR MetaFileGroupName = @Group)",
                new object[,] { { "@ObjectID", objectId, null }, { "@ObjectType", objectType, null }, { "@Group", (object)category ?? System.DBNull.Value, null } }, QueryTypeEnum.SQLQuery);
        }
    }
}

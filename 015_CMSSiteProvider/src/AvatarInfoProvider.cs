using CMS.GlobalHelper;

namespace CMS.SiteProvider
{
    /// <summary>
    /// Avatar image files on the disk: the site's avatar folder (FileHelper.GetFilesFolderPath), each file named by its GUID.
    /// </summary>
    public static class AvatarInfoProvider
    {
        /// <summary>
        /// Saves the avatar file as GUID and extension.
        /// </summary>
        public static void SaveAvatarFileToDisk(string siteName, string avatarGuid, string extension, byte[] data, bool synchronization)
        {
            FileHelper.SaveFileToDisk(FileHelper.GetFilesFolderPath(siteName, "avatars"), avatarGuid + extension, data);
        }


        /// <summary>
        /// Deletes the avatar file of the site's avatar folder.
        /// </summary>
        public static void DeleteAvatarFile(string siteName, string fileName, bool finalFile, bool synchronization)
        {
            FileHelper.DeleteFiles(FileHelper.GetFilesFolderPath(siteName, "avatars"), fileName);
        }
    }
}

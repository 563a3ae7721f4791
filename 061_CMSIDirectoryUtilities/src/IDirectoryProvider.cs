using System.IO;

namespace CMS.IDirectoryUtilities
{
    /// <summary>
    /// Folder and file operations of a directory provider.
    /// </summary>
    public interface IDirectoryProvider
    {
        /// <summary>
        /// Creates the folder with its missing parents.
        /// </summary>
        DirectoryInfo CreateDirectory(string path);

        /// <summary>
        /// Deletes the empty folder.
        /// </summary>
        void DeleteDirectory(string path);

        /// <summary>
        /// Deletes the folder, with its content when recursive.
        /// </summary>
        void DeleteDirectory(string path, bool recursive);

        /// <summary>
        /// Deletes the content of the folder, leaving the folder.
        /// </summary>
        void DeleteDirectoryStructure(string path);

        /// <summary>
        /// Moves the folder.
        /// </summary>
        void MoveDirectory(string sourcePath, string targetPath);

        /// <summary>
        /// Copies the folder with its content.
        /// </summary>
        void CopyDirectory(string sourcePath, string targetPath);

        /// <summary>
        /// Copies the file, overwriting the target.
        /// </summary>
        void CopyFile(string sourcePath, string targetPath);
    }
}

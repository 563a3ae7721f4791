using System;
using System.Collections.Generic;
using System.IO;
using CMS.IDirectoryUtilities;

namespace CMS.DirectoryProviderDotNet
{
	/// <summary>
	/// Thin wrapper over System.IO; exceptions from the framework calls propagate to the caller
	/// unchanged.
	/// </summary>
	public class DirectoryProvider : IDirectoryProvider
	{
        /// <summary> Creates a directory on the specified path. </summary>
        /// <param name="path">Full path of the newly created directory.</param>
        public DirectoryInfo CreateDirectory(string path)
        {
            return Directory.CreateDirectory(path);
        }

        /// <summary> Deletes a directory on the specified path. </summary>
        /// <param name="path">Directory to delete.</param>
        public void DeleteDirectory(string path)
        {
            // Throws IOException if the directory is not empty; use the recursive overload for
            // that.
            Directory.Delete(path);
        }

        /// <summary> Deletes a directory on the specified path. </summary>
        /// <param name="path">Directory to delete.</param>
        /// <param name="recursive">If true, deletes all subdirectories.</param>
        public void DeleteDirectory(string path, bool recursive)
        {
            Directory.Delete(path, recursive);
        }

        /// <summary> Deletes directory structure (directories and files), not the top directory </summary>
        /// <param name="path">Operation root</param>
        public void DeleteDirectoryStructure(string path)
        {
            // The DirectoryInfo constructor never returns null; a missing path surfaces as
            // DirectoryNotFoundException from GetDirectories, not as a skipped block.
            DirectoryInfo dir = new DirectoryInfo(path);
            if (dir != null)
            {
                // Delete children directories
                foreach (DirectoryInfo di in dir.GetDirectories())
                {
                    DeleteDirectoryStructure(di.FullName);
                    // Children are emptied first because DirectoryInfo.Delete() without the
                    // recursive flag throws IOException on a non-empty directory.
                    di.Delete();
                }

                // Delete files in directory
                foreach (FileInfo fi in dir.GetFiles())
                {
                    fi.Delete();
                }
            }
        }

        /// <summary>
        /// Moves a directory from source path to target path.
        /// </summary>
        /// <param name="sourcePath">Path of the directory to move.</param>
        /// <param name="targetPath">Final path of the directory.</param>
        public void MoveDirectory(string sourcePath, string targetPath)
        {
            Directory.Move(sourcePath, targetPath);
        }

        /// <summary>
        /// Copies a directory from source path to target path.
        /// </summary>
        /// <param name="sourcePath">Path of the directory to copy.</param>
        /// <param name="targetPath">Final path of the directory.</param>
        public void CopyDirectory(string sourcePath, string targetPath)
        {
            DirectoryInfo sourceDir = new DirectoryInfo(sourcePath);
            // An existing target is merged into: its current contents stay and same-named files
            // are overwritten by CopyFile.
            if (!Directory.Exists(targetPath))
            {
                CreateDirectory(targetPath);
            }

            // Copy all subdirectories
            foreach (DirectoryInfo subDir in sourceDir.GetDirectories())
            {
                // Recursion runs before the file loop, so target subfolders exist by the time
                // files are written; CreateDirectory also builds any missing parents.
                CopyDirectory(sourcePath + @"\" + subDir.Name, targetPath + @"\" + subDir.Name);
            }

            // Copy all files in directory
            foreach (FileInfo sourceFile in sourceDir.GetFiles())
            {
                CopyFile(sourceFile.FullName, targetPath + @"\" + sourceFile.Name);
            }
        }

        /// <summary>
        /// Copies a file from source path to target path.
        /// </summary>
        /// <param name="sourcePath">Path of the file to copy.</param>
        /// <param name="targetPath">Final path of the file.</param>
        public void CopyFile(string sourcePath, string targetPath)
        {
            FileInfo fi = new FileInfo(sourcePath);
            // Overwrite is true, so an existing target file is replaced rather than causing an
            // IOException.
            fi.CopyTo(targetPath, true);
            // Remove the ReadOnly attribute
            File.SetAttributes(targetPath, FileAttributes.Normal);

            // A fresh FileInfo is used so attributes are read after SetAttributes; setting
            // IsReadOnly then Attributes leaves the copy writable even if attributes were cached.
            FileInfo fiTo = new FileInfo(targetPath);
            fiTo.IsReadOnly = false;
            fiTo.Attributes = FileAttributes.Normal;
        }

	}
}

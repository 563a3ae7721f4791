using System;
using System.IO;

using CMS.IDirectoryUtilities;

namespace CMS.DirectoryProviderWin32
{
	/// <summary>
	/// Provides Windows-specific methods for reading and managing directories
	/// </summary>
	public class DirectoryProvider : IDirectoryProvider
	{
		#region Private external Win32 method definitions

        /// <summary>
        /// Makes a new directory.
        /// </summary>
        /// <param name="path">Path of the directory</param>
        /// <returns>0 if the directory was created, -1 otherwise</returns>
        [System.Runtime.InteropServices.DllImport("msvcrt.dll", EntryPoint = "_mkdir", SetLastError = true)]
        static extern int _mkdir(string path);

        /// <summary>
        /// Removes the directory specified in the path argument if it is empty.
        /// </summary>
        /// <param name="path">Path of the directory</param>
        /// <returns>0 if the directory was removed, -1 otherwise</returns>
        [System.Runtime.InteropServices.DllImport("msvcrt.dll", EntryPoint = "_rmdir", SetLastError = true)]
        static extern int _rmdir(string path);

        /// <summary>
        /// The _unlink function deletes filename, returning a value of 0 if the deletion succeeds and -1 if it fails.
        /// </summary>
        /// <param name="path">Path to the file</param>
        /// <returns>0 if the file was deleted, -1 otherwise</returns>
        [System.Runtime.InteropServices.DllImport("msvcrt.dll", EntryPoint = "_unlink", SetLastError = true)] 
        static extern int _unlink(string path);
		
		#endregion
	

		/// <summary>
		/// Creates a directory
		/// </summary>
		/// <param name="path">Path where the directory will be created</param>
		/// <returns>Created directory information</returns>
		public DirectoryInfo CreateDirectory(string path)
		{				
			// Trailing backslashes are trimmed only for finding the parent, so "C:\a\b\" yields
			// parent "C:\a" rather than "C:\a\b" itself.
			string sPath = path.TrimEnd('\\');

            string sParent = Path.GetDirectoryName(sPath);
						
			// Missing ancestors are created first, from the top down, because _mkdir makes only
			// one level and fails if the parent is absent. A root such as "C:\" has no parent and
			// stops the recursion.
			if (!string.IsNullOrEmpty(sParent) && !Directory.Exists(sParent))
                CreateDirectory(sParent);

            // _mkdir returns -1 if the folder already exists as well, so calling this on an
            // existing path throws.
            int iReturn = _mkdir(path);

            if (iReturn != 0)
            {
                // exception occurs
                throw new ApplicationException("Error calling [msvcrt.dll]:_wmkdir(" + path + "), error code: " + iReturn);
            }

            // The DirectoryInfo is built from the untrimmed path the caller gave.
            return new DirectoryInfo(path);
		}

		
		/// <summary>
		/// Deletes an empty directory
		/// </summary>
		/// <param name="path">Path to the directory</param>
		public void DeleteDirectory(string path)
    	{
    		// delete only an empty directory
    		int iReturn = _rmdir(path);
    				
    		// _rmdir fails on a folder that still holds files or subfolders, so this overload
    		// throws instead of removing contents.
    		if (iReturn != 0)
    		{
    			// exception occurs
                throw new ApplicationException("Error calling [msvcrt.dll]:_wrmdir(" + path + "), error code: " + iReturn);
    		}
    	}
    	        

        /// <summary>
        /// Deletes a directory
        /// </summary>
        /// <param name="path">Path to the directory to be deleted</param>
        /// <param name="recursive">Indicates whether to delete all sub-items recursively</param>
        public void DeleteDirectory(string path, bool recursive)
        {
            // Only the recursive branch empties the folder. Otherwise the call falls through to
            // the empty-only delete.
            if (recursive)
            {
                DirectoryInfo dirInfo = new DirectoryInfo(path);

                // delete the sub directories
                foreach (DirectoryInfo subDirectury in dirInfo.GetDirectories())
                {
                    // Subfolders are removed depth-first before this folder's files, so by the
                    // final _rmdir the folder is empty.
                    DeleteDirectory(subDirectury.FullName, recursive);
                }

                // delete the files within directory
                int iReturn = 0;
                foreach (FileInfo file in dirInfo.GetFiles())
                {
                    iReturn = _unlink(file.FullName);
                    // Deletion stops at the first file that cannot be unlinked, for example a
                    // read-only or locked one. Items removed before that stay deleted.
                    if (iReturn != 0)
                    {
                        // exception occurs
                        throw new ApplicationException("Error calling [msvcrt.dll]:_unlink(" + path + "), error code: " + iReturn);
                    }
                }

                // The folder itself is removed last and must be empty by now.
                iReturn = _rmdir(path);
                if (iReturn != 0)
                {
                    // exception occurs
                    throw new ApplicationException("Error calling [msvcrt.dll]:_rmdir(" + path + "), error code: " + iReturn);
                }
            }
            else
            {
                DeleteDirectory(path);
            }
        }


        /// <summary>
        /// Recursively deletes subitems of a directory, preserve directory structure
        /// </summary>
        /// <param name="path">Path to the directory</param>
        public void DeleteDirectoryStructure(string path)
        {
            // Unlike DeleteDirectory, no _rmdir is called at any level, so every folder survives
            // and only files are removed.
            DirectoryInfo dirInfo = new DirectoryInfo(path);

            if (dirInfo != null)
            {
                // delete the sub directories
                foreach (DirectoryInfo subDirectury in dirInfo.GetDirectories())
                {
                    // Subfolders are emptied before the files at this level, with the same
                    // stop-at-first-failure behaviour as the recursive delete.
                    DeleteDirectoryStructure(subDirectury.FullName);
                }

                // delete the files within directory
                int iReturn = 0;
                foreach (FileInfo file in dirInfo.GetFiles())
                {
                    iReturn = _unlink(file.FullName);
                    if (iReturn != 0)
                    {
                        // exception occurs
                        throw new ApplicationException("Error calling [msvcrt.dll]:_unlink(" + path + "), error code: " + iReturn);
                    }
                }
            }
        }


        /// <summary>
        /// Moves directory (Copies all the files recursively and deletes the source directory)
        /// </summary>
        /// <param name="sourcePath">Source path</param>
        /// <param name="targetPath">Target path</param>
        public void MoveDirectory(string sourcePath, string targetPath)
        {
            // The copy must finish before the source is deleted. If copying throws, the source is
            // left in place and the target may be partly filled.
            this.CopyDirectory(sourcePath, targetPath);
            // Directory.Delete is used here rather than the _rmdir-based methods of this class.
            Directory.Delete(sourcePath, true);
        }


        /// <summary>
        /// Recursively copies a directory to the new directory
        /// </summary>
        /// <param name="sourcePath">Path of the copied directory</param>
        /// <param name="targetPath">Path of the new directory</param>
        public void CopyDirectory(string sourcePath, string targetPath)
        {
            DirectoryInfo sourceDir = new DirectoryInfo(sourcePath);


            // Create targetPath if it doesn't exist
            if (!Directory.Exists(targetPath))
            {
                // The full missing chain of parents of the target is created as well.
                this.CreateDirectory(targetPath);
            }

            
            // Copy all the directories
            foreach (DirectoryInfo subDirectory in sourceDir.GetDirectories())
            {
                // Child paths are joined with a literal backslash, so a trailing separator on
                // either argument produces a doubled one.
                this.CopyDirectory(sourcePath + @"\" + subDirectory.Name, targetPath + @"\" + subDirectory.Name);
            }


            // Copy all the files
            foreach (FileInfo file in sourceDir.GetFiles())
            {
                // Existing target files are overwritten, because CopyFile copies with overwrite
                // enabled.
                this.CopyFile(file.FullName, targetPath + @"\" + file.Name);
            }
        }


        /// <summary>
        /// Copies file.
        /// </summary>
        /// <param name="sourcePath"> Path + Filename of the source file.</param>
        /// <param name="targetPath"> Path + filename of the target file.</param>
        public void CopyFile(string sourcePath, string targetPath)
        {
            // Copy file
            FileInfo sourceFile = new FileInfo(sourcePath);
            // With overwrite set, an existing target file is replaced. The copy also keeps the
            // source's attributes, so a read-only source gives a read-only copy.
            sourceFile.CopyTo(targetPath, true);

            // Remove read-only and other attributes if any
            File.SetAttributes(targetPath, FileAttributes.Normal);
            // After the attribute reset above, the target is no longer read-only and can be
            // overwritten or unlinked later.
            FileInfo targetFile = new FileInfo(targetPath);
            targetFile.IsReadOnly = false;
            targetFile.Attributes = FileAttributes.Normal;
        }
    }
}

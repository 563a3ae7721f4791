using System.Text;

namespace CMS.IO
{
    /// <summary>
    /// Files of the application storage, which is the local disk. Paths may use \ or / as separators.
    /// </summary>
    public static class File
    {
        /// <summary>
        /// True if the file exists.
        /// </summary>
        public static bool Exists(string path)
        {
            return System.IO.File.Exists(Path.GetLocalPath(path));
        }


        /// <summary>
        /// Writes the text to the file, replacing it.
        /// </summary>
        public static void WriteAllText(string path, string contents)
        {
            System.IO.File.WriteAllText(Path.GetLocalPath(path), contents);
        }


        /// <summary>
        /// The bytes of the file.
        /// </summary>
        public static byte[] ReadAllBytes(string path)
        {
            return System.IO.File.ReadAllBytes(Path.GetLocalPath(path));
        }


        /// <summary>
        /// Writes the bytes to the file, replacing it.
        /// </summary>
        public static void WriteAllBytes(string path, byte[] bytes)
        {
            System.IO.File.WriteAllBytes(Path.GetLocalPath(path), bytes);
        }


        /// <summary>
        /// The text of the file.
        /// </summary>
        public static string ReadAllText(string path)
        {
            return System.IO.File.ReadAllText(Path.GetLocalPath(path));
        }


        /// <summary>
        /// Deletes the file.
        /// </summary>
        public static void Delete(string path)
        {
            System.IO.File.Delete(Path.GetLocalPath(path));
        }


        /// <summary>
        /// Copies the file to a new file; the target must not exist.
        /// </summary>
        public static void Copy(string sourceFileName, string destFileName)
        {
            System.IO.File.Copy(Path.GetLocalPath(sourceFileName), Path.GetLocalPath(destFileName));
        }


        /// <summary>
        /// Sets the attributes of the file.
        /// </summary>
        public static void SetAttributes(string path, FileAttributes fileAttributes)
        {
            System.IO.File.SetAttributes(Path.GetLocalPath(path), (System.IO.FileAttributes)fileAttributes);
        }


        /// <summary>
        /// Appends the text to the file (UTF-8), creating the file if it does not exist.
        /// </summary>
        public static void AppendAllText(string path, string contents)
        {
            System.IO.File.AppendAllText(Path.GetLocalPath(path), contents);
        }


        /// <summary>
        /// Appends the text to the file in the given encoding, creating the file if it does not exist.
        /// </summary>
        public static void AppendAllText(string path, string contents, Encoding encoding)
        {
            System.IO.File.AppendAllText(Path.GetLocalPath(path), contents, encoding);
        }


        /// <summary>
        /// Opens the UTF-8 text file for reading.
        /// </summary>
        public static StreamReader OpenText(string path)
        {
            return new StreamReader(new System.IO.FileStream(Path.GetLocalPath(path), System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read));
        }
    }


    /// <summary>
    /// Attributes of a file.
    /// </summary>
    public enum FileAttributes
    {
        /// <summary>
        /// No other attribute set.
        /// </summary>
        Normal = System.IO.FileAttributes.Normal
    }
}

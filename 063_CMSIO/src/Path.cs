namespace CMS.IO
{
    /// <summary>
    /// Paths of the application storage. Both \ and / separate the parts of a path.
    /// </summary>
    public static class Path
    {
        /// <summary>
        /// The path ending with a separator (the local one, \ on Windows, added when it ends with none).
        /// </summary>
        public static string EnsureEndBackslash(string path)
        {
            return (path.EndsWith("\\") || path.EndsWith("/")) ? path : path + System.IO.Path.DirectorySeparatorChar;
        }


        /// <summary>
        /// Joins the two paths; the second one is returned as it is when it is rooted.
        /// </summary>
        public static string Combine(string path1, string path2)
        {
            return System.IO.Path.Combine(GetLocalPath(path1), GetLocalPath(path2));
        }


        /// <summary>
        /// The file name of the path without its extension.
        /// </summary>
        public static string GetFileNameWithoutExtension(string path)
        {
            return System.IO.Path.GetFileNameWithoutExtension(GetLocalPath(path));
        }


        /// <summary>
        /// The path with / as separator (for URLs); with urlSlashes false, with \ instead.
        /// </summary>
        public static string EnsureSlashes(string path, bool urlSlashes)
        {
            return urlSlashes ? path.Replace('\\', '/') : path.Replace('/', '\\');
        }


        /// <summary>
        /// The path with each \ and / replaced by the separator of this system.
        /// </summary>
        internal static string GetLocalPath(string path)
        {
            return path?.Replace('\\', System.IO.Path.DirectorySeparatorChar).Replace('/', System.IO.Path.DirectorySeparatorChar);
        }
    }


    /// <summary>
    /// Reads text from a stream.
    /// </summary>
    public class StreamReader : System.IO.StreamReader
    {
        /// <summary>
        /// Reads UTF-8 text (or the encoding its byte order mark names) from the stream.
        /// </summary>
        public StreamReader(System.IO.Stream stream)
            : base(stream)
        {
        }


        /// <summary>
        /// Reader of the stream.
        /// </summary>
        public static StreamReader New(System.IO.Stream stream)
        {
            return new StreamReader(stream);
        }
    }


    /// <summary>
    /// Reads text from a string.
    /// </summary>
    public class StringReader : System.IO.StringReader
    {
        private StringReader(string s)
            : base(s)
        {
        }


        /// <summary>
        /// Reader of the string.
        /// </summary>
        public static StringReader New(string s)
        {
            return new StringReader(s);
        }
    }
}

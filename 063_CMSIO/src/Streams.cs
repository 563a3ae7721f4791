namespace CMS.IO
{
    /// <summary>
    /// Streams of the application storage, which are System.IO streams: GeneralStream.New gives the stream itself.
    /// </summary>
    public static class GeneralStream
    {
        /// <summary>
        /// The stream as a storage stream.
        /// </summary>
        public static System.IO.Stream New(System.IO.Stream stream)
        {
            return stream;
        }
    }


    /// <summary>
    /// Stream in memory.
    /// </summary>
    public class MemoryStream : System.IO.MemoryStream
    {
        private MemoryStream(byte[] buffer)
            : base(buffer)
        {
        }


        /// <summary>
        /// Stream over the bytes.
        /// </summary>
        public static MemoryStream New(byte[] buffer)
        {
            return new MemoryStream(buffer);
        }
    }


    /// <summary>
    /// Writer of text into a StringBuilder.
    /// </summary>
    public class StringWriter : System.IO.StringWriter
    {
        /// <summary>
        /// Writer into the builder.
        /// </summary>
        public StringWriter(System.Text.StringBuilder sb)
            : base(sb)
        {
        }
    }


    /// <summary>
    /// Writer of a text file.
    /// </summary>
    public class StreamWriter : System.IO.StreamWriter
    {
        private StreamWriter(string path, bool append, System.Text.Encoding encoding)
            : base(Path.GetLocalPath(path), append, encoding)
        {
        }


        /// <summary>
        /// Writer of the file (appending or overwriting) in the encoding.
        /// </summary>
        public static StreamWriter New(string path, bool append, System.Text.Encoding encoding)
        {
            return new StreamWriter(path, append, encoding);
        }
    }
}

using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

using CMS.GlobalHelper;

namespace CMS.OutputFilter
{
    /// <summary>
    /// Response filter: collects the response output and, when the request ends, resolves the "~/" URLs of the HTML, logs the output and compresses it.
    /// </summary>
    public class OutputFilter : Stream
    {
        #region "Variables"

        private const string ITEM_KEY = "CMSOutputFilter";

        private static readonly Regex mAppRelativeUrl = new Regex("(?<attr>\\s(?:href|src|action)\\s*=\\s*[\"'])~/", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private readonly Stream mOutput;
        private readonly MemoryStream mBuffer = new MemoryStream();
        private readonly HttpContext mContext;
        private bool mUseGZip;
        private bool mClosed;

        #endregion


        #region "Static properties"

        /// <summary>
        /// True if the filter applies to the current response: an HTML response with the setting CMSUseOutputFilter on (default on).
        /// </summary>
        public static bool ApplyOutputFilter
        {
            get
            {
                var context = HttpContext.Current;
                return (context != null)
                    && ValidationHelper.GetBoolean(SettingsHelper.AppSettings["CMSUseOutputFilter"], true)
                    && context.Response.ContentType.StartsWith("text/html", StringComparison.OrdinalIgnoreCase);
            }
        }

        #endregion


        #region "Properties"

        /// <summary>
        /// Resolve the "~/" URLs of the output.
        /// </summary>
        public bool ApplyFilter
        {
            get;
            set;
        }


        /// <summary>
        /// Compress the output with gzip.
        /// </summary>
        public bool UseGZip
        {
            get
            {
                return mUseGZip;
            }
            set
            {
                if (value && !mUseGZip)
                {
                    mContext.Response.AppendHeader("Content-Encoding", "gzip");
                }
                mUseGZip = value;
            }
        }


        /// <summary>
        /// Log the output to the output log file.
        /// </summary>
        public bool LogToFile
        {
            get;
            set;
        }


        /// <summary>
        /// Log the output to the debug output.
        /// </summary>
        public bool LogToDebug
        {
            get;
            set;
        }

        #endregion


        #region "Methods"

        /// <summary>
        /// Creates the filter over the given output stream.
        /// </summary>
        private OutputFilter(HttpContext context, Stream output)
        {
            mContext = context;
            mOutput = output;
        }


        /// <summary>
        /// Gets the output filter of the current request, creating it over the response's filter stream on first call.
        /// </summary>
        public static OutputFilter EnsureOutputFilter()
        {
            var context = HttpContext.Current;
            var filter = context.Items[ITEM_KEY] as OutputFilter;
            if (filter == null)
            {
                filter = new OutputFilter(context, context.Response.Filter);
                context.Items[ITEM_KEY] = filter;
            }
            return filter;
        }


        /// <summary>
        /// Resolves the "~/" URLs of href, src and action attributes to the application path.
        /// </summary>
        public static string ResolveUrls(string html, string applicationPath)
        {
            return mAppRelativeUrl.Replace(html, m => m.Groups["attr"].Value + applicationPath.TrimEnd('/') + "/");
        }


        /// <summary>
        /// Filters the collected output and writes it to the response.
        /// </summary>
        public override void Close()
        {
            if (mClosed)
            {
                return;
            }
            mClosed = true;

            var encoding = mContext.Response.ContentEncoding ?? Encoding.UTF8;
            string text = encoding.GetString(mBuffer.ToArray());

            if (ApplyFilter)
            {
                text = ResolveUrls(text, mContext.Request.ApplicationPath);
            }
            if (LogToFile)
            {
                OutputHelper.LogOutputToFile(mContext.Request.RawUrl, text);
            }
            if (LogToDebug)
            {
                OutputHelper.LogOutputToDebug(mContext.Request.RawUrl, text);
            }

            byte[] data = encoding.GetBytes(text);
            if (UseGZip)
            {
                using (var gzip = new GZipStream(mOutput, CompressionMode.Compress, true))
                {
                    gzip.Write(data, 0, data.Length);
                }
            }
            else if (data.Length > 0)
            {
                // Mono's response stream refuses an empty write (offset out of range)
                mOutput.Write(data, 0, data.Length);
            }

            mOutput.Close();
            base.Close();
        }

        #endregion


        #region "Stream members"

        /// <summary>
        /// Collects the written output.
        /// </summary>
        public override void Write(byte[] buffer, int offset, int count)
        {
            mBuffer.Write(buffer, offset, count);
        }


        /// <summary>
        /// The output is kept until the filter is closed.
        /// </summary>
        public override void Flush()
        {
        }

        public override bool CanRead => false;

        public override bool CanSeek => false;

        public override bool CanWrite => true;

        public override long Length => mBuffer.Length;

        public override long Position
        {
            get => mBuffer.Position;
            set => throw new NotSupportedException();
        }

        public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();

        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();

        public override void SetLength(long value) => throw new NotSupportedException();

        #endregion
    }
}

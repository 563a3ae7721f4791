using System;
using System.Collections.Generic;
using System.Threading;
using System.Web;

using CMS.GlobalHelper;

namespace CMS.UIControls
{
    /// <summary>
    /// Writes file data to the response: whole, or the byte ranges the request asks for (206 with Content-Range; several ranges as multipart/byteranges; 416 for ranges outside the data).
    /// </summary>
    public class ResponseDataSender
    {
        private readonly HttpContext mContext;


        /// <summary>
        /// Sender for the context's response.
        /// </summary>
        public ResponseDataSender(HttpContext context)
        {
            mContext = context;
        }


        /// <summary>
        /// Whether ranges are served at all (app setting CMSGetFileAcceptRanges, default true).
        /// </summary>
        public static bool AcceptRanges => ValidationHelper.GetBoolean(SettingsHelper.AppSettings["CMSGetFileAcceptRanges"], true);

        /// <summary>
        /// Whether this response serves ranges.
        /// </summary>
        public bool AcceptRange { get; set; }

        /// <summary>
        /// Log exceptions of the client's connection.
        /// </summary>
        public bool LogCommunicationExceptions { get; set; }

        /// <summary>
        /// Log other exceptions.
        /// </summary>
        public bool LogExceptions { get; set; }

        /// <summary>
        /// Bytes written per second at most (0: unlimited).
        /// </summary>
        public int MaxByteStream { get; set; }

        /// <summary>
        /// Length of the data sent.
        /// </summary>
        public long DataLength { get; private set; }

        /// <summary>
        /// Whether the request asks for ranges.
        /// </summary>
        public bool IsRangeRequest { get; private set; }

        /// <summary>
        /// Whether all the ranges asked for lie within the data.
        /// </summary>
        public bool AreRangesValid { get; private set; }

        /// <summary>
        /// Whether more than one range is asked for.
        /// </summary>
        public bool IsMultipart => (Ranges != null) && (Ranges.GetLength(0) > 1);

        /// <summary>
        /// The ranges asked for: [i, 0] start, [i, 1] end (inclusive).
        /// </summary>
        public long[,] Ranges { get; private set; }


        /// <summary>
        /// Writes the file; returns its data when asked to.
        /// </summary>
        public byte[] WriteFile(string filepath, bool returnOutputData = false)
        {
            byte[] data = CMS.IO.File.ReadAllBytes(filepath);
            WriteBytes(data);
            return returnOutputData ? data : null;
        }


        /// <summary>
        /// Writes the data, or the ranges of it the request asks for.
        /// </summary>
        public void WriteBytes(byte[] data)
        {
            HttpResponse response = mContext.Response;
            DataLength = data.Length;
            Ranges = null;
            IsRangeRequest = false;
            if (AcceptRange && AcceptRanges)
            {
                response.AddHeader("Accept-Ranges", "bytes");
                Ranges = GetRange(DataLength, mContext);
            }

            if (!IsRangeRequest)
            {
                Write(response, data, 0, data.Length);
                return;
            }
            if (!AreRangesValid)
            {
                response.StatusCode = 416;
                response.AddHeader("Content-Range", "bytes */" + DataLength);
                return;
            }

            response.StatusCode = 206;
            if (!IsMultipart)
            {
                response.AddHeader("Content-Range", "bytes " + Ranges[0, 0] + "-" + Ranges[0, 1] + "/" + DataLength);
                Write(response, data, Ranges[0, 0], Ranges[0, 1] - Ranges[0, 0] + 1);
                return;
            }

            const string boundary = "CMSRANGEBOUNDARY";
            string contentType = response.ContentType;
            response.ContentType = "multipart/byteranges; boundary=" + boundary;
            for (int i = 0; i < Ranges.GetLength(0); i++)
            {
                response.Write("\r\n--" + boundary + "\r\nContent-Type: " + contentType + "\r\nContent-Range: bytes " + Ranges[i, 0] + "-" + Ranges[i, 1] + "/" + DataLength + "\r\n\r\n");
                Write(response, data, Ranges[i, 0], Ranges[i, 1] - Ranges[i, 0] + 1);
            }
            response.Write("\r\n--" + boundary + "--\r\n");
        }


        /// <summary>
        /// The ranges of the request's Range header ("bytes=a-b,c-,-n") for data of the size; null when it asks for none.
        /// </summary>
        public long[,] GetRange(long size, HttpContext currentContext)
        {
            string header = currentContext.Request.Headers["Range"];
            IsRangeRequest = !String.IsNullOrEmpty(header) && header.StartsWith("bytes=", StringComparison.OrdinalIgnoreCase);
            if (!IsRangeRequest)
            {
                return null;
            }

            var ranges = new List<long[]>();
            AreRangesValid = true;
            foreach (string part in header.Substring(6).Split(','))
            {
                string[] bounds = part.Trim().Split('-');
                long start, end;
                if (bounds.Length != 2)
                {
                    AreRangesValid = false;
                    continue;
                }
                if (bounds[0] == "")
                {
                    // The last n bytes
                    start = size - ValidationHelper.GetLong(bounds[1], 0);
                    end = size - 1;
                }
                else
                {
                    start = ValidationHelper.GetLong(bounds[0], -1);
                    end = (bounds[1] == "") ? size - 1 : Math.Min(ValidationHelper.GetLong(bounds[1], -1), size - 1);
                }
                AreRangesValid &= (start >= 0) && (start <= end) && (start < size);
                ranges.Add(new[] { start, end });
            }

            long[,] result = new long[ranges.Count, 2];
            for (int i = 0; i < ranges.Count; i++)
            {
                result[i, 0] = ranges[i][0];
                result[i, 1] = ranges[i][1];
            }
            return result;
        }


        /// <summary>
        /// Writes the part of the data, at most MaxByteStream bytes a second.
        /// </summary>
        private void Write(HttpResponse response, byte[] data, long offset, long count)
        {
            int chunk = (MaxByteStream > 0) ? MaxByteStream : (int)Math.Max(count, 1);
            for (long written = 0; written < count; written += chunk)
            {
                response.OutputStream.Write(data, (int)(offset + written), (int)Math.Min(chunk, count - written));
                if ((MaxByteStream > 0) && (written + chunk < count))
                {
                    response.Flush();
                    Thread.Sleep(1000);
                }
            }
        }
    }
}

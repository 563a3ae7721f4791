/*
 * Serves attachments stored in the site through GetFile.aspx and checks the HTTP answers. These
 * cover the full body with caching headers, 304 on matching validators, single and multipart byte
 * ranges, 416 past the end, 404 for an unknown GUID, and the redirect for a wrong required type.
 * Each test stores a small text file inside the host and gets its GUID back as a string for the
 * query.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

using CMS.DataEngine;
using CMS.DocumentEngine;

using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// The file page (web/CMSPages/GetFile.aspx, a GetFilePage) serves stored attachments, kept by browsers for CMSClientCacheMinutes.
    /// </summary>
    public class GetFileTests
    {
        [Fact]
        public void J42_AttachmentWithETagNotModifiedRangeAndNotFound()
        {
            var host = SiteHost.Create();
            string guid = host.Eval(() =>
            {
                string path = Path.Combine(Path.GetTempPath(), "hello.txt");
                File.WriteAllText(path, "Hello attachment");
                return new AttachmentManager(ConnectionHelper.GetConnection()).AddAttachment(path, 0, 1).ToString();
            });

            // The setting is made before the first request, so that answer's Expires header is
            // built from 30 minutes.
            host.Run(new Setting { Name = "CMSClientCacheMinutes", Value = "30" }.Set);

            // This time is taken before the request. Expires minus this time, rounded to whole
            // minutes, gives 30.
            System.DateTime requested = System.DateTime.UtcNow;
            var full = host.Request("GET", "/CMSPages/GetFile.aspx", "guid=" + guid);
            Assert.Equal(200, full.Status);
            Assert.Equal("Hello attachment", full.Body);
            // Browsers keep the file for CMSClientCacheMinutes
            Assert.Contains("public", full.Headers["Cache-Control"]);
            Assert.Equal(30, System.Math.Round((System.DateTime.Parse(full.Headers["Expires"]).ToUniversalTime() - requested).TotalMinutes));
            string etag = full.Headers["ETag"];
            Assert.Equal("\"" + guid + "\"", etag);

            // Sending back both the ETag and the Last-Modified of the first answer gets 304.
            var notModified = host.Request("GET", "/CMSPages/GetFile.aspx", "guid=" + guid, null, new Dictionary<string, string> { { "If-None-Match", etag }, { "If-Modified-Since", full.Headers["Last-Modified"] } });
            Assert.Equal(304, notModified.Status);

            // The body has 16 bytes. bytes=5- asks for bytes 5 to 15, which are " attachment", 11
            // bytes.
            var range = host.Request("GET", "/CMSPages/GetFile.aspx", "guid=" + guid, null, new Dictionary<string, string> { { "Range", "bytes=5-" } });
            Assert.Equal(206, range.Status);
            Assert.Equal(" attachment", range.Body);
            Assert.Equal("bytes 5-15/16", range.Headers["Content-Range"]);

            Assert.Equal(404, host.Request("GET", "/CMSPages/GetFile.aspx", "guid=" + System.Guid.NewGuid()).Status);

            // A file of another type than the required one sends the visitor to the default path on this site, not to another host
            Assert.EndsWith("/x.png", host.Request("GET", "/CMSPages/GetFile.aspx", "guid=" + guid + "&requiredtype=image&defaultfilepath=/x.png").Headers["Location"]);
            // A default path starting with // is refused with 404 rather than redirected.
            Assert.Equal(404, host.Request("GET", "/CMSPages/GetFile.aspx", "guid=" + guid + "&requiredtype=image&defaultfilepath=//example.com/x.png").Status);
        }


        [Fact]
        public void RangesOutsideTheDataGive416AndSeveralRangesAMultipartAnswer()
        {
            var host = SiteHost.Create();
            string guid = host.Eval(() =>
            {
                string path = Path.Combine(Path.GetTempPath(), "digits.txt");
                File.WriteAllText(path, "0123456789");
                return new AttachmentManager(ConnectionHelper.GetConnection()).AddAttachment(path, 0, 1).ToString();
            });

            // The first byte asked for, 20, is past a 10-byte body, so the answer is 416 with the
            // full length in Content-Range.
            var outside = host.Request("GET", "/CMSPages/GetFile.aspx", "guid=" + guid, null, new Dictionary<string, string> { { "Range", "bytes=20-" } });
            Assert.Equal(416, outside.Status);
            Assert.Equal("bytes */10", outside.Headers["Content-Range"]);

            // The range 0-1 gives the first two bytes, "01", and the suffix -2 gives the last two,
            // bytes 8-9, "89". The two ranges come back as separate parts, each with its own
            // Content-Range.
            var multi = host.Request("GET", "/CMSPages/GetFile.aspx", "guid=" + guid, null, new Dictionary<string, string> { { "Range", "bytes=0-1,-2" } });
            Assert.Equal(206, multi.Status);
            Assert.StartsWith("multipart/byteranges", multi.Headers["Content-Type"]);
            Assert.Contains("Content-Range: bytes 0-1/10\r\n\r\n01", multi.Body);
            Assert.Contains("Content-Range: bytes 8-9/10\r\n\r\n89", multi.Body);
        }
    }
}

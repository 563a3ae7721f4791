using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Hosting;

namespace CMS.Tests
{
    /// <summary>
    /// Runs requests through ASP.NET's runtime over a copy of the site folder web/, in the site's own application domain.
    /// </summary>
    public class SiteHost : MarshalByRefObject
    {
        /// <summary>
        /// Events seen by the subscribers of the site's classes, in order.
        /// </summary>
        public static readonly List<string> Seen = new List<string>();


        /// <summary>
        /// Copies web/ with the given extra files to a temporary folder and creates the host there.
        /// </summary>
        public static SiteHost Create(Dictionary<string, string> extraFiles = null)
        {
            string web = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(SiteHost).Assembly.Location), "..", "..", "web"));
            string site = Path.Combine(Path.GetTempPath(), "cmssite-" + Guid.NewGuid().ToString("N"));
            CopyDirectory(web, site);
            File.Copy(typeof(SiteHost).Assembly.Location, Path.Combine(site, "bin", "CMS.Tests.dll"), true);
            foreach (var file in extraFiles ?? new Dictionary<string, string>())
            {
                string path = Path.Combine(site, file.Key);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, file.Value);
            }

            return (SiteHost)ApplicationHost.CreateApplicationHost(typeof(SiteHost), "/", site);
        }


        private static void CopyDirectory(string source, string target)
        {
            Directory.CreateDirectory(target);
            // A database left by a started site is not copied: each test site builds a fresh one
            foreach (var file in Directory.GetFiles(source).Where(f => !f.EndsWith(".db")))
            {
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
            }
            foreach (var dir in Directory.GetDirectories(source))
            {
                CopyDirectory(dir, Path.Combine(target, Path.GetFileName(dir)));
            }
        }


        public override object InitializeLifetimeService()
        {
            return null;
        }


        /// <summary>
        /// Runs the code in the site's application domain.
        /// </summary>
        /// <summary>
        /// A site whose application has started (one request served), so the object types are registered.
        /// </summary>
        public static SiteHost Start()
        {
            var host = Create();
            host.Request("GET", "/");
            return host;
        }


        public void Run(Action action)
        {
            action();
        }


        /// <summary>
        /// Runs the code in the site's application domain and returns its result.
        /// </summary>
        public string Eval(Func<string> function)
        {
            return function();
        }


        /// <summary>
        /// Returns the events seen in the site's application domain.
        /// </summary>
        public string[] GetSeen()
        {
            lock (Seen)
            {
                return Seen.ToArray();
            }
        }


        /// <summary>
        /// Makes the request and returns the response: status, headers and body.
        /// </summary>
        public Response Request(string method, string path, string query = "", string body = null, Dictionary<string, string> headers = null)
        {
            var output = new StringWriter();
            var request = new Request(path.TrimStart('/'), query, output, method, body, headers ?? new Dictionary<string, string>());
            HttpRuntime.ProcessRequest(request);
            request.Done.WaitOne(TimeSpan.FromSeconds(30));
            return new Response { Status = request.Status, Headers = request.ResponseHeaders, Body = output.ToString(), Bytes = request.Bytes.ToArray() };
        }
    }


    /// <summary>
    /// Response of a request to the site.
    /// </summary>
    [Serializable]
    public class Response
    {
        public int Status;
        public Dictionary<string, string> Headers;
        public string Body;
        public byte[] Bytes;
    }


    /// <summary>
    /// Worker request with a method, request headers and a posted body.
    /// </summary>
    internal class Request : SimpleWorkerRequest
    {
        private readonly string mMethod;
        private readonly byte[] mBody;
        private readonly Dictionary<string, string> mHeaders;
        private readonly string mPage;

        public int Status = 200;
        public readonly Dictionary<string, string> ResponseHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public readonly MemoryStream Bytes = new MemoryStream();
        public readonly System.Threading.ManualResetEvent Done = new System.Threading.ManualResetEvent(false);

        public Request(string page, string query, TextWriter output, string method, string body, Dictionary<string, string> headers)
            : base(page, query, output)
        {
            mPage = page;
            mMethod = method;
            mBody = (body != null) ? Encoding.UTF8.GetBytes(body) : null;
            mHeaders = headers;
            if (body != null && !mHeaders.ContainsKey("Content-Type"))
            {
                mHeaders["Content-Type"] = "application/x-www-form-urlencoded";
            }
        }

        public override string GetHttpVerbName() => mMethod;

        // SimpleWorkerRequest takes what follows the first '/' of the page as path info: pages in folders are served whole
        public override string GetFilePath() => "/" + mPage;
        public override string GetUriPath() => "/" + mPage;
        public override string GetPathInfo() => "";
        public override string GetFilePathTranslated() => Path.Combine(GetAppPathTranslated(), mPage.Replace('/', Path.DirectorySeparatorChar));

        public override string GetKnownRequestHeader(int index)
        {
            string name = GetKnownRequestHeaderName(index);
            if (index == HeaderContentLength && mBody != null)
            {
                return mBody.Length.ToString();
            }
            string value;
            return mHeaders.TryGetValue(name, out value) ? value : null;
        }

        public override string GetUnknownRequestHeader(string name)
        {
            string value;
            return mHeaders.TryGetValue(name, out value) ? value : null;
        }

        public override string[][] GetUnknownRequestHeaders()
        {
            return mHeaders.Where(h => GetKnownRequestHeaderIndex(h.Key) < 0).Select(h => new[] { h.Key, h.Value }).ToArray();
        }

        public override byte[] GetPreloadedEntityBody() => mBody;

        public override bool IsEntireEntityBodyIsPreloaded() => true;

        public override int GetPreloadedEntityBodyLength() => (mBody != null) ? mBody.Length : 0;

        public override int GetTotalEntityBodyLength() => GetPreloadedEntityBodyLength();

        public override void SendStatus(int statusCode, string statusDescription)
        {
            Status = statusCode;
            base.SendStatus(statusCode, statusDescription);
        }

        public override void SendKnownResponseHeader(int index, string value)
        {
            SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);
        }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            ResponseHeaders[name] = ResponseHeaders.ContainsKey(name) ? ResponseHeaders[name] + "\n" + value : value;
        }

        public override void SendResponseFromMemory(byte[] data, int length)
        {
            Bytes.Write(data, 0, length);
            base.SendResponseFromMemory(data, length);
        }

        // A static file (StaticFileHandler) comes as a file: its bytes are the response
        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            byte[] data = File.ReadAllBytes(filename).Skip((int)offset).Take((length < 0) ? int.MaxValue : (int)length).ToArray();
            SendResponseFromMemory(data, data.Length);
        }

        public override void EndOfRequest()
        {
            base.EndOfRequest();
            Done.Set();
        }
    }
}

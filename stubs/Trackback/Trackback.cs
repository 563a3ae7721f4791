// Stands in for the blog trackback receivers, the sites a blog post pings (028 ThreadTrackbackPinger):
// an HTTP listener on 127.0.0.1 that records each POST as a line "path<TAB>form body" in a file and
// answers <response><error>0</error></response>, or error 1 with a <message> when the form has no url
// or the path is not a trackback path ("/trackback/...").
using System;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Web;

namespace CMS.TrackbackStub
{
    public static class Program
    {
        /// <summary>
        /// Usage: TrackbackStub.exe [port] [record file]; without them the environment's TRACKBACK_PORT
        /// (default 8120) and TRACKBACK_RECORD (default trackbacks.log in the temp folder).
        /// </summary>
        public static int Main(string[] args)
        {
            int port = int.Parse((args.Length > 0) ? args[0] : Environment.GetEnvironmentVariable("TRACKBACK_PORT") ?? "8120");
            string record = Path.GetFullPath((args.Length > 1) ? args[1] : Environment.GetEnvironmentVariable("TRACKBACK_RECORD") ?? Path.Combine(Path.GetTempPath(), "trackbacks.log"));
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            try
            {
                listener.Start();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("Trackback receiver: port " + port + ": " + ex.Message);
                return 1;
            }
            Console.WriteLine("Trackback receiver on http://127.0.0.1:" + port + "/trackback/, recording to " + record);

            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string error;
                string path = context.Request.Url.AbsolutePath;
                if (context.Request.HttpMethod != "POST")
                {
                    error = "Trackback pings must be posted.";
                }
                else
                {
                    string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    File.AppendAllText(record, path + "\t" + body + "\n");
                    error = !path.StartsWith("/trackback/") ? "Unknown trackback path " + path + "."
                        : string.IsNullOrEmpty(HttpUtility.ParseQueryString(body)["url"]) ? "No url given." : null;
                }

                string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?><response><error>" + ((error == null) ? "0" : "1") + "</error>"
                    + ((error == null) ? "" : "<message>" + SecurityElement.Escape(error) + "</message>") + "</response>";
                byte[] bytes = Encoding.UTF8.GetBytes(xml);
                context.Response.ContentType = "text/xml";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }
    }
}

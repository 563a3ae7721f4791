// Stand-in for Microsoft Translator's V2 HTTP API (api.microsofttranslator.com/V2/Http.svc) and its
// OAuth token endpoint (datamarket.accesscontrol.windows.net/v2/OAuth2-13), which can't be had here.
// A HttpListener on 127.0.0.1 that translates with Debian's apertium, detects the language with the
// n-gram profiles of libexttextcat-data and speaks with espeak-ng.
// Environment: MSTRANSLATOR_PORT (8110), MSTRANSLATOR_CLIENT_ID (cms), MSTRANSLATOR_CLIENT_SECRET
// (cms-secret), MSTRANSLATOR_TOKEN_SECONDS (600). Each request is written to stdout.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Web;

namespace CMS.Stubs
{
    public static class Translator
    {
        // Issued access tokens and their expiry
        private static readonly ConcurrentDictionary<string, DateTime> Tokens = new ConcurrentDictionary<string, DateTime>();

        // Language profiles: language code to n-gram ranks
        private static Dictionary<string, Dictionary<string, int>> Profiles;

        private static string Setting(string name, string defaultValue)
        {
            return Environment.GetEnvironmentVariable(name) ?? defaultValue;
        }


        public static void Main()
        {
            Profiles = Directory.GetFiles("/usr/share/libexttextcat", "*.lm").ToDictionary(
                f => Path.GetFileNameWithoutExtension(f),
                f => File.ReadLines(f, Encoding.UTF8).Select((line, rank) => new { Gram = line.Split('\t')[0], Rank = rank })
                    .GroupBy(g => g.Gram).ToDictionary(g => g.Key, g => g.First().Rank));

            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + Setting("MSTRANSLATOR_PORT", "8110") + "/");
            listener.Start();
            Console.WriteLine("Microsoft Translator stand-in on " + listener.Prefixes.First());
            while (true)
            {
                var context = listener.GetContext();
                System.Threading.ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }


        private static void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            Console.WriteLine(request.HttpMethod + " " + request.Url.PathAndQuery);
            try
            {
                string path = request.Url.AbsolutePath.ToLowerInvariant();
                if (path == "/v2/oauth2-13" && request.HttpMethod == "POST")
                {
                    var form = HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd());
                    if (form["grant_type"] != "client_credentials" || form["client_id"] != Setting("MSTRANSLATOR_CLIENT_ID", "cms")
                        || form["client_secret"] != Setting("MSTRANSLATOR_CLIENT_SECRET", "cms-secret"))
                    {
                        Send(response, 400, "application/json", "{\"error\":\"invalid_client\"}");
                        return;
                    }
                    string token = Guid.NewGuid().ToString("N");
                    int seconds = int.Parse(Setting("MSTRANSLATOR_TOKEN_SECONDS", "600"));
                    Tokens[token] = DateTime.UtcNow.AddSeconds(seconds);
                    Send(response, 200, "application/json", "{\"access_token\":\"" + token + "\",\"token_type\":\"bearer\",\"expires_in\":\"" + seconds
                        + "\",\"scope\":\"" + form["scope"] + "\"}");
                    return;
                }

                DateTime validUntil;
                string auth = request.Headers["Authorization"] ?? "";
                if (!auth.StartsWith("Bearer ") || !Tokens.TryGetValue(auth.Substring(7), out validUntil) || validUntil <= DateTime.UtcNow)
                {
                    Send(response, 401, "text/plain", "Invalid or expired token");
                    return;
                }

                var query = request.QueryString;
                string text = query["Text"] ?? "";
                switch (path)
                {
                    case "/v2/http.svc/translate":
                        // The contentType and category query arguments of the V2 Translate call
                        // are ignored in this stub, so HTML text goes to apertium as plain text.
                        string translation = Tools.Translate(text, query["From"] ?? Detect(text), query["To"]);
                        if (translation == null)
                        {
                            Send(response, 400, "text/plain", "The language pair is not supported");
                            return;
                        }
                        SendString(response, translation);
                        return;

                    case "/v2/http.svc/detect":
                        SendString(response, Detect(text));
                        return;

                    // The Format and Options query arguments of the V2 Speak call are ignored in
                    // this stub, which always answers with WAV; the real call could also give MP3.
                    case "/v2/http.svc/speak":
                        string file = Path.GetTempFileName();
                        string output;
                        int code = Tools.Run("espeak-ng", "-v " + (query["Language"] ?? "en") + " -w " + file + " --stdin", text, out output);
                        byte[] wav = File.ReadAllBytes(file);
                        File.Delete(file);
                        if (code != 0)
                        {
                            Send(response, 400, "text/plain", "The language is not supported");
                            return;
                        }
                        response.ContentType = "audio/wav";
                        response.OutputStream.Write(wav, 0, wav.Length);
                        response.Close();
                        return;
                }
                Send(response, 404, "text/plain", "Not found");
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                Send(response, 500, "text/plain", ex.Message);
            }
        }


        /// <summary>
        /// Language of the text: the profile nearest to the text's n-gram ranks (out-of-place measure).
        /// </summary>
        private static string Detect(string text)
        {
            var counts = new Dictionary<string, int>();
            foreach (string word in text.Split().Select(w => new string(w.Where(char.IsLetter).ToArray())).Where(w => w.Length > 0))
            {
                string padded = "_" + word + "_";
                for (int n = 1; n <= 5; n++)
                {
                    for (int i = 0; i + n <= padded.Length; i++)
                    {
                        string gram = padded.Substring(i, n);
                        counts[gram] = counts.TryGetValue(gram, out int c) ? c + 1 : 1;
                    }
                }
            }
            var ranked = counts.OrderByDescending(g => g.Value).ThenBy(g => g.Key, StringComparer.Ordinal).Take(400).Select(g => g.Key).ToList();
            return Profiles.OrderBy(p => ranked.Select((gram, rank) => p.Value.TryGetValue(gram, out int r) ? Math.Abs(r - rank) : 400).Sum())
                .ThenBy(p => p.Key).First().Key;
        }


        /// <summary>
        /// Sends the value as a DataContract string.
        /// </summary>
        private static void SendString(HttpListenerResponse response, string value)
        {
            Send(response, 200, "application/xml", "<string xmlns=\"http://schemas.microsoft.com/2003/10/Serialization/\">" + SecurityElement.Escape(value) + "</string>");
        }


        private static void Send(HttpListenerResponse response, int status, string contentType, string body)
        {
            byte[] bytes = new UTF8Encoding(false).GetBytes(body);
            response.StatusCode = status;
            response.ContentType = contentType + "; charset=utf-8";
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }
    }
}

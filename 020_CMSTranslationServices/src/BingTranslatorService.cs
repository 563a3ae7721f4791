using System;
using System.IO;
using System.Net;
using System.Text;
using System.Collections;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Web;


using CMS.Base;
using CMS.DataEngine;
using CMS.EventLog;
using CMS.GlobalHelper;

namespace CMS.TranslationServices
{
    /// <summary>
    /// Provides basic machine translation between two specified languages.
    /// </summary>
    public class BingTranslatorService : AbstractMachineTranslationService
    {
        #region "Variables

        // Stored tokens
        private static Hashtable mTokens;

        // Indicates if the service is available
        private bool? mIsAvailable;

        #endregion

        #region "Properties"

        private static Hashtable Tokens
        {
            get
            {
                // Created lazily and shared by all instances and sites for the process lifetime.
                if (mTokens == null)
                {
                    mTokens = new Hashtable();
                }
                return mTokens;
            }
        }


        /// <summary>
        /// Client ID
        /// </summary>
        public string BingTranslatorClientID
        {
            get
            {
                // The setting name is prefixed with the site name, so each site can hold its own
                // client ID.
                return SettingsKeyInfoProvider.GetValue(SiteName + ".CMSMSTranslatorClientID");
            }
        }


        /// <summary>
        /// Client secret
        /// </summary>
        public string BingTranslatorClientSecret
        {
            get
            {
                // The secret is likewise read per site.
                return SettingsKeyInfoProvider.GetValue(SiteName + ".CMSMSTranslatorClientSecret");
            }
        }


        /// <summary>
        /// Address of the translator's REST service, app setting CMSMSTranslatorServiceURL.
        /// </summary>
        private static string ServiceUrl
        {
            get
            {
                return SettingsHelper.AppSettings["CMSMSTranslatorServiceURL"] ?? "https://api.microsofttranslator.com/V2/Http.svc/";
            }
        }

        #endregion

        #region "Public methods"

        /// <summary>
        /// Returns translation for a specified piece of text between two languages.
        /// </summary>
        /// <param name="text">Text to be translated (maximum characters count: 10000)</param>
        /// <param name="sourceLang">Source language</param>
        /// <param name="targetLang">Target language</param>
        public override string Translate(string text, string sourceLang, string targetLang)
        {
            // Null or empty text returns an empty string without contacting the service or reading
            // credentials.
            if (String.IsNullOrEmpty(text))
            {
                return "";
            }

            // Credentials are read from site settings on every call, so a change takes effect on
            // the next request.
            return Translate(BingTranslatorClientID, BingTranslatorClientSecret, text, sourceLang, targetLang);
        }


        /// <summary>
        /// Detects a language of a specified text.
        /// </summary>
        /// <param name="text">Text for language detection</param>
        public override string Detect(string text)
        {
            // Get detected language
            return Detect(BingTranslatorClientID, BingTranslatorClientSecret, text);
        }


        /// <summary>
        /// Generates an array containing speech. Microsoft does not support SMIL format in Windows environment.
        /// </summary>
        /// <param name="text">Text to vocalize (maximum characters count: 2000)</param>
        /// <param name="lang">Language (WAV format works only in en-us language)</param>
        public override Stream Speak(string text, string lang)
        {
            return Speak(BingTranslatorClientID, BingTranslatorClientSecret, text, lang);
        }


        /// <summary>
        /// Indicates if the service is available
        /// </summary>
        public override bool IsAvailable()
        {
            // The credential checks run first, so no token request is made when either setting is
            // empty.
            return !String.IsNullOrEmpty(BingTranslatorClientID) && !String.IsNullOrEmpty(BingTranslatorClientSecret) && CheckConnection();
        }

        #endregion

        #region "Internal methods"

        /// <summary>
        /// Checks connection with the service
        /// </summary>
        private bool CheckConnection()
        {
            // Returns the cached result of the first check.
            if (mIsAvailable != null)
            {
                return mIsAvailable.Value;
            }

            // Connect with Bing service
            try
            {
                // Availability is decided by one token request and then cached for the lifetime of
                // this instance. Changed settings or a recovered server are not noticed until a
                // new instance is created.
                mIsAvailable = (GetToken(BingTranslatorClientID, BingTranslatorClientSecret) != null);
            }
            catch (Exception ex)
            {
                TranslationServiceHelper.LogEvent(ex);
                // A failure is cached as well, so later calls return false without retrying.
                mIsAvailable = false;
            }

            return mIsAvailable.Value;
        }

        #endregion

        #region "Static methods"

        private static string Translate(string clientId, string clientSecret, string text, string sourceLang, string targetLang)
        {
            try
            {
                // Text and languages are URL-encoded into the query string. With no source
                // language, the From parameter is left out and the service receives no source
                // language.
                string requestString = ServiceUrl + "Translate?Text=" + HttpUtility.UrlEncode(text) +
                                       (String.IsNullOrEmpty(sourceLang) ? "" : "&From=" + HttpUtility.UrlEncode(sourceLang)) + "&To=" + HttpUtility.UrlEncode(targetLang);

                // Request translation
                return ContactService(clientId, clientSecret, requestString);
            }
            catch (Exception ex)
            {
                // On any failure the untranslated text is returned, so callers cannot tell a
                // failure from an identical translation except through the event log.
                EventLogProvider.LogException("BingTranslator", "Translate", ex);

                // Return source text if error
                return text;
            }
        }


        private static string Detect(string clientId, string clientSecret, string text)
        {
            try
            {
                // Build request
                string requestString = ServiceUrl + "Detect?Text=" + HttpUtility.UrlEncode(text);

                // Call web service
                return ContactService(clientId, clientSecret, requestString);
            }
            catch (Exception ex)
            {
                // Detection failures are logged and the method returns null.
                EventLogProvider.LogException("BingTranslator", "Detect", ex);
            }

            // Return null if error
            return null;
        }


        private static Stream Speak(string clientId, string clientSecret, string text, string lang)
        {
            // Create request
            string requestString = ServiceUrl + "Speak?" + "Text=" + HttpUtility.UrlEncode(text);

            if (!String.IsNullOrEmpty(lang))
            {
                requestString += "&Language=" + HttpUtility.UrlEncode(lang);
            }

            try
            {
                // The response stream is handed to the caller, which must dispose it to release
                // the connection.
                HttpWebRequest request = BuildRequest(clientId, clientSecret, requestString);
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();

                // Get read access to the response stream
                return response.GetResponseStream();
            }
            catch(Exception ex)
            {
                // Errors are logged and null is returned instead of a stream.
                EventLogProvider.LogException("BingTranslatorService", "Service", ex);
            }

            return null;
        }


        /// <summary>
        /// Contact REST service and obtain result
        /// </summary>
        /// <param name="clientId">Client ID</param>
        /// <param name="clientSecret">Client secret</param>
        /// <param name="requestString">HTTP URL request for REST service</param>
        /// <returns>Request result</returns>
        private static string ContactService(string clientId, string clientSecret, string requestString)
        {
            HttpWebRequest request = BuildRequest(clientId, clientSecret, requestString);
            // Any HTTP error status makes GetResponse throw, and the calling method catches it.
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (Stream stream = response.GetResponseStream())
            {
                // Deserialize DataContract
                DataContractSerializer dcs = new DataContractSerializer(Type.GetType("System.String"));
                // The service replies with a single XML-serialized string, which is read back as a
                // string.
                return (string)dcs.ReadObject(stream);
            }
        }


        /// <summary>
        /// Builds request for the service request
        /// </summary>
        /// <param name="clientId">Client ID</param>
        /// <param name="clientSecret">Client secret</param>
        /// <param name="requestString">HTTP URL request for REST service</param>
        private static HttpWebRequest BuildRequest(string clientId, string clientSecret, string requestString)
        {
            HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(requestString);

            // With a missing ID or secret, no token is requested and the request goes out without
            // authorization.
            if (String.IsNullOrEmpty(clientId) || String.IsNullOrEmpty(clientSecret))
            {
                return httpRequest;
            }
            
            // Tokens are cached per ID and secret pair, so sites sharing credentials share one
            // token. An expired or absent token is fetched again before the request is built.
            var token = (BingTranslatorToken)Tokens[clientId + ";" + clientSecret];
            if ((token == null) || (token.ValidUntil <= DateTime.Now)) 
            {
                token = GetToken(clientId, clientSecret);
            }

            // When no token could be obtained, the request is still sent without an Authorization
            // header, and the service's rejection surfaces as an exception in the caller.
            if (token != null) 
            {
                httpRequest.Headers.Add("Authorization", "Bearer " + token.AccessToken);
            }

            return httpRequest;
        }


        /// <summary>
        /// Gets Bing service token
        /// </summary>
        /// <param name="clientId">Client ID</param>
        /// <param name="clientSecret">Client secret</param>
        private static BingTranslatorToken GetToken(string clientId, string clientSecret)
        {
            // Token import adress (app setting CMSMSTranslatorTokenURL)
            string tokenAddrUrl = SettingsHelper.AppSettings["CMSMSTranslatorTokenURL"] ?? "https://datamarket.accesscontrol.windows.net/v2/OAuth2-13";

            // Set the scope to "http://api.microsofttranslator.com" 
            var oauthArgs = string.Format("grant_type=client_credentials&client_id={0}&client_secret={1}&scope=http://api.microsofttranslator.com", clientId, HttpUtility.UrlEncode(clientSecret));

            // Create the Web request. 
            WebRequest oauthWebRequest = WebRequest.Create(tokenAddrUrl);

            // Add the custom header and URL 
            oauthWebRequest.ContentType = "application/x-www-form-urlencoded";

            // Specify the method 
            oauthWebRequest.Method = "POST";

            // Write the service query to the request stream 
            byte[] arrOauth = Encoding.ASCII.GetBytes(oauthArgs);

            // Stream for access token
            Stream os = null;

            try 
            {
                // Content size
                oauthWebRequest.ContentLength = arrOauth.Length;

                // Open a stream for write 
                os = oauthWebRequest.GetRequestStream();

                // Write the HTTP request body. 
                os.Write(arrOauth, 0, arrOauth.Length);
            }
            catch (WebException ex)
            {
                // Failing to send the token request body ends the lookup with null instead of an
                // exception.
                EventLogProvider.LogException("BingTranslatorService", "Token", ex, message: "The system could not acquire access token for the Bing translator service. Possible reasons: the Bing authentication server is unavailable or you provided invalid credentials.");
                return null;
            }
            finally
            {
                // The request stream must be closed before GetResponse is called, and it is closed
                // here on both success and failure.
                if (os != null)
                {
                    os.Close();
                }
            }

            // Create token
            try
            {
                // Get the response. 
                WebResponse oauthWebResponse = oauthWebRequest.GetResponse();

                // Get a stream containing the JSON response. 
                Stream oauthResponseStream = oauthWebResponse.GetResponseStream();

                // Serializer
                DataContractJsonSerializer oauthSerializer = new DataContractJsonSerializer(typeof(BingTranslatorToken));

                // Get a DataContractObject from stream and serializer
                BingTranslatorToken token = (BingTranslatorToken)oauthSerializer.ReadObject(oauthResponseStream);
                oauthWebResponse.Close();

                // Expiry is computed from the expires_in seconds at the moment the response is
                // read. For example, "600" read at 10:00:00 gives ValidUntil 10:10:00. A value
                // that does not parse yields 0 seconds, so the token counts as expired at its next
                // use and is fetched again.
                token.ValidUntil = DateTime.Now.AddSeconds(ValidationHelper.GetDouble(token.ExpiresIn, 0));
                // Replaces any earlier token for the same credential pair, which keeps the cache
                // at one entry per pair.
                Tokens[clientId + ";" + clientSecret] = token;

                // Return token
                return token;
            }
            catch (WebException ex)
            {
                // Only WebException is handled here. A malformed JSON body throws a serialization
                // exception that reaches the caller, where the public methods log it.
                EventLogProvider.LogException("BingTranslatorService", "Token", ex, message: "The system could not acquire access token for the Bing translator service. Possible reasons: the Bing authentication server is unavailable or you provided invalid credentials.");
            }

            return null;
        }

        #endregion

        #region "Private classes"

        [DataContract]
        private class BingTranslatorToken
        {
            [DataMember(Name = "access_token")]
            public string AccessToken { get; set; }

            /// <summary>
            /// expires_in is a number of seconds, carried as a string and parsed when the token is
            /// stored.
            /// </summary>
            [DataMember(Name = "expires_in")]
            public string ExpiresIn { get; set; }

            /// <summary>
            /// Not a data member. It is filled in after deserialization and is never sent or
            /// received.
            /// </summary>
            public DateTime ValidUntil { get; set; }
        }

        #endregion
    }
}

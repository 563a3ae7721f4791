using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

using CMS.GlobalHelper;

namespace CMS.SalesForce
{
    /// <summary>
    /// Creates SalesForce authentication sessions with the OAuth 2 refresh token grant of the organization's connected app.
    /// The token endpoint is the app setting CMSSalesForceTokenURL (SalesForce's by default).
    /// </summary>
    public sealed class RefreshTokenSessionProvider : ISessionProvider
    {
        private const string DEFAULT_TOKEN_URL = "https://login.salesforce.com/services/oauth2/token";


        /// <summary>
        /// Gets or sets the client id of the connected app.
        /// </summary>
        public string ClientId { get; set; }


        /// <summary>
        /// Gets or sets the client secret of the connected app.
        /// </summary>
        public string ClientSecret { get; set; }


        /// <summary>
        /// Gets or sets the refresh token given to the user at the authorization.
        /// </summary>
        public string RefreshToken { get; set; }


        /// <summary>
        /// Creates a <see cref="Session" /> object with a new access token.
        /// </summary>
        /// <exception cref="SalesForceException">The token endpoint refused the grant.</exception>
        public Session CreateSession()
        {
            string url = SettingsHelper.AppSettings["CMSSalesForceTokenURL"];
            var form = new NameValueCollection
            {
                { "grant_type", "refresh_token" },
                { "client_id", ClientId },
                { "client_secret", ClientSecret },
                { "refresh_token", RefreshToken }
            };

            TokenResponse response;
            try
            {
                using (var client = new WebClient())
                {
                    response = Read(client.UploadValues(string.IsNullOrEmpty(url) ? DEFAULT_TOKEN_URL : url, form));
                }
            }
            catch (WebException ex) when (ex.Response != null)
            {
                // The endpoint tells why it refused (error, error_description)
                using (var stream = new MemoryStream())
                {
                    ex.Response.GetResponseStream().CopyTo(stream);
                    var error = Read(stream.ToArray());
                    throw new SalesForceException($"SalesForce refused the refresh token: {error.Error} {error.ErrorDescription}".Trim(), ex);
                }
            }

            return new Session(response.AccessToken, response.InstanceUrl);
        }


        private static TokenResponse Read(byte[] json)
        {
            return (TokenResponse)new DataContractJsonSerializer(typeof(TokenResponse)).ReadObject(new MemoryStream(json));
        }


        /// <summary>
        /// Answer of the token endpoint.
        /// </summary>
        [DataContract]
        private class TokenResponse
        {
            [DataMember(Name = "access_token")]
            public string AccessToken { get; set; }

            [DataMember(Name = "instance_url")]
            public string InstanceUrl { get; set; }

            [DataMember(Name = "error")]
            public string Error { get; set; }

            [DataMember(Name = "error_description")]
            public string ErrorDescription { get; set; }
        }
    }
}

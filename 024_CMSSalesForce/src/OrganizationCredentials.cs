using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;

namespace CMS.SalesForce
{
    /// <summary>
    /// User authentication credentials.
    /// </summary>
    [DataContract]
    public sealed class OrganizationCredentials
    {
        /// <summary>
        /// Gets or sets refresh token associated with that user. Token is returned right after login for the first time, store it to retrieve new token in the future.
        /// </summary>
        [DataMember]
        public string RefreshToken
        {
            get;
            set;
        }


        /// <summary>
        /// Gets or sets client id.
        /// </summary>
        [DataMember]
        public string ClientId
        {
            get;
            set;
        }


        /// <summary>
        /// Gets or sets client secret.
        /// </summary>
        [DataMember]
        public string ClientSecret
        {
            get;
            set;
        }


        /// <summary>
        /// Gets or sets user name associated with given organization.
        /// </summary>
        [DataMember]
        public string UserName
        {
            get;
            set;
        }


        /// <summary>
        /// Gets or sets organization base URL.
        /// </summary>
        [DataMember]
        public string OrganizationBaseUrl
        {
            get;
            set;
        }


        /// <summary>
        /// Gets or sets organization name.
        /// </summary>
        [DataMember]
        public string OrganizationName
        {
            get;
            set;
        }


        /// <summary>
        /// Serializes organization credentials to JSON string.
        /// </summary>
        public static string Serialize(OrganizationCredentials instance)
        {
            var jsonStream = new MemoryStream();
            // JSON member names are the property names, since no DataMember sets a Name. Renaming
            // a property stops stored credentials from being read into it.
            var js = new DataContractJsonSerializer(typeof(OrganizationCredentials));

            js.WriteObject(jsonStream, instance);
            // ToArray returns only the written bytes, so no unused buffer capacity ends up in the
            // string.
            return Encoding.UTF8.GetString(jsonStream.ToArray());
        }


        /// <summary>
        /// De-serializes organization credentials from JSON string.
        /// </summary>
        public static OrganizationCredentials Deserialize(string content)
        {
            // The text is read back as UTF-8 to match Serialize. Members absent from the JSON stay
            // null, and malformed JSON makes ReadObject throw.
            var jsonStream = new MemoryStream(Encoding.UTF8.GetBytes(content));
            var js = new DataContractJsonSerializer(typeof(OrganizationCredentials));
            return (OrganizationCredentials)js.ReadObject(jsonStream);
        }
    }
}

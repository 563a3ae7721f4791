using System;
using System.Linq;
using System.ServiceModel;

using CMS.SalesForce.WebServiceClient;

namespace CMS.SalesForce
{
    /// <summary>
    /// Provides <see cref="SalesForceClient"/> instances.
    /// </summary>
    public interface ISalesForceClientProvider
    {
        /// <summary>
        /// Creates the SalesForce client.
        /// </summary>
        SalesForceClient CreateClient();
    }


    /// <summary>
    /// Options of a <see cref="SalesForceClient"/>.
    /// </summary>
    public sealed class SalesForceClientOptions
    {
        /// <summary>
        /// Gets or sets whether text values longer than their attribute allows are truncated instead of refused.
        /// </summary>
        public bool AttributeTruncationEnabled { get; set; }
    }


    /// <summary>
    /// Client of the SalesForce partner SOAP API of the organization a session belongs to.
    /// </summary>
    public sealed class SalesForceClient
    {
        /// <summary>
        /// Version of the SOAP API called.
        /// </summary>
        private const string API_VERSION = "45.0";

        private readonly Session mSession;
        private readonly Soap mSoap;


        /// <summary>
        /// Gets the options of the client.
        /// </summary>
        public SalesForceClientOptions Options { get; } = new SalesForceClientOptions();


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="session">Session the calls are made with.</param>
        public SalesForceClient(Session session)
        {
            mSession = session;
            var url = new Uri(new Uri(session.InstanceUrl), "/services/Soap/u/" + API_VERSION);
            var binding = new BasicHttpBinding(url.Scheme == Uri.UriSchemeHttps ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None)
            {
                MaxReceivedMessageSize = int.MaxValue
            };
            mSoap = new ChannelFactory<Soap>(binding, new EndpointAddress(url)).CreateChannel();
        }


        /// <summary>
        /// Describes the entity (object type) of the name: its attributes with their types.
        /// </summary>
        /// <param name="name">Entity name, for example Lead.</param>
        public EntityModel DescribeEntity(string name)
        {
            var result = mSoap.describeSObject(new describeSObjectRequest { SessionHeader = Header(mSession.AccessToken), sObjectType = name }).result;

            return new EntityModel(result.name, result.label, result.fields.Select(f => new EntityAttributeModel(f)));
        }


        /// <summary>
        /// Gets the user and organization of the session with the ID, asked as that session.
        /// </summary>
        /// <param name="sessionId">Session ID (access token).</param>
        public GetUserInfoResult GetUserInfo(string sessionId)
        {
            return mSoap.getUserInfo(new getUserInfoRequest { SessionHeader = Header(sessionId) }).result;
        }


        private static SessionHeader Header(string sessionId)
        {
            return new SessionHeader { sessionId = sessionId };
        }
    }
}

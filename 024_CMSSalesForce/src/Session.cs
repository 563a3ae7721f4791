namespace CMS.SalesForce
{
    /// <summary>
    /// Creates SalesForce authentication sessions.
    /// </summary>
    public interface ISessionProvider
    {
        /// <summary>
        /// Creates a <see cref="Session" /> object containing user authentication data.
        /// </summary>
        Session CreateSession();
    }


    /// <summary>
    /// SalesForce authentication session: the access token the calls are made with and the URL of the organization's instance.
    /// </summary>
    public sealed class Session
    {
        /// <summary>
        /// Gets the access token (the session ID of the SOAP API).
        /// </summary>
        public string AccessToken { get; }


        /// <summary>
        /// Gets the base URL of the organization's instance.
        /// </summary>
        public string InstanceUrl { get; }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="accessToken">Access token.</param>
        /// <param name="instanceUrl">Base URL of the organization's instance.</param>
        public Session(string accessToken, string instanceUrl)
        {
            AccessToken = accessToken;
            InstanceUrl = instanceUrl;
        }
    }
}

namespace CMS.SalesForce
{
    /// <summary>
    /// Provides singleton scope <see cref="SalesForceClient"/> instance.
    /// </summary>
    public sealed class SingletonScopeSalesForceClientProvider : ISalesForceClientProvider
    {
        private ISessionProvider mSessionProvider;
        private SalesForceClient mClient;


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="sessionProvider">Session provider to authenticate.</param>
        public SingletonScopeSalesForceClientProvider(ISessionProvider sessionProvider)
        {
            mSessionProvider = sessionProvider;
        }


        /// <summary>
        /// Create singleton scope instance of <see cref="SalesForceClient"/>.
        /// </summary>
        /// <returns>The SalesForce client.</returns>
        public SalesForceClient CreateClient()
        {
            // Only the first call creates a session. Later calls return the same client, so all
            // callers share one session. If CreateSession throws, the next call tries again.
            if (mClient == null)
            {
                var session = mSessionProvider.CreateSession();

                mClient = new SalesForceClient(session);
                // Truncation is set once on the shared client and applies to every caller.
                mClient.Options.AttributeTruncationEnabled = true;
            }

            return mClient;
        }
    }
}

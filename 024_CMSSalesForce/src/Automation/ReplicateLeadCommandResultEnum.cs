namespace CMS.SalesForce.Automation
{
    /// <summary>
    /// Result of calling ReplicateLead command.
    /// </summary>
    public enum ReplicateLeadCommandResultEnum
    {
        /// <summary>
        /// Lead replication command finished successfully.
        /// </summary>
        Success = 0,

        /// <summary>
        /// Command can not be executed as the member triggering it does not have SalesForce integration feature available.
        /// </summary>
        FeatureNotAvailable = 1,

        /// <summary>
        /// Command can not be executed because the API credentials for the member triggering it are missing.
        /// </summary>
        NoCredentials = 2
    }
}

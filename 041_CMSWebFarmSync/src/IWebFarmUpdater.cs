namespace CMS.WebFarmSync
{
    /// <summary>
    /// Tells another web farm server that tasks wait for it.
    /// </summary>
    public interface IWebFarmUpdater
    {
        /// <summary>
        /// Notifies the server at the URL (its web farm updater page).
        /// </summary>
        void Notify(string url);
    }
}

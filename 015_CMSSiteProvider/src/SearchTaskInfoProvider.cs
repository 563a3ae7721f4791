namespace CMS.SiteProvider
{
    /// <summary>
    /// Tasks of the search index.
    /// </summary>
    public static class SearchTaskInfoProvider
    {
        /// <summary>
        /// Processes the waiting search index tasks: no search tasks are stored here (documents are indexed as they are saved), so none wait.
        /// </summary>
        public static void ProcessTasks()
        {
        }
    }
}

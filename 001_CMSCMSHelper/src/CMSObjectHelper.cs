using CMS.SettingsProvider;

namespace CMS.CMSHelper
{
    /// <summary>
    /// Operations over the objects of all modules.
    /// </summary>
    public static class CMSObjectHelper
    {
        /// <summary>
        /// Clears the hashtables of all loaded modules.
        /// </summary>
        /// <param name="logTasks">Log web farm tasks so that the other servers clear theirs</param>
        public static void ClearHashtables(bool logTasks)
        {
            foreach (ModuleInfo module in ModuleEntry.Modules)
            {
                if (module.Module != null)
                {
                    module.Module.ClearHashtables(logTasks);
                }
            }
        }
    }
}

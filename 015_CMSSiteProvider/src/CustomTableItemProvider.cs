using CMS.DataEngine;

namespace CMS.SiteProvider
{
    /// <summary>
    /// Items of the custom tables, read through the cached structures of their classes.
    /// </summary>
    public static class CustomTableItemProvider
    {
        /// <summary>
        /// Drops the cached structures of the classes.
        /// </summary>
        public static void Clear(bool logTasks)
        {
            ClassStructureInfo.Clear(logTasks);
        }


        /// <summary>
        /// Drops the cached structure of the custom table class.
        /// </summary>
        public static void Remove(string className, bool logTasks)
        {
            ClassStructureInfo.Remove(className, logTasks);
        }
    }
}

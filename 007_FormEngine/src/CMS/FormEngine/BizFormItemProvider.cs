using CMS.DataEngine;

namespace CMS.FormEngine
{
    /// <summary>
    /// Records of the forms (bizforms), read through the cached structures of their classes.
    /// </summary>
    public static class BizFormItemProvider
    {
        /// <summary>
        /// Drops the cached structures of the classes.
        /// </summary>
        public static void Clear(bool logTasks)
        {
            ClassStructureInfo.Clear(logTasks);
        }


        /// <summary>
        /// Drops the cached structure of the form class.
        /// </summary>
        public static void Remove(string className, bool logTasks)
        {
            ClassStructureInfo.Remove(className, logTasks);
        }
    }
}

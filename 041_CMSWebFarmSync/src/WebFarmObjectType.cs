using System;

namespace CMS.WebFarmSync
{
    /// <summary>
    /// Web farm object types
    /// </summary>
    public static class WebFarmObjectType
    {
        /// <summary>
        /// Web farm server object type
        /// </summary>
        public const String WEBFARMSERVER = "cms.webfarmserver";


        /// <summary>
        /// Web farm task object type
        /// </summary>
        public const String WEBFARMTASK = "cms.webfarmtask";


        /// <summary>
        /// Web farm task list object type
        /// </summary>
        public const String WEBFARMTASKLIST = "cms.webfarmtasklist";


        /// <summary>
        /// Web farm object type for one time tasks list that belongs to no web farm server
        /// </summary>
        public const String WEBFARMANONYMOUSTASKLIST = "cms.webfarmanonymoustasklist";
    }
}

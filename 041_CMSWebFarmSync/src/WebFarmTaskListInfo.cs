using System;
using System.Data;

using CMS.DataEngine;

namespace CMS.WebFarmSync
{
    /// <summary>
    /// A task waiting for one server (table CMS_WebFarmServerTask: server, task and the error of its run).
    /// </summary>
    [Serializable]
    public class WebFarmTaskListInfo : AbstractInfo<WebFarmTaskListInfo>
    {
        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(WebFarmServerTaskInfoProvider), WebFarmObjectType.WEBFARMTASKLIST, "cms.webfarmservertask", "ServerID", null, null, null, null, null, null, "ServerID", WebFarmObjectType.WEBFARMSERVER);


        /// <summary>
        /// Empty server task.
        /// </summary>
        public WebFarmTaskListInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Server task from the data row.
        /// </summary>
        public WebFarmTaskListInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }
    }


    /// <summary>
    /// A task for no particular server, left by an application outside the web site (CMS_WebFarmTask.TaskIsAnonymous).
    /// </summary>
    [Serializable]
    public class WebFarmAnonymousTaskListInfo : AbstractInfo<WebFarmAnonymousTaskListInfo>
    {
        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(null, WebFarmObjectType.WEBFARMANONYMOUSTASKLIST, "cms.webfarmtask", "TaskID", null, "TaskGUID", null, null, null, null, null, null);


        /// <summary>
        /// Empty anonymous task.
        /// </summary>
        public WebFarmAnonymousTaskListInfo()
            : base(TYPEINFO)
        {
        }
    }
}

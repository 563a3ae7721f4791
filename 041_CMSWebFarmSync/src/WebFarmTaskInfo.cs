using System;
using System.Data;

using CMS.DataEngine;

namespace CMS.WebFarmSync
{
    /// <summary>
    /// A task of a web farm server for the others (table CMS_WebFarmTask).
    /// </summary>
    [Serializable]
    public class WebFarmTaskInfo : AbstractInfo<WebFarmTaskInfo>
    {
        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(WebFarmTaskInfoProvider), WebFarmObjectType.WEBFARMTASK, "cms.webfarmtask", "TaskID", null, "TaskGUID", null, null, "TaskBinaryData", null, null, null);


        /// <summary>
        /// Task ID.
        /// </summary>
        public virtual int TaskID
        {
            get { return GetIntegerValue("TaskID", 0); }
            set { SetValue("TaskID", value); }
        }


        /// <summary>
        /// Task type.
        /// </summary>
        public virtual string TaskType
        {
            get { return GetStringValue("TaskType", ""); }
            set { SetValue("TaskType", value); }
        }


        /// <summary>
        /// Task target (object type, code name, ...).
        /// </summary>
        public virtual string TaskTarget
        {
            get { return GetStringValue("TaskTarget", ""); }
            set { SetValue("TaskTarget", value); }
        }


        /// <summary>
        /// Task text data.
        /// </summary>
        public virtual string TaskTextData
        {
            get { return GetStringValue("TaskTextData", ""); }
            set { SetValue("TaskTextData", value); }
        }


        /// <summary>
        /// Empty task.
        /// </summary>
        public WebFarmTaskInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Task from the data row.
        /// </summary>
        public WebFarmTaskInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }
    }
}

using CMS.DataEngine;
using CMS.Staging;

namespace CMS.Synchronization
{
    /// <summary>
    /// What SynchronizationHelper.LogObjectChange logs: the object, the kind of change and how.
    /// </summary>
    public class LogObjectChangeSettings
    {
        /// <summary>
        /// The changed object.
        /// </summary>
        public GeneralizedInfo InfoObj { get; set; }


        /// <summary>
        /// Kind of the change.
        /// </summary>
        public TaskTypeEnum TaskType { get; set; }


        /// <summary>
        /// Source server of the change, which gets no task (0 for none).
        /// </summary>
        public int ServerID { get; set; }


        /// <summary>
        /// True if the change is logged in the background (SynchronizationWorker).
        /// </summary>
        public bool RunAsynchronously { get; set; }


        /// <summary>
        /// True when the change is logged by the background worker.
        /// </summary>
        public bool WorkerCall { get; set; }


        /// <summary>
        /// Key of the change: two settings logging the same change of the same object give the same key.
        /// </summary>
        /// <param name="prefix">Prefix of the key</param>
        public string GetDuplicityKey(string prefix)
        {
            string obj = (InfoObj != null) ? InfoObj.ObjectType + "|" + InfoObj.ObjectID : "";
            return prefix + "|" + TaskType + "|" + obj + "|" + ServerID;
        }
    }
}

using System;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.WorkflowEngine;

[assembly: RegisterObjectType(typeof(WorkflowActionInfo), WorkflowActionInfo.OBJECT_TYPE)]

namespace CMS.WorkflowEngine
{
    /// <summary>
    /// An action of action steps (table CMS_WorkflowAction): the class that does it.
    /// </summary>
    [Serializable]
    public class WorkflowActionInfo : AbstractInfo<WorkflowActionInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "cms.workflowaction";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(WorkflowActionInfoProvider), OBJECT_TYPE, "cms.workflowaction", "ActionID", null, null, "ActionName", null, null, null, null, null);


        public WorkflowActionInfo()
            : base(TYPEINFO)
        {
        }


        public WorkflowActionInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// Assembly of the action class (ClassHelper).
        /// </summary>
        public virtual string ActionAssemblyName
        {
            get { return GetStringValue("ActionAssemblyName", ""); }
            set { SetValue("ActionAssemblyName", value); }
        }


        /// <summary>
        /// Full name of the action class, a BaseWorkflowAction of the manager's types.
        /// </summary>
        public virtual string ActionClass
        {
            get { return GetStringValue("ActionClass", ""); }
            set { SetValue("ActionClass", value); }
        }
    }


    /// <summary>
    /// Reads the workflow actions.
    /// </summary>
    public class WorkflowActionInfoProvider : AbstractInfoProvider<WorkflowActionInfo, WorkflowActionInfoProvider>
    {
        /// <summary>
        /// The action with the ID, or null.
        /// </summary>
        public static WorkflowActionInfo GetWorkflowActionInfo(int actionId)
        {
            return ProviderObject.GetInfoById(actionId, false);
        }
    }
}

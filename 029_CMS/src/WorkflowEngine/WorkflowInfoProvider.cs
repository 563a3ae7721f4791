using System;
using System.Data;

using CMS.DataEngine;
using CMS.GlobalHelper;

namespace CMS.WorkflowEngine
{
    /// <summary>
    /// A workflow read from its row of CMS_Workflow (import).
    /// </summary>
    public partial class WorkflowInfo
    {
        /// <summary>
        /// The workflow's row (null for a workflow not read from the database).
        /// </summary>
        public DataRow DataRow { get; private set; }


        /// <summary>
        /// Creates an empty workflow.
        /// </summary>
        public WorkflowInfo()
        {
        }


        /// <summary>
        /// Creates the workflow from its row.
        /// </summary>
        public WorkflowInfo(DataRow dr)
        {
            DataRow = dr;
            WorkflowID = ValidationHelper.GetInteger(DataHelper.GetDataRowValue(dr, "WorkflowID"), 0);
            WorkflowDisplayName = ValidationHelper.GetString(DataHelper.GetDataRowValue(dr, "WorkflowDisplayName"), "");
        }
    }


    /// <summary>
    /// Where a workflow applies (table CMS_WorkflowScope): a path of the site's tree and a class.
    /// </summary>
    [Serializable]
    public class WorkflowScopeInfo : AbstractInfo<WorkflowScopeInfo>
    {
        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(null, "cms.workflowscope", "cms.workflowscope", "ScopeID", null, null, null, null, null, "ScopeSiteID", "ScopeWorkflowID", null);


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public WorkflowScopeInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the scope from a row of its table.
        /// </summary>
        public WorkflowScopeInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>ID of the scope.</summary>
        public virtual int ScopeID
        {
            get { return GetIntegerValue("ScopeID", 0); }
            set { SetValue("ScopeID", value); }
        }

        /// <summary>ID of the class the scope is limited to.</summary>
        public virtual int ScopeClassID
        {
            get { return GetIntegerValue("ScopeClassID", 0); }
            set { SetValue("ScopeClassID", (value > 0) ? (object)value : null); }
        }

        /// <summary>ID of the site.</summary>
        public virtual int ScopeSiteID
        {
            get { return GetIntegerValue("ScopeSiteID", 0); }
            set { SetValue("ScopeSiteID", value); }
        }

        /// <summary>ID of the workflow.</summary>
        public virtual int ScopeWorkflowID
        {
            get { return GetIntegerValue("ScopeWorkflowID", 0); }
            set { SetValue("ScopeWorkflowID", value); }
        }
    }


    /// <summary>
    /// Reads and saves the workflows (CMS_Workflow), their scopes, steps and step roles.
    /// </summary>
    public static class WorkflowInfoProvider
    {
        /// <summary>
        /// The workflow with the code name, or null.
        /// </summary>
        public static WorkflowInfo GetWorkflowInfo(string workflowName)
        {
            DataSet ds = ConnectionHelper.ExecuteQuery("cms.workflow.selectall", new object[,] { { "@Name", workflowName, null } }, "WorkflowName = @Name");
            return (ds.Tables[0].Rows.Count == 0) ? null : new WorkflowInfo(ds.Tables[0].Rows[0]);
        }


        /// <summary>
        /// Inserts (WorkflowID 0) or updates the workflow.
        /// </summary>
        public static void SetWorkflowInfo(WorkflowInfo workflow)
        {
            DataHelper.SetDataRowValue(workflow.DataRow, "WorkflowID", workflow.WorkflowID);
            var dc = new DataClass("cms.workflow", workflow.DataRow);
            if (workflow.WorkflowID > 0)
            {
                dc.Update();
            }
            else
            {
                dc.Insert();
                workflow.WorkflowID = ValidationHelper.GetInteger(dc.GetValue("WorkflowID"), 0);
            }
        }


        /// <summary>
        /// Inserts or updates the workflow scope.
        /// </summary>
        public static void SetWorkflowScopeInfo(WorkflowScopeInfo scope)
        {
            scope.Generalized.SetObject();
        }


        /// <summary>
        /// The step of the workflow with the code name, or null.
        /// </summary>
        public static WorkflowStepInfo GetWorkflowStepInfo(string stepName, int workflowId)
        {
            return new ObjectQuery<WorkflowStepInfo>().WhereEquals("StepName", stepName).WhereEquals("StepWorkflowID", workflowId);
        }


        /// <summary>
        /// Inserts or updates the workflow step.
        /// </summary>
        public static void SetWorkflowStepInfo(WorkflowStepInfo step)
        {
            step.Generalized.SetObject();
        }


        /// <summary>
        /// Lets the role approve the step (CMS_WorkflowStepRoles).
        /// </summary>
        public static void AddRoleToStep(int stepId, int roleId)
        {
            ConnectionHelper.ExecuteQuery("cms.workflowstep.addroletostep", new object[,] { { "@StepID", stepId, null }, { "@RoleID", roleId, null } });
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data;

using CMS.DataEngine;

namespace CMS.ProjectManagement
{
    /// <summary>
    /// Class holding information about joined project task. Represents a specific row in the pm_projecttasklist view.
    /// </summary>
    internal class ProjectTaskListInfo : AbstractInfo<ProjectTaskListInfo>
    {
        #region "Variables"

        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "pm.projecttasklist";

        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo("pm.projecttasklist", ProjectTaskInfo.TYPEINFO)
		{
			ModuleName = "cms.projectmanagement"
		};

        #endregion


        #region "Properties"

        /// <summary>
        /// Columns which are not stored in the database (fact columns evaluated using the SELECT clause in the query).
        /// </summary>
        public override List<string> ColumnNames
        {
            get
            {
                // These names list columns returned by the joined query, including the assignee,
                // owner, status, priority and project fields the task table itself does not hold.
                return CombineColumnNames(
                    "ProjectTaskID",
                    "ProjectTaskDisplayName",
                    "ProjectTaskDescription",
                    "AssigneeFullName",
                    "AssigneeUserName",
                    "OwnerFullName",
                    "OwnerUserName",
                    "TaskPriorityDisplayName",
                    "TaskStatusDisplayName",
                    "ProjectTaskHours",
                    "ProjectTaskProgress",
                    "ProjectTaskProjectID",
                    "TaskStatusColor",
                    "ProjectTaskProjectOrder",
                    "ProjectTaskUserOrder",
                    "TaskStatusIcon",
                    "ProjectTaskAssignedToUserID",
                    "ProjectTaskOwnerID",
                    "ProjectTaskDeadline",
                    "ProjectTaskIsPrivate",
                    "ProjectDisplayName",
                    "TaskStatusIsFinished",
                    "TaskPriorityOrder",
                    "ProjectSiteID",
                    "ProjectOwner",
                    "ProjectGroupID",
                    "ProjectAccess",
                    "ProjectID");
            }
        }

        #endregion


        #region "Constructors"

        /// <summary>
        /// Constructor for de-serialization.
        /// </summary>
        public ProjectTaskListInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Constructor - Creates a project task list object from the given DataRow.
        /// </summary>
        /// <param name="dr">DataRow with the object data</param>
        public ProjectTaskListInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }

        #endregion


        #region "Methods"

        /// <summary>
        /// Returns the DataQuery that is used to get the inner data.
        /// </summary>
        protected override IDataQuery GetDataQueryInternal()
        {
            // Rows come from the task type's selectalljoined query, which supplies the joined
            // columns listed above.
            return new DataQuery("pm.projecttask", "selectalljoined");
        }

        #endregion
    }
}

namespace CMS.ProjectManagement
{
    /// <summary>
    /// Containes constants for all project management object types.
    /// </summary>
    public static class ProjectManagementObjectType
    {
        #region "Project Management"

        /// <summary>
        /// Project.
        /// </summary>
        public const string PROJECT = "pm.project";

        /// <summary>
        /// Group project.
        /// </summary>
        public const string GROUPPROJECT = "pm.groupproject";

        /// <summary>
        /// Project list.
        /// </summary>
        public const string PROJECTLIST = "pm.projectlist";

        /// <summary>
        /// Project role permission.
        /// </summary>
        public const string PROJECTROLEPERMISSION = "pm.projectrolepermission";

        /// <summary>
        /// Project status.
        /// </summary>
        public const string PROJECTSTATUS = "pm.projectstatus";

        /// <summary>
        /// Project task.
        /// </summary>
        public const string PROJECTTASK = "pm.projecttask";

        /// <summary>
        /// Ad-hoc task.
        /// </summary>
        public const string PROJECTADHOCTASK = "pm.adhoctask";

        /// <summary>
        /// Project task list.
        /// </summary>
        public const string PROJECTTASKLIST = "pm.projecttasklist";

        /// <summary>
        /// Project task priority.
        /// </summary>
        public const string PROJECTTASKPRIORITY = "pm.projecttaskpriority";

        /// <summary>
        /// Project task status.
        /// </summary>
        public const string PROJECTTASKSTATUS = "pm.projecttaskstatus";

        #endregion
    }
}

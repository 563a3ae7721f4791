using CMS.Helpers;

namespace CMS.ProjectManagement
{
    /// <summary>
    /// Represents email notification type. Email content differs for each type.  
    /// </summary>
    public enum ProjectTaskEmailNotificationTypeEnum
    {
        /// <summary>
        /// Email notification is sent when unfinished tasks become overdue.
        /// </summary>
        TaskOverdue = 0,

        /// <summary>
        /// Email notification is sent when new task is created.
        /// </summary>
        TaskCreated = 1,

        /// <summary>
        /// Email notification is sent when existing task has changed.
        /// </summary>
        TaskChanged = 2,

        /// <summary>
        /// Email notification is sent when reminder for existing task is sent.
        /// </summary>
        TaskReminder = 3
    }


    /// <summary>
    /// Display task order by
    /// </summary>
    public enum ProjectTaskOrderByEnum
    {
        /// <summary>
        /// Order tasks by their project order
        /// </summary>
        ProjectOrder = 1,

        /// <summary>
        /// Order tasks by their user order
        /// </summary>
        UserOrder = 2,

        /// <summary>
        /// Tasks are not specifically ordered (default Kentico ordering)
        /// </summary>
        NotSpecified = 3
    }


    /// <summary>
    /// Display type of task list
    /// </summary>
    public enum TasksDisplayTypeEnum
    {
        /// <summary>
        /// Display tasks related to this project
        /// </summary>
        ProjectTasks = 0,

        /// <summary>
        /// Display tasks assigned to current user
        /// </summary>
        TasksAssignedToMe = 1,

        /// <summary>
        /// Display tasks created by current user
        /// </summary>
        TasksOwnedByMe = 2
    }


    /// <summary>
    /// Project management permission type
    /// </summary>
    public static class ProjectManagementPermissionType
    {
        /// <summary>
        /// Access to project permission (read only)
        /// </summary>
        public const string READ = "AccessToProject";

        /// <summary>
        /// Create permission
        /// </summary>
        public const string CREATE = "Create";

        /// <summary>
        /// Modify permission
        /// </summary>
        public const string MODIFY = "Modify";

        /// <summary>
        /// Manage permission
        /// </summary>
        public const string MANAGE = "Manage";

        /// <summary>
        /// Delete permission
        /// </summary>
        public const string DELETE = "Delete";


        /// <summary>
        /// Manage configuration permission
        /// </summary>
        public const string MANAGE_CONFIGURATION = "ManageConfiguration";
    }


    /// <summary>
    /// Display type of task status
    /// </summary>
    public enum StatusDisplayTypeEnum
    {
        /// <summary>
        /// Display icon
        /// </summary>
        Icon = 0,

        /// <summary>
        /// Display status name
        /// </summary>
        Text = 1,

        /// <summary>
        /// Display icon and status name
        /// </summary>
        IconAndText = 2
    }
}

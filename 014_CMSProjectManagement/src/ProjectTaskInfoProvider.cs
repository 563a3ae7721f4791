using System;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;

using CMS.Helpers;
using CMS.GlobalHelper;
using CMS.Base;
using CMS.DataEngine;
using CMS.SettingsProvider;
using CMS.EmailEngine;
using CMS.EventLog;
using CMS.DocumentEngine;
using CMS.SiteProvider;
using CMS.Membership;
using CMS.MacroEngine;
using CMS.Localization;
using CMS.LicenseProvider;
using CMS.CMSHelper;

namespace CMS.ProjectManagement
{
    /// <summary>
    /// Class providing ProjectTaskInfo management.
    /// </summary>
	public class ProjectTaskInfoProvider : AbstractInfoProvider<ProjectTaskInfo, ProjectTaskInfoProvider>
	{
        #region "Variables"

        private static Regex mHtmlLineEndRegex = null;

        #endregion


        #region "Properties"

        /// <summary>
        /// HTML formating <br> regular expression.
        /// </summary>
        private static Regex HtmlLineEndRegex
        {
            get
            {
                // The expression is built once on first read and reused; two threads racing here
                // may each build one, which only costs an extra construction.
                if (mHtmlLineEndRegex == null)
                {
                    // Matches <br>, <br/> and <br /> (any whitespace before an optional single
                    // slash), so all three forms become line breaks in the plain-text description.
                    mHtmlLineEndRegex = RegexHelper.GetRegex("<br\\s*[/]{0,1}>");
                }
                return mHtmlLineEndRegex;
            }
        }

        #endregion


        #region "Public methods"

        /// <summary>
        /// Generates custom HTML for progress.
        /// </summary>
        /// <param name="progressValue">Progress value to display</param>
        /// <param name="showProgresValue">If true, progress value is displayed</param>
        public static string GenerateProgressHtml(int progressValue, bool showProgresValue)
        {
            return ProviderObject.GenerateProgressHtmlInternal(progressValue, showProgresValue);
        }


        /// <summary>
        /// Returns the ProjectTaskInfo object with the specified ID.
        /// </summary>
        public static ProjectTaskInfo GetProjectTaskInfo(int projectTaskId)
        {
            return ProviderObject.GetProjectTaskInfoInternal(projectTaskId);
        }


        /// <summary>
        /// Returns the ProjectTaskInfo object with the specified GUID.
        /// </summary>
        public static ProjectTaskInfo GetProjectTaskInfo(Guid projectTaskGuid)
        {
            return ProviderObject.GetProjectTaskInfoInternal(projectTaskGuid);
        }


        /// <summary>
        /// Returns all the ProjectTaskInfo objects.
        /// </summary>
        public static InfoDataSet<ProjectTaskInfo> GetProjectTasks()
        {
            return ProviderObject.GetProjectTasksInternal(null, null, -1, null);
        }


        /// <summary>
        /// Returns all overdue project tasks from DB.
        /// </summary>
        public static InfoDataSet<ProjectTaskInfo> GetOverdueTasks()
        {
            return ProviderObject.GetOverdueTasksInternal();
        }


        /// <summary>
        /// Returns the set of ProjectTaskInfo objects.
        /// </summary>
        public static InfoDataSet<ProjectTaskInfo> GetProjectTasks(string where, string orderBy, int topN, string columns)
        {
            return ProviderObject.GetProjectTasksInternal(where, orderBy, topN, columns);
        }


        /// <summary>
        /// Sets the specified info object to the database - creates a new record or updates the existing one.
        /// </summary>
        public static void SetProjectTaskInfo(ProjectTaskInfo projectTaskObj)
        {
            SetProjectTaskInfo(projectTaskObj, true);
        }


        /// <summary>
        /// Sets the specified info object to the database - creates a new record or updates the existing one.
        /// </summary>
        /// <param name="projectTaskObj">Project task info</param>
        /// <param name="sendNotification">Indicates if notification email should be sent</param>
        /// <exception cref="CMSDfeLimitationException">Thrown when Project Management is trial and there is no Project Management for Developers key.</exception>
        public static void SetProjectTaskInfo(ProjectTaskInfo projectTaskObj, bool sendNotification)
        {
            // The license feature is requested only when a request domain exists, so calls outside
            // a web request (scheduled tasks, background work) skip the check and go straight to
            // the provider.
            if (!String.IsNullOrEmpty(RequestContext.CurrentDomain))
            {
                LicenseHelper.RequestFeature(RequestContext.CurrentDomain, FeatureEnum.ProjectManagementForDevelopers);
            }

            ProviderObject.SetProjectTaskInfoInternal(projectTaskObj, sendNotification);
        }


        /// <summary>
        /// Deletes specified info object.
        /// </summary>
        /// <param name="projectTaskObj">Project task info object</param>
        /// <exception cref="CMSDfeLimitationException">Thrown when Project Management is trial and there is no Project Management for Developers key.</exception>
        public static void DeleteProjectTaskInfo(ProjectTaskInfo projectTaskObj)
        {
            if (!String.IsNullOrEmpty(RequestContext.CurrentDomain))
            {
                LicenseHelper.RequestFeature(RequestContext.CurrentDomain, FeatureEnum.ProjectManagementForDevelopers);
            }

            ProviderObject.DeleteProjectTaskInfoInternal(projectTaskObj);
        }


        /// <summary>
        /// Deletes task with specified ID.
        /// </summary>
        /// <param name="projectTaskId">TaskInfo object ID</param>
        public static void DeleteProjectTaskInfo(int projectTaskId)
        {
            // A missing ID yields null here, and the null is passed on to the delete call
            // unchanged.
            ProjectTaskInfo infoObj = ProjectTaskInfoProvider.GetProjectTaskInfo(projectTaskId);
            ProjectTaskInfoProvider.DeleteProjectTaskInfo(infoObj);
        }


        /// <summary>
        /// Moves specified task one position up.
        /// </summary>
        /// <param name="orderByType">Desired order type</param>
        /// <param name="taskId">TaskInfo object ID</param>
        /// <exception cref="CMSDfeLimitationException">Thrown when Project Management is trial and there is no Project Management for Developers key.</exception>
        public static void MoveTaskUp(int taskId, ProjectTaskOrderByEnum orderByType)
        {
            if (!String.IsNullOrEmpty(RequestContext.CurrentDomain))
            {
                LicenseHelper.RequestFeature(RequestContext.CurrentDomain, FeatureEnum.ProjectManagementForDevelopers);
            }

            ProviderObject.MoveTaskUpInternal(taskId, orderByType);
        }

        /// <summary>
        /// Get active tasks count for specified user.
        /// </summary>
        /// <param name="userId">User ID</param>
        /// <param name="sitename">Site name</param>
        /// <param name="includeFinished">Indicates whether finished tasks should be included</param>
        /// <param name="includeNotStarted">Indicates whether not started tasks should be included</param>
        public static int GetUserActiveTasksCount(int userId, string sitename, bool includeFinished, bool includeNotStarted)
        {
            // The user ID is concatenated into the SQL text; it is an int, so only digits can
            // reach the query.
            string where = "ProjectTaskAssignedToUserID =" + userId;

            // An empty site name counts tasks across all sites; a given but unknown site name
            // returns 0 rather than falling back to all sites.
            if (!String.IsNullOrEmpty(sitename))
            {
                SiteInfo si = SiteInfoProvider.GetSiteInfo(sitename);
                if (si != null)
                {
                    where = SqlHelper.AddWhereCondition(where, "(ProjectTaskProjectID IS NULL OR ProjectTaskProjectID IN (SELECT ProjectID FROM PM_Project WHERE ProjectSiteID = " + si.SiteID + "))");
                }
                else
                {
                    return 0;
                }
            }

            if (!includeFinished)
            {
                where = SqlHelper.AddWhereCondition(where, "ProjectTaskStatusID NOT IN (SELECT TaskStatusID FROM PM_ProjectTaskStatus WHERE TaskStatusIsFinished = 1)");
            }

            if (!includeNotStarted)
            {
                where = SqlHelper.AddWhereCondition(where, "ProjectTaskStatusID NOT IN (SELECT TaskStatusID FROM PM_ProjectTaskStatus WHERE TaskStatusIsNotStarted = 1)");
            }

            // The query returns one aggregate row; the count is read from the TaskCount alias, and
            // 0 is returned when no row comes back.
            DataSet ds = ProjectTaskInfoProvider.GetProjectTasks(where, null, 0, "COUNT(ProjectTaskID) AS TaskCount");
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                return ValidationHelper.GetInteger(ds.Tables[0].Rows[0]["TaskCount"], 0);
            }
            return 0;
        }


        /// <summary>
        /// Moves specified task one position down.
        /// </summary>
        /// <param name="orderByType">Desired order type</param>
        /// <param name="taskId">TaskInfo object ID</param>
        /// <exception cref="CMSDfeLimitationException">Thrown when Project Management is trial and there is no Project Management for Developers key.</exception>
        public static void MoveTaskDown(int taskId, ProjectTaskOrderByEnum orderByType)
        {
            if (!String.IsNullOrEmpty(RequestContext.CurrentDomain))
            {
                LicenseHelper.RequestFeature(RequestContext.CurrentDomain, FeatureEnum.ProjectManagementForDevelopers);
            }

            ProviderObject.MoveTaskDownInternal(taskId, orderByType);
        }


        /// <summary>
        /// Combine and return security where condition.
        /// </summary>
        /// <param name="where">Where condition</param>
        /// <param name="currentUser">Current user</param>
        /// <param name="siteName">Site name</param>
        public static string CombineSecurityWhereCondition(string where, CurrentUserInfo currentUser, string siteName)
        {
            // The permission name is fixed here to "AccessToProject"; the internal method receives
            // it but builds the condition from the project rules alone.
            return ProviderObject.CombineSecurityWhereConditionInternal("AccessToProject", where, currentUser, siteName);
        }


        /// <summary>
        /// Check authorization for specified permission and task associated with current user.
        /// </summary>
        /// <param name="taskId">Task ID</param>
        /// <param name="permissionName">Permission name</param>
        /// <param name="currentUser">Current user</param>
        /// <param name="siteId">Site ID</param>
        public static bool IsAuthorizedPerTask(int taskId, string permissionName, CurrentUserInfo currentUser, int siteId)
        {
            // The site ID is not used; authorization depends only on the task, its project and the
            // user.
            ProjectTaskInfo taskObj = ProjectTaskInfoProvider.GetProjectTaskInfo(taskId);

            return IsAuthorizedPerTask(taskObj, permissionName, currentUser);
        }


        /// <summary>
        /// Check authorization for specified permission and task associated with current user.
        /// </summary>
        /// <param name="taskObj">Task info object</param>
        /// <param name="permissionName">Permission name</param>
        /// <param name="currentUser">Current user</param>
        public static bool IsAuthorizedPerTask(ProjectTaskInfo taskObj, string permissionName, CurrentUserInfo currentUser)
        {
            return ProviderObject.IsAuthorizedPerTaskInternal(taskObj, permissionName, currentUser);
        }


        /// <summary>
        /// Sends email notification.
        /// </summary>
        /// <param name="eventType">Email notification type</param>
        /// <param name="taskInfo">Task info</param>
        /// <param name="siteName">Site name</param>
        public static void SendNotificationEmail(ProjectTaskEmailNotificationTypeEnum eventType, ProjectTaskInfo taskInfo, string siteName)
        {
            // This overload does not request the license feature, unlike the overload with a
            // reminder message.
            ProviderObject.SendNotificationEmailInternal(eventType, taskInfo, siteName, null);
        }


        /// <summary>
        /// Sends email notification.
        /// </summary>
        /// <param name="eventType">Email notification type</param>
        /// <param name="taskInfo">Task info</param>
        /// <param name="siteName">Site name</param>
        /// <param name="reminderMessage">Reminder message</param>
        /// <exception cref="CMSDfeLimitationException">Thrown when Project Management is trial and there is no Project Management for Developers key.</exception>
        public static void SendNotificationEmail(ProjectTaskEmailNotificationTypeEnum eventType, ProjectTaskInfo taskInfo, string siteName, string reminderMessage)
        {
            // Same license gate as the other writers: checked only when a request domain is
            // present.
            if (!String.IsNullOrEmpty(RequestContext.CurrentDomain))
            {
                LicenseHelper.RequestFeature(RequestContext.CurrentDomain, FeatureEnum.ProjectManagementForDevelopers);
            }

            ProviderObject.SendNotificationEmailInternal(eventType, taskInfo, siteName, reminderMessage);
        }


        /// <summary>
        /// Returns maximal order for tasks associated with specified project or user.
        /// </summary>
        /// <param name="orderType">Order type</param>
        /// <param name="id">Identificator</param>
        public static int GetTaskMaxOrder(ProjectTaskOrderByEnum orderType, int id)
        {
            // Returns 0 when there are no matching tasks or the ID is not positive, so callers
            // adding 1 start a list at 1.
            return ProviderObject.GetTaskMaxOrderInternal(orderType, id);
        }

        #endregion


        #region "Internal methods"


        /// <summary>
        /// Generates custom HTML for progress.
        /// </summary>
        /// <param name="progressValue">Progress value to display</param>
        /// <param name="showProgresValue">Indicates if progress value should be displayed</param>
        protected virtual string GenerateProgressHtmlInternal(int progressValue, bool showProgresValue)
        {
            StringBuilder content = new StringBuilder();

            content.Append("<div class=\"ProgressBlock\">");
            // The value is written as given, without clamping; a value outside 0 to 100 produces a
            // width outside that range, e.g. 150 gives width:150%.
            content.Append("<div class=\"ProgressBar\" title=\"" + progressValue + "%\">");
            content.Append("<div class=\"Bar\">");
            content.Append("<div class=\"Progress\" style=\"width:" + progressValue + "%;\">");
            content.Append("</div>");
            content.Append("</div>");
            if (showProgresValue)
            {
                content.Append("<div class=\"ProgressValue\">");
                content.Append(progressValue + "%");
                content.Append("</div>");
            }
            content.Append("<div class=\"ClearBoth\">");
            content.Append("</div>");
            content.Append("</div>");
            content.Append("</div>");
            return content.ToString();
        }


        /// <summary>
        /// Check authorization for specified permission and task associated with current user.
        /// </summary>
        /// <param name="taskObj">Task info object</param>
        /// <param name="permissionName">Permission name</param>
        /// <param name="currentUser">Current user</param>
        protected virtual bool IsAuthorizedPerTaskInternal(ProjectTaskInfo taskObj, string permissionName, CurrentUserInfo currentUser)
        {
            // A null user or task is always denied.
            if ((currentUser != null) && (taskObj != null))
            {
                // Allow access when user is owner or assigned of task
                if (((taskObj.ProjectTaskProjectID == 0) && (taskObj.ProjectTaskAssignedToUserID == currentUser.UserID)) || ((taskObj.ProjectTaskProjectID == 0) && (taskObj.ProjectTaskOwnerID == currentUser.UserID)))
                {
                    return true;
                }

                // Check authorization for associated project
                ProjectInfo projectObj = ProjectInfoProvider.GetProjectInfo(taskObj.ProjectTaskProjectID);
                // A project ID of 0 finds no project, so a projectless task the user neither owns
                // nor is assigned to is denied.
                if ((projectObj != null) && ProjectInfoProvider.IsAuthorizedPerProject(projectObj.ProjectID, permissionName, currentUser))
                {
                    return true;
                }
            }     

            return false;
        }


        /// <summary>
        /// Moves specified task one position up.
        /// </summary>
        /// <param name="orderByType">Desired order type</param>
        /// <param name="taskId">TaskInfo object ID</param>
        protected virtual void MoveTaskUpInternal(int taskId, ProjectTaskOrderByEnum orderByType)
        {
            if (taskId > 0)
            {
                ProjectTaskInfo task = ProjectTaskInfoProvider.GetProjectTaskInfo(taskId);
                if (task != null)
                {
                    // Any order type other than UserOrder moves within the project order column.
                    string columnName = (orderByType == ProjectTaskOrderByEnum.UserOrder) ? "ProjectTaskUserOrder" : "ProjectTaskProjectOrder";
                    // Swapping with the neighbour is done by the general object layer within the
                    // given order column; the task stays at its place if it is already first.
                    task.Generalized.MoveObjectUp(columnName);
                }
            }
        }


        /// <summary>
        /// Moves specified task one position down.
        /// </summary>
        /// <param name="orderByType">Desired order type</param>
        /// <param name="taskId">TaskInfo object ID</param>
        protected virtual void MoveTaskDownInternal(int taskId, ProjectTaskOrderByEnum orderByType)
        {
            if (taskId > 0)
            {
                ProjectTaskInfo task = ProjectTaskInfoProvider.GetProjectTaskInfo(taskId);
                if (task != null)
                {
                    string columnName = (orderByType == ProjectTaskOrderByEnum.UserOrder) ? "ProjectTaskUserOrder" : "ProjectTaskProjectOrder";
                    task.Generalized.MoveObjectDown(columnName);
                }
            }
        }


        /// <summary>
        /// Combine and return security where condition.
        /// </summary>
        /// <param name="where">Where condition</param>
        /// <param name="currentUser">Current user</param>
        /// <param name="siteName">Site name</param>
        /// <param name="permission">Permission</param>
        protected virtual string CombineSecurityWhereConditionInternal(string permission, string where, CurrentUserInfo currentUser, string siteName)
        {
            string projectWhere = ProjectInfoProvider.CombineSecurityWhereCondition(null, currentUser, siteName);

            // An empty project condition means the project provider imposes no restriction, and
            // the where clause is returned unchanged, without the owner or assignee limit on
            // projectless tasks.
            if (!string.IsNullOrEmpty(projectWhere))
            {
                string taskProjectWhere = "((ProjectTaskProjectID IN (SELECT ProjectID FROM PM_Project WHERE " + projectWhere + ")) OR ";
                // Projectless tasks are visible only to their owner or assignee, matching
                // IsAuthorizedPerTaskInternal.
                taskProjectWhere += "((ProjectTaskProjectID IS NULL) AND ((ProjectTaskOwnerID = " + currentUser.UserID + ") OR (ProjectTaskAssignedToUserID = " + currentUser.UserID + "))))";

                where = SqlHelper.AddWhereCondition(where, taskProjectWhere);
            }

            return where;
        }


        /// <summary>
        /// Returns the ProjectTaskInfo object with the specified ID.
        /// </summary>
        protected virtual ProjectTaskInfo GetProjectTaskInfoInternal(int projectTaskId)
        {
            return GetInfoById(projectTaskId);
        }


        /// <summary>
        /// Returns the ProjectTaskInfo object with the specified GUID.
        /// </summary>
        protected virtual ProjectTaskInfo GetProjectTaskInfoInternal(Guid projectTaskGuid)
        {
            return GetInfoByGuid(projectTaskGuid);
        }


        /// <summary>
        /// Returns the set of ProjectTaskInfo objects.
        /// </summary>
        protected virtual InfoDataSet<ProjectTaskInfo> GetProjectTasksInternal(string where, string orderBy, int topN,
                                                                                      string columns)
        {
            return GetData(null, where, orderBy, topN, columns);
        }


        /// <summary>
        /// Returns all overdue project tasks from DB.
        /// </summary>
		protected virtual InfoDataSet<ProjectTaskInfo> GetOverdueTasksInternal()
		{
            // Prepare the parameters including time
            QueryDataParameters parameters = new QueryDataParameters();
            // The deadline is compared with server local time, so deadlines must be stored in the
            // same time zone.
            parameters.Add("@Date", DateTime.Now);

            // A task is overdue only when it has a deadline in the past, an assignee, no
            // notification sent yet and a status that is not finished; a null deadline never
            // matches, and the sent flag keeps a task from being returned again once it is set.
            string where = "(ProjectTaskDeadline < @Date) "
                + " AND (ProjectTaskAssignedToUserID > 0) "
                + " AND ((ProjectTaskNotificationSent IS NULL) OR (ProjectTaskNotificationSent = 0)) "
                + " AND (ProjectTaskStatusID IN ( "
                + " SELECT TaskStatusID  "
                + " FROM PM_ProjectTaskStatus  "
                + " WHERE TaskStatusIsFinished = 0 "
                + "))";


            return GetData(parameters, where, null, 0, null);
		}


        /// <summary>
        /// Returns maximal order for tasks associated with specified project or user.
        /// </summary>
        /// <param name="orderType">Order type</param>
        /// <param name="id">Identificator</param>
        protected virtual int GetTaskMaxOrderInternal(ProjectTaskOrderByEnum orderType, int id)
        {
            int tasksCount = 0;
            if (id > 0)
            {
                string where = "";
                string taskOrderColumn = "";
                // Any other order type leaves the where clause empty, and the method returns 0
                // without querying.
                switch (orderType)
                {
                    case ProjectTaskOrderByEnum.ProjectOrder:
                        where = "ProjectTaskProjectID = " + id;
                        taskOrderColumn = "ProjectTaskProjectOrder";
                        break;

                    case ProjectTaskOrderByEnum.UserOrder:
                        where = "ProjectTaskAssignedToUserID = " + id;
                        taskOrderColumn = "ProjectTaskUserOrder";
                        break;
                }

                if (!string.IsNullOrEmpty(where))
                {
                    // MAX over no rows yields NULL, which GetInteger turns into 0.
                    DataSet ds = GetData(null, where, null, 1, "MAX(" + taskOrderColumn + ") AS TaskCount");
                    if (!DataHelper.DataSourceIsEmpty(ds))
                    {
                        tasksCount = ValidationHelper.GetInteger(ds.Tables[0].Rows[0]["TaskCount"], 0);
                    }
                }
            }

            return tasksCount;
        }


        /// <summary>
        /// Sets the specified info object to the database - creates a new record or updates the existing one.
        /// </summary>
        protected virtual void SetProjectTaskInfoInternal(ProjectTaskInfo projectTaskObj, bool sendNotification)
        {
            // New record
            if (projectTaskObj.ProjectTaskID == 0)
            {
                // Add new task to the end of user tasks list
                if (projectTaskObj.ProjectTaskAssignedToUserID > 0)
                {
                    // Order is set only for new records; reassigning an existing task keeps its
                    // old user order value.
                    projectTaskObj.ProjectTaskUserOrder = GetTaskMaxOrder(ProjectTaskOrderByEnum.UserOrder, projectTaskObj.ProjectTaskAssignedToUserID) + 1;
                }

                // Add new task to the end of project tasks list
                if (projectTaskObj.ProjectTaskProjectID > 0)
                {
                    ProjectInfo project = ProjectInfoProvider.GetProjectInfo(projectTaskObj.ProjectTaskProjectID);
                    // Project order is assigned only when the project allows ordering; otherwise
                    // the value stays as given.
                    if ((project != null) && (project.ProjectAllowOrdering))
                    {
                        projectTaskObj.ProjectTaskProjectOrder = GetTaskMaxOrder(ProjectTaskOrderByEnum.ProjectOrder, projectTaskObj.ProjectTaskProjectID) + 1;
                    }
                }
            }

            // The ID is taken before saving because SetInfo fills it for a new record; 0 here
            // marks a create, anything else a change.
            int taskId = projectTaskObj.ProjectTaskID;
            
            SetInfo(projectTaskObj);

            if (sendNotification)
            {
                // Send informative email for task owner and assigned user
                if (taskId > 0)
                {
                    // Notify about changed event
                    SendNotificationEmail(ProjectTaskEmailNotificationTypeEnum.TaskChanged, projectTaskObj, SiteContext.CurrentSiteName);
                }
                else
                {
                    // Notify about new task event
                    SendNotificationEmail(ProjectTaskEmailNotificationTypeEnum.TaskCreated, projectTaskObj, SiteContext.CurrentSiteName);
                }
            }
        }


        /// <summary>
        /// Deletes specified info object.
        /// </summary>
        protected virtual void DeleteProjectTaskInfoInternal(ProjectTaskInfo projectTaskObj)
        {
            DeleteInfo(projectTaskObj);
        }


        /// <summary>
        /// Sends email notification.
        /// </summary>
        /// <param name="eventType">Email notification type</param>
        /// <param name="taskInfo">Task info</param>
        /// <param name="siteName">Site name</param>
        /// <param name="reminderMessage">Reminder message</param>
        protected virtual void SendNotificationEmailInternal(ProjectTaskEmailNotificationTypeEnum eventType, ProjectTaskInfo taskInfo, string siteName, string reminderMessage)
        {
            // Check conditions
            if (taskInfo == null)
            {
                return;
            }

            // Assumes an authenticated user exists; its ID is compared with the owner and assignee
            // below.
            var currentUser = MembershipContext.AuthenticatedUser;
            string recipients = String.Empty;

            UserInfo ownerInfo = UserInfoProvider.GetUserInfo(taskInfo.ProjectTaskOwnerID);
            UserInfo assignedInfo = UserInfoProvider.GetUserInfo(taskInfo.ProjectTaskAssignedToUserID);

            if (eventType != ProjectTaskEmailNotificationTypeEnum.TaskReminder)
            {
                // Prepare addresses - recipients
                if (ownerInfo != null)
                {
                    // The user making the change is not emailed about their own action.
                    if (ownerInfo.UserID != currentUser.UserID)
                    {
                        recipients = ownerInfo.Email;
                    }
                }

                if (assignedInfo != null)
                {
                    // The assignee is skipped when they are the current user or the owner, so
                    // nobody gets two copies.
                    if ((assignedInfo.UserID != currentUser.UserID) && ((ownerInfo == null) || (assignedInfo.UserID != ownerInfo.UserID)))
                    {
                        if (recipients != String.Empty)
                        {
                            recipients += ";";
                        }
                        recipients += assignedInfo.Email;
                    }
                }
            }
            else
            {
                // Reminder is sent only to assigned user
                if (assignedInfo != null)
                {
                    recipients = assignedInfo.Email;
                }
            }


            // Prepare and send the email
            if (recipients != String.Empty)
            {
                // Get additional objects
                ProjectInfo projectInfo = ProjectInfoProvider.GetProjectInfo(taskInfo.ProjectTaskProjectID);
                ProjectTaskStatusInfo taskStatus = ProjectTaskStatusInfoProvider.GetProjectTaskStatusInfo(taskInfo.ProjectTaskStatusID);

                // A child of the current resolver is used, so its data and encoding settings
                // stay local to this email and later use in the same context is unaffected.
                MacroResolver resolver = MacroContext.CurrentResolver.CreateChild();
                resolver.SetAnonymousSourceData(taskInfo, taskStatus);
                resolver.SetNamedSourceData("ProjectTask", taskInfo, true);
                resolver.SetNamedSourceData("ProjectTaskStatus", taskStatus, true);
                resolver.SetNamedSourceData("Project", projectInfo, true);
                resolver.SetNamedSourceData("Owner", ownerInfo, true);
                resolver.SetNamedSourceData("Assignee", assignedInfo, true);
                resolver.SetNamedSourceData("CurrentUser", currentUser, true);

                EmailTemplateInfo mEmailTemplate = null;
                switch (eventType)
                {
                    case ProjectTaskEmailNotificationTypeEnum.TaskCreated:
                        mEmailTemplate = EmailTemplateProvider.GetEmailTemplate("ProjectManagement.NewTask", siteName);
                        break;

                    case ProjectTaskEmailNotificationTypeEnum.TaskChanged:
                        mEmailTemplate = EmailTemplateProvider.GetEmailTemplate("ProjectManagement.ChangedTask", siteName);
                        break;

                    case ProjectTaskEmailNotificationTypeEnum.TaskOverdue:
                        mEmailTemplate = EmailTemplateProvider.GetEmailTemplate("ProjectManagement.OverdueTask", siteName);
                        break;

                    case ProjectTaskEmailNotificationTypeEnum.TaskReminder:
                        mEmailTemplate = EmailTemplateProvider.GetEmailTemplate("ProjectManagement.TaskReminder", siteName);
                        break;
                }

                if (mEmailTemplate != null)
                {
                    // The site setting is the fallback sender; with neither a template sender nor
                    // the setting, an error is logged and nothing is sent.
                    var from = EmailHelper.GetSender(mEmailTemplate, DataHelper.GetNotEmpty(SettingsKeyInfoProvider.GetValue(siteName + ".CMSSendProjectManagementEmailsFrom"), string.Empty));
                    if (!string.IsNullOrEmpty(from))
                    {
                        int i = 0;

                        // Detail page URL
                        string taskURL = string.Empty;

                        // Resolve task URL from the project page
                        bool isProjectUrl = false;
                        // The project page URL is preferred; the global detail page setting is
                        // used only when no project page resolves.
                        if ((projectInfo != null) && (projectInfo.ProjectNodeID > 0))
                        {
                            // Load project page
                            var tree = new TreeProvider(currentUser);
                            // The page is loaded in the preferred culture, with the two trailing
                            // flags allowing a fallback to another culture.
                            var projectPage = tree.SelectSingleNode(projectInfo.ProjectNodeID, LocalizationContext.PreferredCultureCode, true, true);
                            if (projectPage != null)
                            {
                                // Get project page URL                                
                                taskURL = URLHelper.ResolveUrl(DocumentURLProvider.GetUrl(projectPage.NodeAliasPath, projectPage.DocumentUrlPath, siteName, null, null), true, false);
                                isProjectUrl = true;
                            }
                        }        

                        // Resolve task URL from the project task detail page
                        if (String.IsNullOrEmpty(taskURL))
                        {
                            string taskDetailPage = SettingsKeyInfoProvider.GetValue(siteName + ".CMSTaskDetailPage");
                            if (!String.IsNullOrEmpty(taskDetailPage))
                            {
                                taskURL = URLHelper.ResolveUrl(taskDetailPage, true, false);
                            }
                        }

                        // Resolve/Add task params
                        if (!String.IsNullOrEmpty(taskURL))
                        {
                            // A relative URL is made absolute from the current request domain and
                            // application path, so links in the email work outside the site.
                            taskURL = URLHelper.GetAbsoluteUrl(taskURL, RequestContext.FullDomain, URLHelper.GetFullApplicationUrl(), URLHelper.GetAbsoluteUrl(RequestContext.CurrentURL));

                            // Add project ID only if project URL
                            if (isProjectUrl)
                            {
                                // The project ID is added only for the project page, which needs
                                // it to locate the task; the detail page gets the task ID alone.
                                taskURL = URLHelper.UpdateParameterInUrl(taskURL, "projectid", projectInfo.ProjectID.ToString());
                            }
                            taskURL = URLHelper.UpdateParameterInUrl(taskURL, "taskid", taskInfo.ProjectTaskID.ToString());
                        }

                        // Four rows fit TaskURL, the plain description and the two reminder
                        // entries; without a reminder the last two rows stay null.
                        string[,] macroTable = new string[4, 2];
                        macroTable[i, 0] = "TaskURL";
                        macroTable[i++, 1] = taskURL;

                        macroTable[i, 0] = "ProjectTaskDescriptionPlain";
                        // Line breaks are turned into newlines before tags are stripped, so the
                        // plain text keeps the line structure.
                        macroTable[i++, 1] = HTMLHelper.StripTags(HtmlLineEndRegex.Replace(taskInfo.ProjectTaskDescription, "\n"), true, "");

                        if (!string.IsNullOrEmpty(reminderMessage))
                        {
                            macroTable[i, 0] = "ReminderMessage";
                            // The reminder text is HTML-encoded with its line breaks turned into
                            // <br />, for the HTML body only; the plain variant holds the raw
                            // text.
                            macroTable[i++, 1] = HTMLHelper.EnsureLineEnding(HTMLHelper.HTMLEncode(reminderMessage), "<br />");

                            macroTable[i, 0] = "ReminderMessagePlain";
                            macroTable[i++, 1] = reminderMessage;
                        }

                        // Add macro table and resolve the template
                        resolver.SetNamedSourceData(macroTable, false);

                        var email = new EmailMessage();
                        email.Recipients = recipients;
                        email.From = from;
                        email.CcRecipients = mEmailTemplate.TemplateCc;
                        email.BccRecipients = mEmailTemplate.TemplateBcc;

                        // Subject and plain text are resolved without encoding so they carry no
                        // HTML entities.
                        resolver.Settings.EncodeResolvedValues = false;
                        email.Subject = resolver.ResolveMacros(mEmailTemplate.TemplateSubject);
                        email.PlainTextBody = resolver.ResolveMacros(mEmailTemplate.TemplatePlainText);

                        // Encoding is switched on only for the HTML body, so values inserted there
                        // are HTML-encoded.
                        resolver.Settings.EncodeResolvedValues = true;
                        email.Body = resolver.ResolveMacros(mEmailTemplate.TemplateText);

                        // Attach template file meta file attachments
                        EmailHelper.ResolveMetaFileImages(email, mEmailTemplate.TemplateID, PredefinedObjectType.EMAILTEMPLATE, ObjectAttachmentsCategories.TEMPLATE);

                        // Send the task notification email
                        EmailSender.SendEmail(siteName, email, false);
                    }
                    else
                    {
                        EventLogProvider.LogEvent(EventType.ERROR, "ProjectManagement", "EmailSenderNotSpecified");
                    }
                }
                else
                {
                    EventLogProvider.LogEvent(EventType.ERROR, "ProjectManagement", "EmailTemplateNotFound");
                }
            }
        }

        #endregion
	}
}

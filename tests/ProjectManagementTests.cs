using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;

using CMS.CMSHelper;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.LicenseProvider;
using CMS.ProjectManagement;
using CMS.Scheduler;
using CMS.SettingsProvider;
using CMS.SiteProvider;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// Projects, tasks, statuses, priorities and role permissions of project management (014), the
    /// Reminder task and the module start; the licence refuses saves under a request domain.
    /// </summary>
    public class ProjectManagementTests
    {
        /// <summary>
        /// Saves a project on site 1 whose owner is also its creator; the access number is stored
        /// as given.
        /// </summary>
        private static ProjectInfo NewProject(string name, int owner, int access)
        {
            var project = new ProjectInfo { ProjectName = name, ProjectDisplayName = name, ProjectSiteID = 1, ProjectOwner = owner, ProjectCreatedByID = owner, ProjectAccess = access };
            ProjectInfoProvider.SetProjectInfo(project);
            return project;
        }


        /// <summary>
        /// The task gets owner 2 and task status 1, so a status with ID 1 should exist before tasks
        /// are saved.
        /// </summary>
        private static ProjectTaskInfo NewTask(string name, int projectId, int assignee, int progress, DateTime deadline)
        {
            // The progress and deadline set here drive the project's progress figure and the
            // overdue list.
            var task = new ProjectTaskInfo { ProjectTaskDisplayName = name, ProjectTaskProjectID = projectId, ProjectTaskOwnerID = 2, ProjectTaskAssignedToUserID = assignee, ProjectTaskStatusID = 1, ProjectTaskProgress = progress, ProjectTaskDeadline = deadline };
            // The first mail the J47 test receives is the new-task mail for Mailed, which is saved
            // in TasksAndMail without this false argument.
            ProjectTaskInfoProvider.SetProjectTaskInfo(task, false);
            return task;
        }


        private static int Id(string query)
        {
            // Runs raw SQL and reads the first column of the first row as an integer, passing 0 as
            // the default; a query with no rows throws on Rows[0].
            return ValidationHelper.GetInteger(ConnectionHelper.GetConnection().ExecuteQuery(query, null, CMS.IDataConnectionLibrary.QueryTypeEnum.SQLQuery, false).Tables[0].Rows[0][0], 0);
        }


        private static CurrentUserInfo User(string name)
        {
            // Wraps the stored user of that name, so permission checks see that user's roles.
            return new CurrentUserInfo(UserInfoProvider.GetUserInfo(name), true);
        }


        /// <summary>
        /// The result of the function in a request to 127.0.0.1 by the user (the licence check runs under its domain).
        /// </summary>
        private static string InRequest(string userName, Func<string> function)
        {
            // The host name of this URL is the domain the licence is checked against.
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(TextWriter.Null));
            // Makes the given user the request's principal, so code inside sees that user as
            // signed in.
            HttpContext.Current.User = new System.Security.Principal.GenericPrincipal(new System.Security.Principal.GenericIdentity(userName, "Forms"), null);
            try
            {
                return function();
            }
            catch (LicenseException)
            {
                // A licence refusal becomes the text "refused", so a Fact can assert it inside its
                // result string.
                return "refused";
            }
            finally
            {
                // Clears the context even after an exception, so later steps run with no request
                // and no domain licence check.
                HttpContext.Current = null;
            }
        }


        private static string Projects()
        {
            // Creates the task status that every task from NewTask refers to.
            ProjectTaskStatusInfoProvider.SetProjectTaskStatusInfo(new ProjectTaskStatusInfo { TaskStatusName = "Open", TaskStatusDisplayName = "Open", TaskStatusOrder = 1, TaskStatusEnabled = true });
            // The three projects get IDs 1 to 3 on a fresh site, which is why the name lookup
            // later yields 1.
            ProjectInfo owned = NewProject("Owned", 3, 4444), open = NewProject("Open", 2, 0), roles = NewProject("Roles", 2, 2444);
            ProjectTaskInfo first = NewTask("A", owned.ProjectID, 3, 50, DateTime.Now.AddDays(1));
            NewTask("B", owned.ProjectID, 3, 100, DateTime.Now.AddDays(1));
            owned.ProjectDisplayName = "Owned project";
            ProjectInfoProvider.SetProjectInfo(owned);
            // "Gone" takes ID 4 and is deleted at once, so GetProjectInfo(4) later returns null.
            ProjectInfoProvider.DeleteProjectInfo(NewProject("Gone", 2, 0).ProjectID);
            // Lists the project's tasks by project order as name plus order, for example "A1,B2"
            // for two tasks saved in turn.
            Func<string> tasks = () => string.Join(",", ProjectTaskInfoProvider.GetProjectTasks("ProjectTaskProjectID = " + owned.ProjectID, "ProjectTaskProjectOrder", 0, null).Select(t => t.ProjectTaskDisplayName + t.ProjectTaskProjectOrder));
            // The asserted progress is 75, the mean of A's 50 and B's 100.
            string ordered = ProjectInfoProvider.GetProjectProgress(owned.ProjectID) + " " + tasks();
            ProjectTaskInfoProvider.DeleteProjectTaskInfo(first.ProjectTaskID);
            // After A is deleted, B is still at order 2; the reset renumbers it to 1, giving "B1".
            ProjectInfoProvider.ResetProjectOrder(owned.ProjectID);

            int accessId = Id("SELECT PermissionID FROM CMS_Permission WHERE PermissionName = 'AccessToProject'");
            // Grants role 1 the AccessToProject permission on the "Roles" project only.
            ProjectRolePermissionInfoProvider.AddRelationship(roles.ProjectID, 1, accessId);
            CurrentUserInfo editor = User("editor"), reader = User("reader");
            // Gives "editor/reader" results, for example "True/False" when only the editor may
            // access the project.
            Func<ProjectInfo, string> access = p => ProjectInfoProvider.IsAuthorizedPerProject(p.ProjectID, "AccessToProject", editor) + "/" + ProjectInfoProvider.IsAuthorizedPerProject(p.ProjectID, "AccessToProject", reader);

            var parameters = new QueryDataParameters();
            parameters.Add("@Now", DateTime.Now);
            // Each user's list runs inside a request as that user; the expected result shows the
            // editor seeing all three projects and the reader only "Open".
            Func<CurrentUserInfo, string> listed = u => InRequest(u.UserName, () => string.Join(",", ConnectionHelper.ExecuteQuery("pm.project.selectall", parameters, ProjectInfoProvider.CombineSecurityWhereCondition(null, u, "Default"), "ProjectID", 0, null).Tables[0].Rows.Cast<DataRow>().Select(r => r["ProjectName"])));

            ProjectInfo byName = ProjectInfoProvider.GetProjectInfo("Owned", "Default", null);
            // The display name read here shows that the update of "Owned" was stored.
            return ProjectInfoProvider.GetProjectInfo(owned.ProjectID).ProjectDisplayName + " " + byName.ProjectID + " " + (ProjectInfoProvider.GetProjectInfo(4) == null) + " "
                + ordered + " " + tasks() + " " + access(owned) + " " + access(open) + " " + access(roles) + " " + listed(editor) + " " + listed(reader);
        }


        private static string SaveInRequest()
        {
            // The save inside the request is refused, and the count of 3 shows no fourth project
            // was stored.
            return InRequest("administrator", () => NewProject("Refused", 2, 0).ProjectName) + " " + ProjectInfoProvider.GetProjects().Tables[0].Rows.Count;
        }


        [Fact]
        public void J46_ProjectsAreSavedOrderedAndListedByTheirAccess()
        {
            var host = SiteHost.Create();
            // The expected text is the joined results of Projects in order, ending with the
            // editor's and the reader's project lists.
            Assert.Equal("Owned project 1 True 75 A1,B2 B1 True/False True/True True/False Owned,Open,Roles Open", host.Eval(Projects));
            Assert.Equal("refused 3", host.Eval(SaveInRequest));
        }

        private static string TasksAndMail()
        {
            ProjectTaskStatusInfoProvider.SetProjectTaskStatusInfo(new ProjectTaskStatusInfo { TaskStatusName = "Open", TaskStatusDisplayName = "Open", TaskStatusOrder = 1, TaskStatusEnabled = true });
            // Gives both users addresses; the asserted mails list them as recipients.
            foreach (string name in new[] { "administrator", "editor" })
            {
                UserInfo user = UserInfoProvider.GetUserInfo(name);
                user.Email = name + "@localhost";
                UserInfoProvider.SetUserInfo(user);
            }
            int projectId = NewProject("Site", 2, 0).ProjectID;
            // One is due tomorrow, Two yesterday and Three two days ago; One and Two go to user 3,
            // Three to user 4.
            ProjectTaskInfo one = NewTask("One", projectId, 3, 0, DateTime.Now.AddDays(1)), two = NewTask("Two", projectId, 3, 0, DateTime.Now.AddDays(-1)), three = NewTask("Three", projectId, 4, 0, DateTime.Now.AddDays(-2));
            // With status 2, Three does not appear among the overdue tasks, which list only Two.
            three.ProjectTaskStatusID = 2;
            ProjectTaskInfoProvider.SetProjectTaskInfo(three, false);
            // Orders start as One1, Two2, Three3; moving Three up gives One1, Three2, Two3, and
            // moving One down gives Three1, One2, Two3.
            ProjectTaskInfoProvider.MoveTaskUp(three.ProjectTaskID, ProjectTaskOrderByEnum.ProjectOrder);
            ProjectTaskInfoProvider.MoveTaskDown(one.ProjectTaskID, ProjectTaskOrderByEnum.ProjectOrder);
            // Each task shows project order, then user order: Three is first for user 4, while One
            // and Two are first and second for user 3.
            string order = string.Join(",", ProjectTaskInfoProvider.GetProjectTasks(null, "ProjectTaskProjectOrder", 0, null).Select(t => t.ProjectTaskDisplayName + t.ProjectTaskProjectOrder + "/" + t.ProjectTaskUserOrder));

            ProjectTaskInfoProvider.SetProjectTaskInfo(new ProjectTaskInfo { ProjectTaskDisplayName = "Mailed", ProjectTaskProjectID = projectId, ProjectTaskOwnerID = 2, ProjectTaskAssignedToUserID = 3, ProjectTaskStatusID = 1, ProjectTaskDeadline = DateTime.Now.AddDays(1) });
            // Leaves the Reminder due, so the scheduler runs it at the next chance, which is the
            // J47 request before Reminder.
            RunReminderNext();
            // User 3 has three active tasks (One, Two, Mailed) and user 4 one, which gives "31".
            return order + " " + string.Join(",", ProjectTaskInfoProvider.GetOverdueTasks().Select(t => t.ProjectTaskDisplayName)) + " "
                + ProjectTaskInfoProvider.GetUserActiveTasksCount(3, "Default", true, true) + ProjectTaskInfoProvider.GetUserActiveTasksCount(4, null, true, true);
        }


        private static TaskInfo ReminderTask()
        {
            // Reads the first stored scheduler task named Reminder; it throws if there is none.
            return new TaskInfo(TaskInfoProvider.GetTasks("TaskName = 'Reminder'", null, 0, null).Tables[0].Rows[0]);
        }


        /// <summary>
        /// Makes the Reminder due and lets the scheduler run at once.
        /// </summary>
        private static void RunReminderNext()
        {
            TaskInfo reminder = ReminderTask();
            // A next run time a minute in the past makes the task due now.
            reminder.TaskNextRunTime = DateTime.Now.AddMinutes(-1);
            TaskInfoProvider.SetTaskInfo(reminder);
            SchedulingTimer.RunSchedulerImmediately = true;
        }


        private static string Reminder()
        {
            // Reads the result of the run made during the preceding request, and whether task 2
            // (Two) has been notified.
            string row = ReminderTask().TaskLastResult + " " + ProjectTaskInfoProvider.GetProjectTaskInfo(2).ProjectTaskNotificationSent + " | ";
            RunReminderNext();
            // Runs the scheduler directly with no HttpContext; the expected empty result shows no
            // licence refusal here, unlike in the request.
            SchedulingExecutor.ExecuteScheduledTasks(0);
            // After this run Two is marked as notified, and the overdue list is asserted to be
            // empty.
            row += "[" + ReminderTask().TaskLastResult + "] " + ProjectTaskInfoProvider.GetProjectTaskInfo(2).ProjectTaskNotificationSent + " " + ProjectTaskInfoProvider.GetOverdueTasks().Count();
            // A further run follows; the test then expects exactly three mails in total.
            RunReminderNext();
            SchedulingExecutor.ExecuteScheduledTasks(0);
            return row;
        }


        [Fact]
        public void J47_TasksAreOrderedCountedAndMailedAndTheReminderMailsOverdueTasks()
        {
            // The receiver is disposed at the end of the block, after the mails are checked.
            using (var smtp = new SmtpReceiver())
            {
                var host = SiteHost.Start();
                // Points the site's SMTP server setting at the receiver's port, so mails sent in
                // the site arrive there.
                Keys.Set(host, "CMSSMTPServer", "127.0.0.1:" + smtp.Port);
                Assert.Equal("Three1/1,One2/1,Two3/2 Two 31", host.Eval(TasksAndMail));
                Assert.StartsWith("administrator@localhost, editor@localhost|New task: Mailed|", smtp.Mails(1)[0]);

                host.Request("GET", "/");
                Assert.Equal("[LicenseHelper.RequestFeature]: The feature 'ProjectManagementForDevelopers' is not available for the domain '127.0.0.1': no verified licence key. False | [] True 0", host.Eval(Reminder));
                string[] mails = smtp.Mails(3);
                Assert.Equal(3, mails.Length);
                Assert.StartsWith("administrator@localhost, editor@localhost|Overdue task: Two|<p>The task Two was due ", mails[1]);
            }
        }

        private static string Configuration()
        {
            // Saves an enabled project status with the given name and order.
            Func<string, int, ProjectStatusInfo> status = (name, order) => { var info = new ProjectStatusInfo { StatusName = name, StatusDisplayName = name, StatusOrder = order, StatusEnabled = true }; ProjectStatusInfoProvider.SetProjectStatusInfo(info); return info; };
            ProjectStatusInfo a = status("A", 1), b = status("B", 2), c = status("C", 3);
            // Orders go A1, B2, C3, then A1, C2, B3 after moving C up, then C1, A2, B3 after
            // moving A down.
            ProjectStatusInfoProvider.MoveStatusUp(c.StatusID);
            ProjectStatusInfoProvider.MoveStatusDown(a.StatusID);
            // The moves stored order 3 for B; B is read back before it is disabled, and the
            // asserted "B3" shows that order is kept.
            b = ProjectStatusInfoProvider.GetProjectStatusInfo(b.StatusID);
            b.StatusEnabled = false;
            ProjectStatusInfoProvider.SetProjectStatusInfo(b);
            var tree = new CMS.DocumentEngine.TreeProvider(UserInfoProvider.GetUserInfo("administrator"));
            var page = new CMS.DocumentEngine.TreeNode("CMS.Folder") { DocumentName = "Plans" };
            // Inserts the folder page under node 1 as the administrator, giving it a NodeID to
            // link the project to.
            CMS.DocumentEngine.DocumentHelper.InsertDocument(page, 1, tree);
            ProjectInfo onPage = NewProject("OnPage", 2, 0), elsewhere = NewProject("Elsewhere", 2, 0);
            onPage.ProjectStatusID = a.StatusID;
            onPage.ProjectNodeID = page.NodeID;
            ProjectInfoProvider.SetProjectInfo(onPage);
            // Deleting C leaves A2 and B3 with their orders unchanged.
            ProjectStatusInfoProvider.DeleteProjectStatusInfo(c.StatusID);
            // The counts give 2 with disabled statuses included and 1 without; status A, used by
            // OnPage, gives False and unused B gives True.
            string statuses = string.Join(",", ProjectStatusInfoProvider.GetProjectStatuses().Select(st => st.StatusName + st.StatusOrder)) + " " + ProjectStatusInfoProvider.GetStatusCount(false) + ProjectStatusInfoProvider.GetStatusCount() + " "
                + ProjectStatusInfoProvider.CheckDependencies(a.StatusID) + ProjectStatusInfoProvider.CheckDependencies(b.StatusID);

            foreach (string name in new[] { "Open", "Done" })
            {
                ProjectTaskStatusInfoProvider.SetProjectTaskStatusInfo(new ProjectTaskStatusInfo { TaskStatusName = name, TaskStatusDisplayName = name, TaskStatusOrder = (name == "Open") ? 1 : 2, TaskStatusEnabled = true });
            }
            // Open moves from first to second place, giving Done1 and Open2.
            ProjectTaskStatusInfoProvider.MoveStatusDown(1);
            // The task uses status 1 (Open), and that status's dependency check gives False, while
            // Done's gives True.
            NewTask("T", onPage.ProjectID, 3, 0, DateTime.Now);
            string taskStatuses = string.Join(",", ProjectTaskStatusInfoProvider.GetProjectTaskStatuses().Select(st => st.TaskStatusName + st.TaskStatusOrder)) + " " + ProjectTaskStatusInfoProvider.GetStatusCount()
                + " " + ProjectTaskStatusInfoProvider.CheckDependencies(1) + ProjectTaskStatusInfoProvider.CheckDependencies(2);

            foreach (string name in new[] { "Low", "High" })
            {
                // Both priorities are saved as default, yet the asserted result keeps only High,
                // the later one, as default.
                ProjectTaskPriorityInfoProvider.SetProjectTaskPriorityInfo(new ProjectTaskPriorityInfo { TaskPriorityName = name, TaskPriorityDisplayName = name, TaskPriorityOrder = (name == "Low") ? 1 : 2, TaskPriorityDefault = true, TaskPriorityEnabled = true });
            }
            // Moving High up gives High1 and Low2.
            ProjectTaskPriorityInfoProvider.MovePriorityUp(2);
            string priorities = string.Join(",", ProjectTaskPriorityInfoProvider.GetProjectTaskPriorities().Select(pr => pr.TaskPriorityName + pr.TaskPriorityOrder + pr.TaskPriorityDefault)) + " "
                + ProjectTaskPriorityInfoProvider.GetDefaultPriority().TaskPriorityName + " " + ProjectTaskPriorityInfoProvider.GetPriorityCount() + " " + ProjectTaskPriorityInfoProvider.CheckDependencies(1);

            ProjectRolePermissionInfoProvider.AddRelationship(onPage.ProjectID, 1, 1);
            string permissions = ProjectRolePermissionInfoProvider.RelationshipExists(onPage.ProjectID, 1, 1) + "/";
            ProjectRolePermissionInfoProvider.RemoveRelationship(onPage.ProjectID, 1, 1);
            // The relation reads True after it is added and False after it is removed.
            permissions += ProjectRolePermissionInfoProvider.RelationshipExists(onPage.ProjectID, 1, 1);

            // A second site row, expected to get ID 2, which the handler below moves the page to.
            SqlHelperClass.ExecuteQuery("INSERT INTO CMS_Site (SiteName, SiteDomainName) VALUES ('Other', 'other.example')", null, CMS.IDataConnectionLibrary.QueryTypeEnum.SQLQuery);
            // The page goes to the other site during its update (after the module's Before handler has seen its old site)
            EventHandler<CMS.DocumentEngine.DocumentEventArgs> move = (sender, e) => e.Node.NodeSiteID = 2;
            CMS.DocumentEngine.DocumentEvents.Update.Before += move;
            CMS.DocumentEngine.DocumentHelper.UpdateDocument(page, tree);
            // The handler is removed straight after the update, so no later document update is
            // moved.
            CMS.DocumentEngine.DocumentEvents.Update.Before -= move;
            // Only the project linked to the moved page follows it to site 2; "Elsewhere" stays on
            // site 1, giving "2/1".
            string sites = ProjectInfoProvider.GetProjectInfo(onPage.ProjectID).ProjectSiteID + "/" + ProjectInfoProvider.GetProjectInfo(elsewhere.ProjectID).ProjectSiteID;

            // True when the module's start has registered the macro resolver.
            return statuses + " | " + taskStatuses + " | " + priorities + " | " + permissions + " | " + (CMS.MacroEngine.MacroResolverStorage.GetRegisteredResolver("ProjectManagementResolver") != null) + " " + sites;
        }


        [Fact]
        public void J48_StatusesPrioritiesPermissionsAndTheModuleStart()
        {
            var host = SiteHost.Create(new System.Collections.Generic.Dictionary<string, string>
            {
                { "pm.aspx", UIControlsTests.GatedPage("CMSProjectManagementPage") }
            });
            var page = host.Request("GET", "/pm.aspx", "as=administrator");
            // The gated page answers with a redirect instead of rendering.
            Assert.Equal(302, page.Status);
            Assert.Contains("/CMSMessages/LicenseLimit.aspx?feature=ProjectManagement", page.Headers["Location"]);
            // The pages check no document permissions: a user who may not read the document reaches the same licence check
            Assert.Contains("/CMSMessages/LicenseLimit.aspx?feature=ProjectManagement", host.Request("GET", "/pm.aspx", "as=public&nodeid=1").Headers["Location"]);

            // The expected text joins the five results of Configuration with " | ".
            Assert.Equal("A2,B3 21 FalseTrue | Done1,Open2 2 FalseTrue | High1True,Low2False High 2 True | True/False | True 2/1", host.Eval(Configuration));
        }

        private static string AccessRules()
        {
            ProjectInfo project = NewProject("Rules", 2, 4444);
            // With these two settings, the stored access 4444 reads back as 1442 in the asserted
            // result.
            project.AllowRead = SecurityAccessEnum.AuthenticatedUsers;
            project.AllowDelete = SecurityAccessEnum.AuthorizedRoles;
            ProjectInfoProvider.SetProjectInfo(project);
            // A project with a group ID is read as object type pm.groupproject, as the asserted
            // result shows.
            var group = new ProjectInfo { ProjectName = "Group", ProjectDisplayName = "Group", ProjectSiteID = 1, ProjectOwner = 4, ProjectGroupID = 7, ProjectAccess = 3333 };
            ProjectInfoProvider.SetProjectInfo(group);

            CurrentUserInfo visitor = User("public"), reader = User("reader"), editor = User("editor"), admin = User("administrator");
            Func<ProjectInfo, string, CurrentUserInfo, string> allowed = (p, permission, user) => ProjectInfoProvider.IsAuthorizedPerProject(p.ProjectID, permission, user) ? "1" : "0";
            // Before any role grant, the five checks give "01001": only the reader's access and
            // the administrator's modify are allowed.
            string before = allowed(project, "AccessToProject", visitor) + allowed(project, "AccessToProject", reader) + allowed(project, "Delete", reader) + allowed(project, "Modify", editor) + allowed(project, "Modify", admin);

            SqlHelperClass.ExecuteQuery("INSERT INTO CMS_Role (RoleName, SiteID) VALUES ('_authenticated_', 1)", null, CMS.IDataConnectionLibrary.QueryTypeEnum.SQLQuery);
            // Grants Delete on the project to the new _authenticated_ role; afterwards the reader
            // may delete but the public user may not, giving "10".
            ProjectRolePermissionInfoProvider.AddRelationship(project.ProjectID, Id("SELECT RoleID FROM CMS_Role WHERE RoleName = '_authenticated_'"), Id("SELECT PermissionID FROM CMS_Permission WHERE PermissionName = 'Delete'"));

            // A lookup naming a group that does not exist returns no project, giving the final
            // True.
            return project.ProjectAccess + " " + before + " " + allowed(project, "Delete", reader) + allowed(project, "Delete", visitor) + " "
                + group.TypeInfo.ObjectType + " " + allowed(group, "AccessToProject", reader) + allowed(group, "AccessToProject", editor) + " " + (ProjectInfoProvider.GetProjectInfo("Group", "Default", "NoSuchGroup") == null);
        }


        [Fact]
        public void AccessDigitsGenericRolesAndGroupsDecideProjectPermissions()
        {
            // The expected parts in order are the stored access number, the checks before and
            // after the role grant, the group's object type, the group checks and the failed group
            // lookup.
            Assert.Equal("1442 01001 10 pm.groupproject 10 True", SiteHost.Create().Eval(AccessRules));
        }
    }
}

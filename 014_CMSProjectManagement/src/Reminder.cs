/*
 * Runs as a scheduled task that loads overdue project tasks, sends each one an overdue
 * notification email with the name of its project's site, and then marks that task as notified and
 * saves it. An empty string is returned on success, and any exception ends the run with its
 * message as the result.
 */
using System.Data;

using CMS.Helpers;
using CMS.GlobalHelper;
using CMS.Scheduler;
using CMS.SiteProvider;
using CMS.EventLog;

namespace CMS.ProjectManagement
{    
    /// <summary>
    /// Project management reminder
    /// </summary>
    public class Reminder : ITask
    {
        /// <summary>
        /// Executes this task
        /// </summary>
        /// <param name="task">The task</param>
        public string Execute(TaskInfo task)
        {
            try
            {
                var ds = ProjectTaskInfoProvider.GetOverdueTasks();

                // Check result
                if (!DataHelper.DataSourceIsEmpty(ds))
                {                    
                    var siteName = string.Empty;

                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // The name is reset for every row so that a task whose project or site is
                        // not found gets an empty site name instead of the previous row's.
                        siteName = string.Empty;
                        var task1 = new ProjectTaskInfo(dr);
                        
                        if (task1 != null)
                        {
                            var proj = ProjectInfoProvider.GetProjectInfo(task1.ProjectTaskProjectID);

                            if (proj != null)
                            {
                                var site = SiteInfoProvider.GetSiteInfo(proj.ProjectSiteID);

                                if (site != null)
                                {
                                    siteName = site.SiteName;
                                }
                            }

                            // Send e-mail reminder message
                            ProjectTaskInfoProvider.SendNotificationEmail(ProjectTaskEmailNotificationTypeEnum.TaskOverdue, task1, siteName);
                            // The flag is set only after the email call returns, so if sending
                            // throws, the task is not marked as notified.
                            task1.ProjectTaskNotificationSent = true;
                            ProjectTaskInfoProvider.SetProjectTaskInfo(task1, false);
                        }
                    }
                }

                return "";
            }
            catch (System.Exception ex)
            {
                // An exception on any row ends the loop, so the remaining rows are not handled in
                // this run.
                return ex.Message;
            }
        }
    }
}

/*
 * Builds one shared macro resolver on first access and returns the same instance afterwards. It
 * exposes named sources for project tasks, projects, task statuses and users, plus four string
 * values.
 */
using CMS.Base;
using CMS.DataEngine;
using CMS.MacroEngine;

namespace CMS.ProjectManagement
{
    /// <summary>
    /// Register macro resolvers.
    /// </summary>
    public class ProjectManagementResolvers : ResolverDefinition
    {
        /// <summary>
        /// Null until the getter first runs; from then on it holds the built resolver and is never
        /// reset here.
        /// </summary>
        private static MacroResolver mProjectManagementResolver;


        /// <summary>
        /// Project macro resolver.
        /// </summary>
        public static MacroResolver ProjectManagementResolver
        {
            get
            {
                if (mProjectManagementResolver == null)
                {
                    var resolver = MacroResolver.GetInstance();
                    // Each source is a read-only instance of its object type, tied to the name
                    // that macros use.
                    resolver.SetNamedSourceData("ProjectTask", ModuleManager.GetReadOnlyObject("pm.projecttask"));
                    resolver.SetNamedSourceData("Project", ModuleManager.GetReadOnlyObject(ProjectInfo.OBJECT_TYPE));
                    resolver.SetNamedSourceData("ProjectTaskStatus", ModuleManager.GetReadOnlyObject("pm.projecttaskstatus"));
                    // Owner and Assignee are registered with the read-only user object, so
                    // macros can resolve user fields against the user type.
                    resolver.SetNamedSourceData("Owner", ModuleManager.GetReadOnlyObject("cms.user"));
                    resolver.SetNamedSourceData("Assignee", ModuleManager.GetReadOnlyObject("cms.user"));
                    RegisterStringValues(resolver, new[] { "TaskURL", "ProjectTaskDescriptionPlain", "ReminderMessage", "ReminderMessagePlain" });

                    // Assigned only after every source is added, so later calls return the fully
                    // populated resolver without rebuilding it.
                    mProjectManagementResolver = resolver;
                }

                return mProjectManagementResolver;
            }
        }
    }
}

/*
 * Registers the project management module and its object types, then at start-up wires the
 * module's macro resolver and document handlers. Each assembly attribute maps an info class to an
 * object type name. ProjectInfo and ProjectTaskInfo each appear twice, once under a second type
 * name. The module is built with its metadata class, and ClearHashtables empties the caches of its
 * providers.
 */
using CMS;
using CMS.Base;
using CMS.DataEngine;
using CMS.MacroEngine;
using CMS.ProjectManagement;

// Registers the module
[assembly: RegisterModule(typeof(ProjectManagementModule))]
[assembly: RegisterObjectType(typeof(ProjectInfo), ProjectInfo.OBJECT_TYPE)]
[assembly: RegisterObjectType(typeof(ProjectInfo), ProjectInfo.OBJECT_TYPE_GROUP)]
[assembly: RegisterObjectType(typeof(ProjectListInfo), ProjectListInfo.OBJECT_TYPE)]
[assembly: RegisterObjectType(typeof(ProjectTaskInfo), ProjectTaskInfo.OBJECT_TYPE)]
[assembly: RegisterObjectType(typeof(ProjectTaskInfo), ProjectTaskInfo.OBJECT_TYPE_ADHOC)]
[assembly: RegisterObjectType(typeof(ProjectTaskListInfo), ProjectTaskListInfo.OBJECT_TYPE)]
[assembly: RegisterObjectType(typeof(ProjectStatusInfo), ProjectStatusInfo.OBJECT_TYPE)]
[assembly: RegisterObjectType(typeof(ProjectTaskStatusInfo), ProjectTaskStatusInfo.OBJECT_TYPE)]
[assembly: RegisterObjectType(typeof(ProjectTaskPriorityInfo), ProjectTaskPriorityInfo.OBJECT_TYPE)]
[assembly: RegisterObjectType(typeof(ProjectRolePermissionInfo), ProjectRolePermissionInfo.OBJECT_TYPE)]

namespace CMS.ProjectManagement
{
    /// <summary>
    /// Represents the Project management module class.
    /// </summary>
    public class ProjectManagementModule : Module
    {
        #region "Constants"

        internal const string PROJECTMANAGEMENT = "##PROJECTMANAGEMENT##";

        #endregion


        #region "Constructors"

        /// <summary>
        /// Constructor.
        /// </summary>
        public ProjectManagementModule()
            : base(new ProjectManagementModuleMetadata())
        {
        }

        #endregion


        #region "Module methods"

        /// <summary>
        /// Initializes the module.
        /// </summary>
        protected override void OnInit()
        {
            // Base initialization runs first. The resolver is only registered by name here and is
            // built on first access through the lazy callback. The document update handler is
            // hooked last.
            base.OnInit();

            // Register macro data source
            ExtendList<MacroResolverStorage, MacroResolver>
                .With("ProjectManagementResolver")
                .WithLazyInitialization(() => ProjectManagementResolvers.ProjectManagementResolver);

            // Init event handlers
            ProjectManagementHandlers.Init();
        }


        /// <summary>
        /// Clears the hashtables.
        /// </summary>
        /// <param name="logTasks">Indicates whether database changes should be logged</param>
        public override void ClearHashtables(bool logTasks)
        {
            // Base caches are cleared before those of the project, status, priority and task
            // status providers. The same logTasks value is passed to each of them.
            base.ClearHashtables(logTasks);

            // Clear the project management object infos
            ProjectInfoProvider.Clear(logTasks);
            ProjectStatusInfoProvider.Clear(logTasks);
            ProjectTaskPriorityInfoProvider.Clear(logTasks);
            ProjectTaskStatusInfoProvider.Clear(logTasks);
        }

        #endregion
    }
}

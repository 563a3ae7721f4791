using System;
using System.Collections.Generic;
using System.Data;

using CMS.Helpers;
using CMS.GlobalHelper;
using CMS.DataEngine;

namespace CMS.ProjectManagement
{
    /// <summary>
    /// Class holding information about project task priority.
    /// </summary>
    public class ProjectTaskPriorityInfo : AbstractInfo<ProjectTaskPriorityInfo>
    {
        #region "Variables"

        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "pm.projecttaskpriority";

        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(ProjectTaskPriorityInfoProvider), OBJECT_TYPE, "PM.ProjectTaskPriority", "TaskPriorityID", "TaskPriorityLastModified", "TaskPriorityGUID", "TaskPriorityName", "TaskPriorityDisplayName", null, null, null, null)
		{
			ModuleName = "cms.projectmanagement",
			ImportExportSettings =
			{
				IncludeToWebTemplateExport = ObjectRangeEnum.Global,
				IsExportable = true,
				LogExport = true,
				ObjectTreeLocations = new List<ObjectTreeLocation>
					{
						new ObjectTreeLocation("##GLOBAL##", "##SOCIALANDCOMMUNITY##")
					}
			},
			OrderColumn = "TaskPriorityOrder",
			LogSynchronization = SynchronizationTypeEnum.LogSynchronization,
			SynchronizationObjectTreeLocations = new List<ObjectTreeLocation>
				{
					new ObjectTreeLocation("##GLOBAL##", "##SOCIALANDCOMMUNITY##")
				},
			TouchCacheDependencies = true,
			CheckDependenciesOnDelete = true,
			LogEvents = true,
			EnabledColumn = "TaskPriorityEnabled",
			DefaultData = new DefaultDataSettings()
        };

        #endregion


        #region "Properties"

        /// <summary>
        /// Indicates if the task priority is enabled.
        /// </summary>
        public virtual bool TaskPriorityEnabled
        {
            get
            {
                return ValidationHelper.GetBoolean(GetValue("TaskPriorityEnabled"), false);
            }
            set
            {
                SetValue("TaskPriorityEnabled", value);
            }
        }


        /// <summary>
        /// Indicates if the task priority is default.
        /// </summary>
        public virtual bool TaskPriorityDefault
        {
            get
            {
                return ValidationHelper.GetBoolean(GetValue("TaskPriorityDefault"), false);
            }
            set
            {
                SetValue("TaskPriorityDefault", value);
            }
        }


        /// <summary>
        /// Task priority name.
        /// </summary>
        public virtual string TaskPriorityName
        {
            get
            {
                return ValidationHelper.GetString(GetValue("TaskPriorityName"), "");
            }
            set
            {
                SetValue("TaskPriorityName", value);
            }
        }


        /// <summary>
        /// Task priority GUID.
        /// </summary>
        public virtual Guid TaskPriorityGUID
        {
            get
            {
                return ValidationHelper.GetGuid(GetValue("TaskPriorityGUID"), Guid.Empty);
            }
            set
            {
                SetValue("TaskPriorityGUID", value);
            }
        }


        /// <summary>
        /// Task priority display name.
        /// </summary>
        public virtual string TaskPriorityDisplayName
        {
            get
            {
                return ValidationHelper.GetString(GetValue("TaskPriorityDisplayName"), "");
            }
            set
            {
                SetValue("TaskPriorityDisplayName", value);
            }
        }


        /// <summary>
        /// Task priority ID.
        /// </summary>
        public virtual int TaskPriorityID
        {
            get
            {
                return ValidationHelper.GetInteger(GetValue("TaskPriorityID"), 0);
            }
            set
            {
                SetValue("TaskPriorityID", value);
            }
        }


        /// <summary>
        /// Task priority modification time.
        /// </summary>
        public virtual DateTime TaskPriorityLastModified
        {
            get
            {
                return ValidationHelper.GetDateTime(GetValue("TaskPriorityLastModified"), DateTimeHelper.ZERO_TIME);
            }
            set
            {
                SetValue("TaskPriorityLastModified", value);
            }
        }


        /// <summary>
        /// Task priority order.
        /// </summary>
        public virtual int TaskPriorityOrder
        {
            get
            {
                return ValidationHelper.GetInteger(GetValue("TaskPriorityOrder"), 0);
            }
            set
            {
                SetValue("TaskPriorityOrder", value);
            }
        }

        #endregion


        #region "Methods"

        /// <summary>
        /// Loads the default object data.
        /// </summary>
        protected override void LoadDefaultData()
        {
            base.LoadDefaultData();

            // New priorities start enabled and not the default; marking one default is left to the
            // caller.
            TaskPriorityDefault = false;
            TaskPriorityEnabled = true;
		}


        /// <summary>
        /// Deletes the object using appropriate provider.
        /// </summary>
        protected override void DeleteObject()
        {	
			// Deletion goes through the provider so its delete logic runs rather than a direct
			// data deletion.
			ProjectTaskPriorityInfoProvider.DeleteProjectTaskPriorityInfo(this);
        }


        /// <summary>
        /// Updates the object using appropriate provider.
        /// </summary>
        protected override void SetObject()
        {
		    // Saving goes through the provider for the same reason as deletion.
		    ProjectTaskPriorityInfoProvider.SetProjectTaskPriorityInfo(this);
        }


        /// <summary>
        /// Gets permission name.
        /// </summary>
        /// <param name="permission">Permission</param>
        protected override string GetPermissionName(PermissionsEnum permission)
        {
            // Every change to a priority (modify, create, delete, destroy) needs
            // ManageConfiguration; reading keeps the base permission name.
            switch (permission)
            {
                case PermissionsEnum.Modify:
                case PermissionsEnum.Create:
                case PermissionsEnum.Delete:
                case PermissionsEnum.Destroy:
                    return "ManageConfiguration";

                default:
                    return base.GetPermissionName(permission);
            }
        }


        /// <summary>
        /// Constructor for de-serialization.
        /// </summary>
		public ProjectTaskPriorityInfo()
			: base(TYPEINFO)
		{
		}


        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectTaskPriorityInfo"/> class from the given <see cref="DataRow"/>.
        /// </summary>
        /// <param name="dr">DataRow with the object data</param>
        public ProjectTaskPriorityInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }

        #endregion
    }
}

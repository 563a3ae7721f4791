using System;
using System.Data;

using CMS.DataEngine;
using CMS.Helpers;
using CMS.GlobalHelper;
using CMS.Base;

namespace CMS.ProjectManagement
{
    /// <summary>
    /// ProjectTaskStatusInfo data container class.
    /// </summary>
    [Serializable]
    public class ProjectTaskStatusInfo : AbstractInfo<ProjectTaskStatusInfo>
    {
        #region "Variables"

        /// <summary>
        /// The type info.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(ProjectTaskStatusInfoProvider), OBJECT_TYPE, "PM.ProjectTaskStatus", "TaskStatusID", "TaskStatusLastModified", "TaskStatusGUID", "TaskStatusName", "TaskStatusDisplayName", null, null, null, null)
        {
            ModuleName = "cms.projectmanagement",
            ImportExportSettings = { IncludeToWebTemplateExport = ObjectRangeEnum.Global, IsExportable = true, LogExport = true, ObjectTreeLocations = new System.Collections.Generic.List<ObjectTreeLocation> { new ObjectTreeLocation("##GLOBAL##", "##SOCIALANDCOMMUNITY##") } },
            OrderColumn = "TaskStatusOrder",
            LogSynchronization = SynchronizationTypeEnum.LogSynchronization,
            SynchronizationObjectTreeLocations = new System.Collections.Generic.List<ObjectTreeLocation> { new ObjectTreeLocation("##GLOBAL##", "##SOCIALANDCOMMUNITY##") },
            LogEvents = true,
            TouchCacheDependencies = true,
            CheckDependenciesOnDelete = true,
            EnabledColumn = "TaskStatusEnabled",
            DefaultData = new DefaultDataSettings()
        };


        /// <summary>
        /// Object type
        /// </summary>
        public new const string OBJECT_TYPE = "pm.projecttaskstatus";

        #endregion


        #region "Properties"

        /// <summary>
        /// Task status internal name.
        /// </summary>
        [DatabaseField]
        public virtual string TaskStatusName
        {
            // Returns an empty string instead of null when no name is stored.
            get
            {
                return ValidationHelper.GetString(GetValue("TaskStatusName"), String.Empty);
            }
            set
            {
                SetValue("TaskStatusName", value);
            }
        }


        /// <summary>
        /// Date of the last modification of the task status.
        /// </summary>
        [DatabaseField]
        public virtual DateTime TaskStatusLastModified
        {
            get
            {
                // Reads as DateTimeHelper.ZERO_TIME when no value is stored.
                return ValidationHelper.GetDateTime(GetValue("TaskStatusLastModified"), DateTimeHelper.ZERO_TIME);
            }
            set
            {
                SetValue("TaskStatusLastModified", value);
            }
        }


        /// <summary>
        /// Icon to visually identify the task status.
        /// </summary>
        [DatabaseField]
        public virtual string TaskStatusIcon
        {
            get
            {
                return ValidationHelper.GetString(GetValue("TaskStatusIcon"), String.Empty);
            }
            set
            {
                SetValue("TaskStatusIcon", value);
            }
        }


        /// <summary>
        /// Displayed name of the task status.
        /// </summary>
        [DatabaseField]
        public virtual string TaskStatusDisplayName
        {
            get
            {
                return ValidationHelper.GetString(GetValue("TaskStatusDisplayName"), String.Empty);
            }
            set
            {
                SetValue("TaskStatusDisplayName", value);
            }
        }


        /// <summary>
        /// Determines whether the task status is enabled.
        /// </summary>
        [DatabaseField]
        public virtual bool TaskStatusEnabled
        {
            get
            {
                return ValidationHelper.GetBoolean(GetValue("TaskStatusEnabled"), false);
            }
            set
            {
                SetValue("TaskStatusEnabled", value);
            }
        }


        /// <summary>
        /// Task status order.
        /// </summary>
        [DatabaseField]
        public virtual int TaskStatusOrder
        {
            get
            {
                // Items are listed by this value; the provider moves items up and down through the
                // type info's OrderColumn.
                return ValidationHelper.GetInteger(GetValue("TaskStatusOrder"), 0);
            }
            set
            {
                SetValue("TaskStatusOrder", value);
            }
        }


        /// <summary>
        /// Task status GUID.
        /// </summary>
        [DatabaseField]
        public virtual Guid TaskStatusGUID
        {
            get
            {
                return ValidationHelper.GetGuid(GetValue("TaskStatusGUID"), Guid.Empty);
            }
            set
            {
                SetValue("TaskStatusGUID", value);
            }
        }


        /// <summary>
        /// Determines whether the task status means task is finished.
        /// </summary>
        [DatabaseField]
        public virtual bool TaskStatusIsFinished
        {
            get
            {
                return ValidationHelper.GetBoolean(GetValue("TaskStatusIsFinished"), false);
            }
            set
            {
                SetValue("TaskStatusIsFinished", value);
            }
        }


        /// <summary>
        /// Task status color.
        /// </summary>
        [DatabaseField]
        public virtual string TaskStatusColor
        {
            get
            {
                return ValidationHelper.GetString(GetValue("TaskStatusColor"), String.Empty);
            }
            set
            {
                SetValue("TaskStatusColor", value);
            }
        }


        /// <summary>
        /// Task status ID.
        /// </summary>
        [DatabaseField]
        public virtual int TaskStatusID
        {
            get
            {
                // Reads as 0 for an object that has not been saved yet.
                return ValidationHelper.GetInteger(GetValue("TaskStatusID"), 0);
            }
            set
            {
                SetValue("TaskStatusID", value);
            }
        }


        /// <summary>
        /// Determines whether the task status means task has not started yet.
        /// </summary>
        [DatabaseField]
        public virtual bool TaskStatusIsNotStarted
        {
            get
            {
                return ValidationHelper.GetBoolean(GetValue("TaskStatusIsNotStarted"), false);
            }
            set
            {
                SetValue("TaskStatusIsNotStarted", value);
            }
        }

        #endregion


        #region "Methods"

        /// <summary>
        /// Deletes the object using appropriate provider.
        /// </summary>
        protected override void DeleteObject()
        {
            // Sends deletion through the provider, so provider overrides and the dependency checks
            // on delete apply.
            ProjectTaskStatusInfoProvider.DeleteProjectTaskStatusInfo(this);
        }


        /// <summary>
        /// Updates the object using appropriate provider.
        /// </summary>
        protected override void SetObject()
        {
            // Sends saving through the provider, so the license check in SetProjectTaskStatusInfo
            // runs on every save.
            ProjectTaskStatusInfoProvider.SetProjectTaskStatusInfo(this);
        }


        /// <summary>
        /// Returns the permission name converted to match Kentico default mechanism.
        /// </summary>
        /// <param name="permission">Permission as PermissionsEnum</param>
        protected override string GetPermissionName(PermissionsEnum permission)
        {
            // Read, create, modify and delete are all checked against the single
            // ManageConfiguration permission.
            switch (permission)
            {
                case PermissionsEnum.Read:
                case PermissionsEnum.Create:
                case PermissionsEnum.Modify:
                case PermissionsEnum.Delete:
                    return ProjectManagementPermissionType.MANAGE_CONFIGURATION;
            }

            // Any other permission keeps the base mapping.
            return base.GetPermissionName(permission);
        }


        /// <summary>
        /// Loads the default values into the object
        /// </summary>
        protected override void LoadDefaultData()
        {
            // The base defaults load first, so the values below override them.
            base.LoadDefaultData();

            // New statuses start enabled, with order 0, and flagged as neither finished nor not
            // started.
            TaskStatusOrder = 0;
            TaskStatusEnabled = true;
            TaskStatusIsFinished = false;
            TaskStatusIsNotStarted = false;
        }

        #endregion


        #region "Constructors"

        /// <summary>
        /// Creates an empty instance of the <see cref="ProjectTaskStatusInfo"/> class.
        /// </summary>
        public ProjectTaskStatusInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates a new instances of the <see cref="ProjectTaskStatusInfo"/> class from the given <see cref="DataRow"/>.
        /// </summary>
        /// <param name="dr">DataRow with the object data.</param>
        public ProjectTaskStatusInfo(DataRow dr) : base(TYPEINFO, dr)
        {
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Data;

using CMS.Base;
using CMS.DataEngine;
using CMS.EventLog;
using CMS.Helpers;
using CMS.GlobalHelper;
using CMS.Localization;

namespace CMS.ProjectManagement
{
    /// <summary>
    /// Class providing ProjectTaskInfo management.
    /// </summary>
    public class ProjectTaskInfo : AbstractInfo<ProjectTaskInfo>
    {
        #region "Type information"

        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "pm.projecttask";


        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE_ADHOC = "pm.adhoctask";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(ProjectTaskInfoProvider), OBJECT_TYPE, "PM.ProjectTask", "ProjectTaskID", "ProjectTaskLastModified", "ProjectTaskGUID", null, "ProjectTaskDisplayName", null, null, "ProjectTaskProjectID", "pm.project")
        {
            DependsOn = new List<ObjectDependency>()
            {
                new ObjectDependency("ProjectTaskStatusID", "pm.projecttaskstatus", ObjectDependencyEnum.Required),
                new ObjectDependency("ProjectTaskPriorityID", "pm.projecttaskpriority", ObjectDependencyEnum.Required),
                new ObjectDependency("ProjectTaskOwnerID", "cms.user", ObjectDependencyEnum.NotRequired),
                new ObjectDependency("ProjectTaskAssignedToUserID", "cms.user", ObjectDependencyEnum.NotRequired),
                new ObjectDependency("ProjectTaskCreatedByID", "cms.user", ObjectDependencyEnum.NotRequired)
            },
            ModuleName = "cms.projectmanagement",
            AllowRestore = false,
            OrderColumn = "ProjectTaskProjectOrder",
            RegisterAsChildToObjectTypes = new List<string> { "pm.project", "pm.groupproject" },
            HasMetaFiles = true,
            TouchCacheDependencies = true,
            LogSynchronization = SynchronizationTypeEnum.TouchParent,
            TypeCondition = new TypeCondition("ProjectTaskProjectID", "##NOTNULL##"),
            IncludeToSynchronizationParentDataSet = IncludeToParentEnum.None
        };


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO_ADHOCTASK = new ObjectTypeInfo(typeof(ProjectTaskInfoProvider), OBJECT_TYPE_ADHOC, "PM.ProjectTask", "ProjectTaskID", "ProjectTaskLastModified", "ProjectTaskGUID", null, "ProjectTaskDisplayName", null, null, "ProjectTaskAssignedToUserID", "cms.user")
        {
            DependsOn = new List<ObjectDependency>()
            {
                new ObjectDependency("ProjectTaskStatusID", "pm.projecttaskstatus", ObjectDependencyEnum.Required),
                new ObjectDependency("ProjectTaskPriorityID", "pm.projecttaskpriority", ObjectDependencyEnum.Required),
                new ObjectDependency("ProjectTaskOwnerID", "cms.user", ObjectDependencyEnum.NotRequired),
                new ObjectDependency("ProjectTaskCreatedByID", "cms.user", ObjectDependencyEnum.NotRequired)
            },
            ModuleName = "cms.projectmanagement",
            AllowRestore = false,
            OrderColumn = "ProjectTaskUserOrder",
            HasMetaFiles = true,
            TouchCacheDependencies = true,
            LogSynchronization = SynchronizationTypeEnum.TouchParent,
            TypeCondition = new TypeCondition("ProjectTaskProjectID", "##NULL##"),
            IncludeToSynchronizationParentDataSet = IncludeToParentEnum.None
        };     
        #endregion 


        #region "Properties"

        /// <summary>
        /// Gets or sets the value of the ProjectTaskDescription property.
        /// </summary>
        public virtual string ProjectTaskDescription
        {
            get
            {
                return ValidationHelper.GetString(GetValue("ProjectTaskDescription"), "");
            }
            set
            {
                SetValue("ProjectTaskDescription", value);
            }
        }


        /// <summary>
        /// Gets or sets the value of the ProjectTaskPriorityID property.
        /// </summary>
        public virtual int ProjectTaskPriorityID
        {
            get
            {
                return ValidationHelper.GetInteger(GetValue("ProjectTaskPriorityID"), 0);
            }
            set
            {
                SetValue("ProjectTaskPriorityID", value);
            }
        }


        /// <summary>
        /// Gets or sets the value of the ProjectTaskHours property.
        /// </summary>
        public virtual double ProjectTaskHours
        {
            get
            {
                return ValidationHelper.GetDouble(GetValue("ProjectTaskHours"), 0);
            }
            set
            {
                SetValue("ProjectTaskHours", value);
            }
        }


        /// <summary>
        /// Gets or sets the value of the ProjectTaskProgress property.
        /// </summary>
        public virtual int ProjectTaskProgress
        {
            get
            {
                return ValidationHelper.GetInteger(GetValue("ProjectTaskProgress"), 0);
            }
            set
            {
                SetValue("ProjectTaskProgress", value);
            }
        }


        /// <summary>
        /// Gets or sets the value of the ProjectTaskNotificationSent property.
        /// </summary>
        public virtual bool ProjectTaskNotificationSent
        {
            get
            {
                return ValidationHelper.GetBoolean(GetValue("ProjectTaskNotificationSent"), false);
            }
            set
            {
                SetValue("ProjectTaskNotificationSent", value);
            }
        }


        /// <summary>
        /// Gets or sets the value of the ProjectTaskUserOrder property.
        /// </summary>
        public virtual int ProjectTaskUserOrder
        {
            get
            {
                return ValidationHelper.GetInteger(GetValue("ProjectTaskUserOrder"), 0);
            }
            set
            {
                SetValue("ProjectTaskUserOrder", value);
            }
        }


        /// <summary>
        /// Gets or sets the value of the ProjectTaskGUID property.
        /// </summary>
        public virtual Guid ProjectTaskGUID
        {
            get
            {
                return ValidationHelper.GetGuid(GetValue("ProjectTaskGUID"), Guid.Empty);
            }
            set
            {
                SetValue("ProjectTaskGUID", value);
            }
        }


        /// <summary>
        /// Gets or sets the value of the ProjectTaskDisplayName property.
        /// </summary>
        public virtual string ProjectTaskDisplayName
        {
            get
            {
                return ValidationHelper.GetString(GetValue("ProjectTaskDisplayName"), "");
            }
            set
            {
                SetValue("ProjectTaskDisplayName", value);
            }
        }


        /// <summary>
        /// Gets or sets the value of the ProjectTaskOwnerID property.
        /// </summary>
        public virtual int ProjectTaskOwnerID
        {
            get
            {
                return ValidationHelper.GetInteger(GetValue("ProjectTaskOwnerID"), 0);
            }
            set
            {
                // Zero or negative values are stored as null because the owner is an optional user
                // reference; the getter reads null back as 0.
                if (value <= 0)
                {
                    SetValue("ProjectTaskOwnerID", null);
                }
                else
                {
                    SetValue("ProjectTaskOwnerID", value);
                }
            }
        }


        /// <summary>
        /// Gets or sets the value of the ProjectTaskCreatedByID property.
        /// </summary>
        public virtual int ProjectTaskCreatedByID
        {
            get
            {
                return ValidationHelper.GetInteger(GetValue("ProjectTaskCreatedByID"), 0);
            }
            set
            {
                // Zero or negative values are stored as null so the optional creator reference is
                // left empty instead of pointing at user 0.
                if (value <= 0)
                {
                    SetValue("ProjectTaskCreatedByID", null);
                }
                else
                {
                    SetValue("ProjectTaskCreatedByID", value);
                }
            }
        }


        /// <summary>
        /// Gets or sets the value of the ProjectTaskStatusID property.
        /// </summary>
        public virtual int ProjectTaskStatusID
        {
            get
            {
                return ValidationHelper.GetInteger(GetValue("ProjectTaskStatusID"), 0);
            }
            set
            {
                SetValue("ProjectTaskStatusID", value);
            }
        }


        /// <summary>
        /// Gets or sets the value of the ProjectTaskProjectID property.
        /// </summary>
        public virtual int ProjectTaskProjectID
        {
            get
            {
                return ValidationHelper.GetInteger(GetValue("ProjectTaskProjectID"), 0);
            }
            set
            {
                // Null here is what selects the ad-hoc type condition (ProjectTaskProjectID IS
                // NULL), so 0 must never be stored.
                if (value <= 0)
                {
                    SetValue("ProjectTaskProjectID", null);
                }
                else
                {
                    SetValue("ProjectTaskProjectID", value);
                }
            }
        }


        /// <summary>
        /// Gets or sets the value of the ProjectTaskIsPrivate property.
        /// </summary>
        public virtual bool ProjectTaskIsPrivate
        {
            get
            {
                return ValidationHelper.GetBoolean(GetValue("ProjectTaskIsPrivate"), false);
            }
            set
            {
                SetValue("ProjectTaskIsPrivate", value);
            }
        }


        /// <summary>
        /// Gets or sets the value of the ProjectTaskID property.
        /// </summary>
        public virtual int ProjectTaskID
        {
            get
            {
                return ValidationHelper.GetInteger(GetValue("ProjectTaskID"), 0);
            }
            set
            {
                SetValue("ProjectTaskID", value);
            }
        }


        /// <summary>
        /// Gets or sets the value of the ProjectTaskAssignedToUserID property.
        /// </summary>
        public virtual int ProjectTaskAssignedToUserID
        {
            get
            {
                return ValidationHelper.GetInteger(GetValue("ProjectTaskAssignedToUserID"), 0);
            }
            set
            {
                // Stored as null when zero or less; for an ad-hoc task this column is the parent
                // reference.
                if (value <= 0)
                {
                    SetValue("ProjectTaskAssignedToUserID", null);
                }
                else
                {
                    SetValue("ProjectTaskAssignedToUserID", value);
                }
            }
        }


        /// <summary>
        /// Gets or sets the value of the ProjectTaskDeadline property.
        /// </summary>
        public virtual DateTime ProjectTaskDeadline
        {
            get
            {
                return ValidationHelper.GetDateTime(GetValue("ProjectTaskDeadline"), DateTimeHelper.ZERO_TIME);
            }
            set
            {
                // ZERO_TIME is the getter's sentinel for "no deadline", so it is stored as null
                // and reads back as ZERO_TIME.
                if (value == DateTimeHelper.ZERO_TIME)
                {
                    SetValue("ProjectTaskDeadline", null);
                }
                else
                {
                    SetValue("ProjectTaskDeadline", value);
                }
            }
        }


        /// <summary>
        /// Gets or sets the value of the ProjectTaskProjectOrder property.
        /// </summary>
        public virtual int ProjectTaskProjectOrder
        {
            get
            {
                return ValidationHelper.GetInteger(GetValue("ProjectTaskProjectOrder"), 0);
            }
            set
            {
                SetValue("ProjectTaskProjectOrder", value);
            }
        }


        /// <summary>
        /// Gets or sets the value of the ProjectTaskLastModified property.
        /// </summary>
        public virtual DateTime ProjectTaskLastModified
        {
            get
            {
                return ValidationHelper.GetDateTime(GetValue("ProjectTaskLastModified"), DateTimeHelper.ZERO_TIME);
            }
            set
            {
                SetValue("ProjectTaskLastModified", value);
            }
        }

        #endregion
        

        /// <summary>
        /// Type info object that represents this object. This property allows base AbstractInfo to work with two object types. In case of ad-hoc tasks it returns TYPEINFO_ADHOCTASK, in case of subtasks of TYPEINFO.
        /// </summary>
        public override ObjectTypeInfo TypeInfo
        {
            get
            {
                // Any positive project ID makes this a project task; zero means null, and the
                // object then uses the ad-hoc type whose parent is the assigned user.
                if (ProjectTaskProjectID > 0)
                {
                    return TYPEINFO;
                }

                // The type info is chosen per instance from the current data, so changing
                // ProjectTaskProjectID also changes the object type, its parent and its type
                // condition.
                return TYPEINFO_ADHOCTASK;
            }
        }


        #region "Methods"

        /// <summary>
        /// Deletes the object using appropriate provider.
        /// </summary>
        protected override void DeleteObject()
        {
            ProjectTaskInfoProvider.DeleteProjectTaskInfo(this);
        }


        /// <summary>
        /// Updates the object using appropriate provider.
        /// </summary>
        protected override void SetObject()
        {
            // The false argument is passed straight to the provider's SetProjectTaskInfo; its
            // meaning is defined there.
            ProjectTaskInfoProvider.SetProjectTaskInfo(this, false);
        }


        /// <summary>
        /// Returns condition to find object based on it's main values. GUID based query for ad-hoc task, ID-based query for subtask.
        /// </summary>
        protected override WhereCondition GetExistingWhereCondition()
        {
            // Project tasks use the base lookup for existing objects, while ad-hoc tasks are
            // matched only by GUID, because they have no code name and their parent is a user.
            if (ProjectTaskProjectID > 0)
            {
                return base.GetExistingWhereCondition();
            }
            
            // An unset GUID reads as Guid.Empty, so an ad-hoc task without a GUID matches on the
            // empty value.
            return new WhereCondition(TypeInfo.GUIDColumn, QueryOperator.Equals, ProjectTaskGUID);
        }

        #endregion


        #region "Constructors"

        /// <summary>
        /// Constructor - Creates an empty ProjectTaskInfo object.
        /// </summary>
        public ProjectTaskInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Constructor - Creates a new ProjectTaskInfo object from the given DataRow.
        /// </summary>
        /// <param name="dr">DataRow with the object data.</param>
        public ProjectTaskInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }

        #endregion

        protected override void LoadDefaultData()
        {
            base.LoadDefaultData();

            // New tasks start with no progress and no hours, rather than relying on nulls, which
            // the getters would also read as 0.
            ProjectTaskProgress = 0;
            ProjectTaskHours = 0;
        }
    }
}

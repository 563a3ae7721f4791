using System;
using System.Data;
using System.Collections.Generic;

using CMS.DataEngine;
using CMS.Helpers;
using CMS.GlobalHelper;
using CMS.Base;
using CMS.Membership;
using CMS.SiteProvider;

namespace CMS.ProjectManagement
{
    /// <summary>
    /// Data container class for <see cref="ProjectInfo"/>.
    /// </summary>
    [Serializable]
    public class ProjectInfo : AbstractInfo<ProjectInfo>, IProjectInfo
    {
        #region "Type information"

        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "pm.project";


        /// <summary>
        /// Object type for group projects.
        /// </summary>
        public const string OBJECT_TYPE_GROUP = "pm.groupproject";


        /// <summary>
        /// Object type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(ProjectInfoProvider), OBJECT_TYPE, "PM.Project", "ProjectID", "ProjectLastModified", "ProjectGUID", "ProjectName", "ProjectDisplayName", null, "ProjectSiteID", "ProjectGroupID", null)
        {
            TypeCondition = new TypeCondition("ProjectGroupID", "##NULL##"),
            ModuleName = "cms.projectmanagement",
            DependsOn = new List<ObjectDependency>
            {
                new ObjectDependency("ProjectNodeID", "cms.node", ObjectDependencyEnum.Required),
                new ObjectDependency("ProjectOwner", "cms.user", ObjectDependencyEnum.Required),
                new ObjectDependency("ProjectStatusID", "pm.projectstatus", ObjectDependencyEnum.NotRequired),
                new ObjectDependency("ProjectCreatedByID", "cms.user", ObjectDependencyEnum.Required),
            },
            AllowRestore = false,
            GroupIDColumn = "ProjectGroupID",
            ImportExportSettings =
            {
                AllowSingleExport = false,
                IsExportable = true,
                LogExport = true,
                ObjectTreeLocations = new List<ObjectTreeLocation>()
                {
                    new ObjectTreeLocation("##SITE##", "##SOCIALANDCOMMUNITY##"),
                }
            },
            HasMetaFiles = true,
            LogEvents = true,
            TouchCacheDependencies = true,
            IncludeToSynchronizationParentDataSet = IncludeToParentEnum.None,
            LogSynchronization = SynchronizationTypeEnum.None,
        };


        /// <summary>
        /// Object group type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFOGROUP = new ObjectTypeInfo(typeof(ProjectInfoProvider), OBJECT_TYPE_GROUP, "PM.Project", "ProjectID", "ProjectLastModified", "ProjectGUID", "ProjectName", "ProjectDisplayName", null, "ProjectSiteID", "ProjectGroupID", "community.group")
        {
            TypeCondition = new TypeCondition("ProjectGroupID", "##NOTNULL##"),
            DependsOn = new List<ObjectDependency>
            {
                new ObjectDependency("ProjectNodeID", "cms.node", ObjectDependencyEnum.Required),
                new ObjectDependency("ProjectOwner", "cms.user", ObjectDependencyEnum.Required),
                new ObjectDependency("ProjectStatusID", "pm.projectstatus", ObjectDependencyEnum.NotRequired),
                new ObjectDependency("ProjectCreatedByID", "cms.user", ObjectDependencyEnum.Required),
            },
            OriginalTypeInfo = TYPEINFO,
            ModuleName = "cms.projectmanagement",
            AllowRestore = false,
            GroupIDColumn = "ProjectGroupID",
            ImportExportSettings =
            {
                AllowSingleExport = false,
                LogExport = true,
            },
            HasMetaFiles = true,
            LogEvents = true,
            TouchCacheDependencies = true,
            IncludeToSynchronizationParentDataSet = IncludeToParentEnum.None,
            LogSynchronization = SynchronizationTypeEnum.None,
        };
        #endregion


        #region "Properties"

        /// <summary>
        /// Project ID.
        /// </summary>
        public virtual int ProjectID
        {
            get
            {
                // A missing or unreadable value reads as 0, meaning the project has not been saved
                // yet.
                return ValidationHelper.GetInteger(GetValue("ProjectID"), 0);
            }
            set
            {
                SetValue("ProjectID", value);
            }
        }


        /// <summary>
        /// Project description.
        /// </summary>
        public virtual string ProjectDescription
        {
            get
            {
                return ValidationHelper.GetString(GetValue("ProjectDescription"), "");
            }
            set
            {
                SetValue("ProjectDescription", value);
            }
        }


        /// <summary>
        /// Project start date.
        /// </summary>
        public virtual DateTime ProjectStartDate
        {
            get
            {
                // An empty database value reads as ZERO_TIME, and writing ZERO_TIME stores null,
                // so the two round-trip as "no start date".
                return ValidationHelper.GetDateTime(GetValue("ProjectStartDate"), DateTimeHelper.ZERO_TIME);
            }
            set
            {
                if (value == DateTimeHelper.ZERO_TIME)
                {
                    SetValue("ProjectStartDate", null);
                }
                else
                {
                    SetValue("ProjectStartDate", value);
                }
            }
        }


        /// <summary>
        /// Project owner ID.
        /// </summary>
        public virtual int ProjectOwner
        {
            get
            {
                return ValidationHelper.GetInteger(GetValue("ProjectOwner"), 0);
            }
            set
            {
                // Zero or negative values are stored as null so the required user reference is
                // never saved as an invalid ID.
                if (value <= 0)
                {
                    SetValue("ProjectOwner", null);
                }
                else
                {
                    SetValue("ProjectOwner", value);
                }
            }
        }


        /// <summary>
        /// ID of user created project.
        /// </summary>
        public virtual int ProjectCreatedByID
        {
            get
            {
                return ValidationHelper.GetInteger(GetValue("ProjectCreatedByID"), 0);
            }
            set
            {
                if (value <= 0)
                {
                    SetValue("ProjectCreatedByID", null);
                }
                else
                {
                    SetValue("ProjectCreatedByID", value);
                }
            }
        }


        /// <summary>
        /// Project code name.
        /// </summary>
        public virtual string ProjectName
        {
            get
            {
                return ValidationHelper.GetString(GetValue("ProjectName"), "");
            }
            set
            {
                SetValue("ProjectName", value);
            }
        }


        /// <summary>
        /// Project GUID.
        /// </summary>
        public virtual Guid ProjectGUID
        {
            get
            {
                return ValidationHelper.GetGuid(GetValue("ProjectGUID"), Guid.Empty);
            }
            set
            {
                SetValue("ProjectGUID", value);
            }
        }


        /// <summary>
        /// ID of site which project belongs to. If 0, belongs to all sites.
        /// </summary>
        public virtual int ProjectSiteID
        {
            get
            {
                return ValidationHelper.GetInteger(GetValue("ProjectSiteID"), 0);
            }
            set
            {
                // Written as given, so 0 is stored as 0 rather than null, unlike the owner and
                // group IDs.
                SetValue("ProjectSiteID", value);
            }
        }


        /// <summary>
        /// If true, project tasks can be ordered (depends on project settings).
        /// </summary>
        public virtual bool ProjectAllowOrdering
        {
            get
            {
                return ValidationHelper.GetBoolean(GetValue("ProjectAllowOrdering"), false);
            }
            set
            {
                SetValue("ProjectAllowOrdering", value);
            }
        }


        /// <summary>
        /// Project deadline.
        /// </summary>
        public virtual DateTime ProjectDeadline
        {
            get
            {
                return ValidationHelper.GetDateTime(GetValue("ProjectDeadline"), DateTimeHelper.ZERO_TIME);
            }
            set
            {
                if (value == DateTimeHelper.ZERO_TIME)
                {
                    SetValue("ProjectDeadline", null);
                }
                else
                {
                    SetValue("ProjectDeadline", value);
                }
            }
        }


        /// <summary>
        /// Status ID.
        /// </summary>
        public virtual int ProjectStatusID
        {
            get
            {
                return ValidationHelper.GetInteger(GetValue("ProjectStatusID"), 0);
            }
            set
            {
                // Stored as given even when 0; the status dependency is optional.
                SetValue("ProjectStatusID", value);
            }
        }


        /// <summary>
        /// Id of group which project belongs to. If 0, project is not in group context.
        /// </summary>
        public virtual int ProjectGroupID
        {
            get
            {
                return ValidationHelper.GetInteger(GetValue("ProjectGroupID"), 0);
            }
            set
            {
                // Null here is what the type condition checks: a null group ID makes the project a
                // site project, and any positive ID makes it a group project.
                if (value <= 0)
                {
                    SetValue("ProjectGroupID", null);
                }
                else
                {
                    SetValue("ProjectGroupID", value);
                }
            }
        }


        /// <summary>
        /// Time when project was last modified.
        /// </summary>
        public virtual DateTime ProjectLastModified
        {
            get
            {
                return ValidationHelper.GetDateTime(GetValue("ProjectLastModified"), DateTimeHelper.ZERO_TIME);
            }
            set
            {
                SetValue("ProjectLastModified", value);
            }
        }


        /// <summary>
        /// Id of node which project represents.
        /// </summary>
        public virtual int ProjectNodeID
        {
            get
            {
                return ValidationHelper.GetInteger(GetValue("ProjectNodeID"), 0);
            }
            set
            {
                if (value <= 0)
                {
                    SetValue("ProjectNodeID", null);
                }
                else
                {
                    SetValue("ProjectNodeID", value);
                }
            }
        }


        /// <summary>
        /// Project display name.
        /// </summary>
        public virtual string ProjectDisplayName
        {
            get
            {
                return ValidationHelper.GetString(GetValue("ProjectDisplayName"), "");
            }
            set
            {
                SetValue("ProjectDisplayName", value);
            }
        }


        /// <summary>
        /// ProjectAccess.
        /// </summary>
        public virtual int ProjectAccess
        {
            get
            {
                // With no stored value, the packed access code defaults to 4444, one digit per
                // permission.
                return ValidationHelper.GetInteger(GetValue("ProjectAccess"), 4444);
            }
            set
            {
                SetValue("ProjectAccess", value);
            }
        }
        
        
        /// <summary>
        /// Allow read.
        /// </summary>
        public virtual SecurityAccessEnum AllowRead
        {
            get
            {
                // Read, create, modify and delete use positions 4, 3, 2 and 1 of the packed
                // ProjectAccess value; setting one rewrites only its own position.
                return SecurityHelper.GetSecurityAccessEnum(ProjectAccess, 4);
            }
            set
            {
                ProjectAccess = SecurityHelper.SetSecurityAccessEnum(ProjectAccess, value, 4);
            }
        }


        /// <summary>
        /// Allow create.
        /// </summary>
        public virtual SecurityAccessEnum AllowCreate
        {
            get
            {
                return SecurityHelper.GetSecurityAccessEnum(ProjectAccess, 3);
            }
            set
            {
                ProjectAccess = SecurityHelper.SetSecurityAccessEnum(ProjectAccess, value, 3);
            }
        }


        /// <summary>
        /// Allow modify.
        /// </summary>
        public virtual SecurityAccessEnum AllowModify
        {
            get
            {
                return SecurityHelper.GetSecurityAccessEnum(ProjectAccess, 2);
            }
            set
            {
                ProjectAccess = SecurityHelper.SetSecurityAccessEnum(ProjectAccess, value, 2);
            }
        }


        /// <summary>
        /// Allow delete.
        /// </summary>
        public virtual SecurityAccessEnum AllowDelete
        {
            get
            {
                return SecurityHelper.GetSecurityAccessEnum(ProjectAccess, 1);
            }
            set
            {
                ProjectAccess = SecurityHelper.SetSecurityAccessEnum(ProjectAccess, value, 1);
            }
        }


        /// <summary>
        /// ObjectTypeInfo object.
        /// </summary>
        public override ObjectTypeInfo TypeInfo
        {
            get
            {
                // The type info is chosen per instance, so changing ProjectGroupID between 0 and a
                // positive value switches the object between the site and group project types.
                return (ProjectGroupID == 0) ? TYPEINFO : TYPEINFOGROUP;
            }
        }

        #endregion


        #region "Methods"

        /// <summary>
        /// Deletes the object using appropriate provider.
        /// </summary>
        protected override void DeleteObject()
        {
            ProjectInfoProvider.DeleteProjectInfo(this);
        }


        /// <summary>
        /// Updates the object using appropriate provider.
        /// </summary>
        protected override void SetObject()
        {
            ProjectInfoProvider.SetProjectInfo(this);
        }


        /// <summary>
        /// Creates an empty project management project.
        /// </summary>
        public ProjectInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates a project management project from the given DataRow.
        /// </summary>
        /// <param name="dr">DataRow with the project data</param>
        public ProjectInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// Loads the default values provided by the object type.
        /// </summary>
        protected override void LoadDefaultData()
        {
            base.LoadDefaultData();
            // New projects start with access 0 rather than the 4444 read default, and with task
            // ordering on.
            ProjectAccess = 0;
            ProjectAllowOrdering = true;
        }


        /// <summary>
        /// Gets the permission representation of the given permission enum item.
        /// </summary>
        protected override string GetPermissionName(PermissionsEnum permission)
        {
            switch (permission)
            {
                // Every write-like permission maps to the single Manage permission of the module.
                case PermissionsEnum.Create:
                case PermissionsEnum.Delete:
                case PermissionsEnum.Modify:
                case PermissionsEnum.Destroy:
                    return "Manage";

                default:
                    return base.GetPermissionName(permission);
            }
        }


        /// <summary>
        /// Checks whether the specified user can perform the specified action. When the user does not have sufficient permissions, throws a <see cref="PermissionCheckException"/>.
        /// </summary>
        /// <param name="permission">Required permission</param>
        /// <param name="siteName">Site name</param>
        /// <param name="user">User to be checked (if null, authenticated user is mapped)</param>
        /// <param name="exceptionOnFailure">Throw a <see cref="PermissionCheckException"/> when the user does not have sufficient permissions</param>
        /// <returns>True if the user has sufficient permissions, otherwise depending on the exceptionOnFailure value, returns false or throws an exception</returns>
        /// <exception cref="PermissionCheckException">User does not have sufficient permissions and the exceptionOnFailure value was true.</exception>
        protected override bool CheckPermissionsInternal(PermissionsEnum permission, string siteName, IUserInfo user, bool exceptionOnFailure)
        {
            // For projects in global context call default
            if (ProjectGroupID == 0)
            {
                // Site projects use the standard module permission check; only group projects take
                // the group rules below.
                return base.CheckPermissionsInternal(permission, siteName, user, exceptionOnFailure);
            }

            bool exists = false;

            // Get current user
            UserInfo currentUser = (UserInfo)user ?? MembershipContext.AuthenticatedUser;

            // Check group permissions
            bool isAuthorizedModule = currentUser.IsGroupAdministrator(ProjectGroupID);

            switch (permission)
            {
                case PermissionsEnum.Read:
                    exists = isAuthorizedModule || currentUser.IsAuthorizedPerResource("cms.groups", "Read");
                    if (!exists && exceptionOnFailure)
                    {
                        // The exception names the groups module and permission that failed, not
                        // the project one.
                        throw new PermissionCheckException("cms.groups", "Read", siteName);
                    }
                    break;

                // Check module permissions for modify, delete and manage
                case PermissionsEnum.Create:
                case PermissionsEnum.Modify:
                case PermissionsEnum.Delete:
                    // Create, modify and delete share the groups Manage permission, matching the
                    // mapping in GetPermissionName.
                    exists = isAuthorizedModule || currentUser.IsAuthorizedPerResource("cms.groups", "Manage");
                    if (!exists && exceptionOnFailure)
                    {
                        throw new PermissionCheckException("cms.groups", "Manage", siteName);
                    }
                    break;

                // Default check
                default:
                    // Destroy and any other permission fall back to the standard check even for
                    // group projects.
                    return base.CheckPermissionsInternal(permission, siteName, user, exceptionOnFailure);
            }

            return exists;
        }


        /// <summary>
        /// Inserts the object as a clone to the database.
        /// </summary>
        /// <param name="settings">Cloning settings</param>
        /// <param name="result">Cloning results</param>
        /// <param name="originalObject">Original object from which it is cloned</param>
        protected override void InsertAsCloneInternal(CloneSettings settings, CloneResult result, BaseInfo originalObject)
        {
            // Ignore the project role permissions binding
            settings.ExcludedBindingTypes.Add("pm.projectrolepermission");
            // The exclusion must be added before the insert, so the default cloning skips the role
            // permission bindings; the postprocessing step clones them with remapped roles.
            Insert();
        }


        /// <summary>
        /// Inserts the object as a clone to the database.
        /// </summary>
        /// <param name="settings">Cloning settings</param>
        /// <param name="result">Cloning results</param>
        /// <param name="originalObject">Original object from which it is cloned</param>
        protected override void InsertAsClonePostprocessing(CloneSettings settings, CloneResult result, BaseInfo originalObject)
        {
            if (settings.IncludeBindings)
            {
                // Obtain the inner permissions to clone them as well
                var ds = ProjectRolePermissionInfoProvider.GetRelationships("ProjectID = " + originalObject.Generalized.ObjectID);
                if (!DataHelper.DataSourceIsEmpty(ds))
                {
                    // ParentID is pointed at the new project while its permissions are cloned,
                    // then restored so later cloning steps see the caller's parent.
                    var curParentId = settings.ParentID;
                    settings.ParentID = ProjectID;

                    // Pre-process the groups
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        var permission = new ProjectRolePermissionInfo(dr);
                        var newRoleID = settings.Translations.GetNewID("cms.grouprole", permission.RoleID, null, 0, null, null, null);
                        // When the group role was not cloned, no new ID exists and the permission
                        // keeps the original role ID.
                        if (newRoleID > 0)
                        {
                            permission.RoleID = newRoleID;
                        }

                        permission.Generalized.InsertAsClone(settings, result);
                    }

                    settings.ParentID = curParentId;
                }
            }
        }

        #endregion
    }
}

/*
 * Holds one binding row that grants a role a permission on a project, with ProjectID, RoleID and
 * PermissionID read and written through the object's value store. TYPEINFO names ProjectID as the
 * parent link to pm.project and marks the role and permission columns as binding dependencies. It
 * also registers the binding on pm.project and pm.groupproject and turns off synchronization
 * logging. Saving and deleting are handed to ProjectRolePermissionInfoProvider, which treats the
 * three IDs together as the row's key.
 */
using System;
using System.Data;
using System.Collections.Generic;

using CMS.Helpers;
using CMS.GlobalHelper;
using CMS.DataEngine;

namespace CMS.ProjectManagement
{
    /// <summary>
    /// ProjectRolePermissionInfo data container class.
    /// </summary>
    public class ProjectRolePermissionInfo : AbstractInfo<ProjectRolePermissionInfo>
    {
        #region "Type information"

        /// <summary>
        /// Object type.
        /// </summary>
        public new const string OBJECT_TYPE = "pm.projectrolepermission";


        /// <summary>
        /// Type information. 
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(ProjectRolePermissionInfoProvider), OBJECT_TYPE, "PM.ProjectRolePermission", null, null, null, null, null, null, null, "ProjectID", "pm.project")
        {
            DependsOn = new List<ObjectDependency>()
                        {
                            new ObjectDependency("RoleID", "cms.role", ObjectDependencyEnum.Binding),
                            new ObjectDependency("PermissionID", "cms.permission", ObjectDependencyEnum.Binding)
                        },
            ModuleName = "cms.projectmanagement",
            RegisterAsBindingToObjectTypes = new List<string>()
            {
                "pm.project",
                "pm.groupproject"
            },
            IncludeToSynchronizationParentDataSet = IncludeToParentEnum.None,
            LogSynchronization = SynchronizationTypeEnum.None
        };


        #endregion


        #region "Properties"

        /// <summary>
        /// Role ID.
        /// </summary>
        public virtual int RoleID
        {
            get
            {
                // A missing or non-numeric value reads as 0, which the provider treats as unset
                // when saving or deleting.
                return ValidationHelper.GetInteger(GetValue("RoleID"), 0);
            }
            set
            {
                SetValue("RoleID", value);
            }
        }


        /// <summary>
        /// ProjectID.
        /// </summary>
        public virtual int ProjectID
        {
            get
            {
                // This is the parent ID named in TYPEINFO, and it must be positive before the
                // provider will insert or delete the row.
                return ValidationHelper.GetInteger(GetValue("ProjectID"), 0);
            }
            set
            {
                SetValue("ProjectID", value);
            }
        }


        /// <summary>
        /// Permission ID.
        /// </summary>
        public virtual int PermissionID
        {
            get
            {
                return ValidationHelper.GetInteger(GetValue("PermissionID"), 0);
            }
            set
            {
                SetValue("PermissionID", value);
            }
        }

        #endregion


        #region "Methods"

        /// <summary>
        /// Deletes the object using appropriate provider.
        /// </summary>
        protected override void DeleteObject()
        {
            // The provider runs its delete query only when all three IDs are positive; otherwise
            // the call does nothing.
            ProjectRolePermissionInfoProvider.DeleteProjectRolePermissionInfo(this);
        }


        /// <summary>
        /// Updates the object using appropriate provider.
        /// </summary>
        protected override void SetObject()
        {
            // The provider throws if any ID is 0 or less, and returns without writing when a row
            // with the same three IDs already exists, so saving inserts but never updates.
            ProjectRolePermissionInfoProvider.SetProjectRolePermissionInfo(this);
        }

        #endregion


        #region "Constructors"

        /// <summary>
        /// Constructor for de-serialization
        /// </summary>
        public ProjectRolePermissionInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Constructor - Creates an empty ProjectRolePermissionInfo object from the DataRow.
        /// </summary>
        /// <param name="dr">DataRow with the object data.</param>
        public ProjectRolePermissionInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }

        #endregion
    }
}

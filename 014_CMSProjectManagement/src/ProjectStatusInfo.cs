using System;
using System.Collections.Generic;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.Helpers;
using CMS.GlobalHelper;
using CMS.LicenseProvider;
using CMS.ProjectManagement;
using CMS.SiteProvider;

[assembly: RegisterObjectType(typeof(ProjectStatusInfo), ProjectStatusInfo.OBJECT_TYPE)]

namespace CMS.ProjectManagement
{
    /// <summary>
    /// Data container class for <see cref="ProjectStatusInfo"/>.
    /// </summary>
    public class ProjectStatusInfo : AbstractInfo<ProjectStatusInfo>
    {
        #region "Type information"

        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "pm.projectstatus";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(ProjectStatusInfoProvider), OBJECT_TYPE, "PM.ProjectStatus", "StatusID", "StatusLastModified", "StatusGUID", "StatusName", "StatusDisplayName", null, null, null, null)
        {
            ModuleName = "cms.projectmanagement",
            ImportExportSettings =
            {
				IncludeToWebTemplateExport = ObjectRangeEnum.Common,
                IsExportable = true,
                LogExport = true,
                ObjectTreeLocations = new List<ObjectTreeLocation>
                {
                    new ObjectTreeLocation("##GLOBAL##", "##SOCIALANDCOMMUNITY##")
                },
            },
            OrderColumn = "StatusOrder",
            LogSynchronization = SynchronizationTypeEnum.LogSynchronization,
            SynchronizationObjectTreeLocations = new List<ObjectTreeLocation>
            {
                new ObjectTreeLocation("##GLOBAL##", "##SOCIALANDCOMMUNITY##")
            },
            LogEvents = true,
            TouchCacheDependencies = true,
            CheckDependenciesOnDelete = true,
            EnabledColumn = "StatusEnabled",
            DefaultData = new DefaultDataSettings()
        };

        #endregion


        #region "Properties"

        /// <summary>
        /// Gets or sets the value of the StatusOrder property.
        /// </summary>
        public virtual int StatusOrder
        {
            get
            {
                // A missing or non-numeric value reads as 0, so a new status and an unset one
                // share position 0 until the ordering logic renumbers them.
                return ValidationHelper.GetInteger(GetValue("StatusOrder"), 0);
            }
            set
            {
                SetValue("StatusOrder", value);
            }
        }


        /// <summary>
        /// Gets or sets the value of the StatusIsNotStarted property.
        /// </summary>
        public virtual bool StatusIsNotStarted
        {
            get
            {
                // Reads false when the column is null, so a status is treated as started unless
                // this flag was stored explicitly.
                return ValidationHelper.GetBoolean(GetValue("StatusIsNotStarted"), false);
            }
            set
            {
                SetValue("StatusIsNotStarted", value);
            }
        }


        /// <summary>
        /// Gets or sets the value of the StatusIsFinished property.
        /// </summary>
        public virtual bool StatusIsFinished
        {
            get
            {
                // Reads false when the column is null, so a status is treated as unfinished unless
                // this flag was stored explicitly.
                return ValidationHelper.GetBoolean(GetValue("StatusIsFinished"), false);
            }
            set
            {
                SetValue("StatusIsFinished", value);
            }
        }


        /// <summary>
        /// Gets or sets the value of the StatusGUID property.
        /// </summary>
        public virtual Guid StatusGUID
        {
            get
            {
                return ValidationHelper.GetGuid(GetValue("StatusGUID"), Guid.Empty);
            }
            set
            {
                SetValue("StatusGUID", value);
            }
        }


        /// <summary>
        /// Gets or sets the value of the StatusColor property.
        /// </summary>
        public virtual string StatusColor
        {
            get
            {
                return ValidationHelper.GetString(GetValue("StatusColor"), "");
            }
            set
            {
                SetValue("StatusColor", value);
            }
        }


        /// <summary>
        /// Gets or sets the value of the StatusEnabled property.
        /// </summary>
        public virtual bool StatusEnabled
        {
            get
            {
                // Null reads as disabled here, while LoadDefaultData sets new objects to enabled;
                // rows loaded without this column therefore look disabled.
                return ValidationHelper.GetBoolean(GetValue("StatusEnabled"), false);
            }
            set
            {
                SetValue("StatusEnabled", value);
            }
        }


        /// <summary>
        /// Gets or sets the value of the StatusIcon property.
        /// </summary>
        public virtual string StatusIcon
        {
            get
            {
                return ValidationHelper.GetString(GetValue("StatusIcon"), "");
            }
            set
            {
                SetValue("StatusIcon", value);
            }
        }


        /// <summary>
        /// Gets or sets the value of the StatusName property.
        /// </summary>
        public virtual string StatusName
        {
            get
            {
                return ValidationHelper.GetString(GetValue("StatusName"), "");
            }
            set
            {
                SetValue("StatusName", value);
            }
        }


        /// <summary>
        /// Gets or sets the value of the StatusDisplayName property.
        /// </summary>
        public virtual string StatusDisplayName
        {
            get
            {
                return ValidationHelper.GetString(GetValue("StatusDisplayName"), "");
            }
            set
            {
                SetValue("StatusDisplayName", value);
            }
        }


        /// <summary>
        /// Gets or sets the value of the StatusLastModified property.
        /// </summary>
        public virtual DateTime StatusLastModified
        {
            get
            {
                // Null maps to DateTimeHelper.ZERO_TIME rather than throwing, so callers must test
                // for that sentinel instead of null.
                return ValidationHelper.GetDateTime(GetValue("StatusLastModified"), DateTimeHelper.ZERO_TIME);
            }
            set
            {
                SetValue("StatusLastModified", value);
            }
        }


        /// <summary>
        /// Gets or sets the value of the StatusID property.
        /// </summary>
        public virtual int StatusID
        {
            get
            {
                return ValidationHelper.GetInteger(GetValue("StatusID"), 0);
            }
            set
            {
                SetValue("StatusID", value);
            }
        }

        #endregion


        #region "Methods"

         /// <summary>
        /// Deletes the object using appropriate provider.
        /// </summary>
        protected override void DeleteObject()
        {
            // Deletion goes through the provider so its hooks and the dependency check declared in
            // TYPEINFO run, rather than a direct data call.
            ProjectStatusInfoProvider.DeleteProjectStatusInfo(this);
        }


        /// <summary>
        /// Updates the object using appropriate provider.
        /// </summary>
        protected override void SetObject()
        {
            // Saving goes through the provider so the licence check in SetProjectStatusInfo runs
            // before the data is written.
            ProjectStatusInfoProvider.SetProjectStatusInfo(this);
        }

		
		/// <summary>
        /// Returns the name of the permission required by the given action.
        /// </summary>
        /// <param name="permission">The action to get the permission for</param>
        protected override string GetPermissionName(PermissionsEnum permission)
        {
            // Every basic action on statuses, including reading, maps to one configuration
            // permission; any other action falls through to the base mapping.
            switch (permission)
            {
                case PermissionsEnum.Read:
                case PermissionsEnum.Create:
                case PermissionsEnum.Modify:
                case PermissionsEnum.Delete:
                    return "ManageConfiguration";
            }
            return base.GetPermissionName(permission);
        }
        
        #endregion


        #region "Constructors"

        /// <summary>
        /// Constructor - Creates an empty ProjectStatusInfo object.
        /// </summary>
        public ProjectStatusInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Constructor - Creates a new ProjectStatusInfo object from the given DataRow.
        /// </summary>
        /// <param name="dr">DataRow with the object data.</param>
        public ProjectStatusInfo(DataRow dr) : base(TYPEINFO, dr)
        {
        }

        #endregion


        #region Default data

        /// <summary>
        /// Loads the default values.
        /// </summary>
        protected override void LoadDefaultData()
        {
            base.LoadDefaultData();

            // New statuses start at order 0 and enabled, so a fresh status is listed immediately,
            // and neither flag marks it as a start or end state.
            StatusOrder = 0;
            StatusEnabled = true;
            StatusIsFinished = false;
            StatusIsNotStarted = false;
        }

        #endregion
    }
}

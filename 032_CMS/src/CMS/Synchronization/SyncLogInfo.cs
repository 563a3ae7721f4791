using System;
using System.Data;
using System.Collections.Generic;

using CMS.Base;
using CMS.DataEngine;
using CMS.Helpers;


namespace CMS.Synchronization
{
    /// <summary>
    /// Staging synchronization log data container class.
    /// </summary>
    [Serializable]
    public class SyncLogInfo : AbstractInfo<SyncLogInfo>
    {
        #region "Type information"

        /// <summary>
        /// Object type.
        /// </summary>
        public new const string OBJECT_TYPE = "staging.synclog";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(SyncLogInfoProvider), OBJECT_TYPE, "Staging.SyncLog", "SyncLogID", null, null, null, null, null, null, "SyncLogTaskID", "staging.task")
        {
            DependsOn = new List<ObjectDependency>() 
            {
                new ObjectDependency("SyncLogServerID", "staging.server", ObjectDependencyEnum.Required) 
            },
            TouchCacheDependencies = true,
            SupportsVersioning = false,
            IsBinding = true,
            LogIntegration = false,
            AllowRestore = false,
            ModuleName = "cms.staging",
        };
        #endregion


        #region "Properties"

        /// <summary>
        /// Status date and time.
        /// </summary>
        public virtual DateTime SyncLogTime
        {
            get
            {
                // A record with no stored time returns DateTimeHelper.ZERO_TIME instead of
                // failing.
                return GetDateTimeValue("SyncLogTime", DateTimeHelper.ZERO_TIME);
            }
            set
            {
                SetValue("SyncLogTime", value);
            }
        }
        
        
        /// <summary>
        /// SyncLog ID.
        /// </summary>
        public virtual int SyncLogID
        {
            get
            {
                // 0 is returned when the ID is not set, which is also what an unsaved record
                // holds.
                return GetIntegerValue("SyncLogID", 0);
            }
            set
            {
                SetValue("SyncLogID", value);
            }
        }
        
        
        /// <summary>
        /// Target server ID.
        /// </summary>
        public virtual int SyncLogServerID
        {
            get
            {
                // 0 when no server is set; the type info marks this server reference as required.
                return GetIntegerValue("SyncLogServerID", 0);
            }
            set
            {
                SetValue("SyncLogServerID", value);
            }
        }
        
        
        /// <summary>
        /// Synchronization error.
        /// </summary>
        public virtual string SyncLogError
        {
            get
            {
                // An unset error reads as an empty string, never null.
                return GetStringValue("SyncLogError", "");
            }
            set
            {
                SetValue("SyncLogError", value);
            }
        }
        
        
        /// <summary>
        /// Synchronization task ID.
        /// </summary>
        public virtual int SyncLogTaskID
        {
            get
            {
                // 0 when no task is set; the type info names this column as the link to the
                // "staging.task" parent.
                return GetIntegerValue("SyncLogTaskID", 0);
            }
            set
            {
                SetValue("SyncLogTaskID", value);
            }
        }
        #endregion


        /// <summary>
        /// Deletes the object using appropriate provider.
        /// </summary>
        protected override void DeleteObject()
        {
            SyncLogInfoProvider.DeleteSyncLogInfo(this);
        }


        /// <summary>
        /// Updates the object using appropriate provider.
        /// </summary>
        protected override void SetObject()
        {
            SyncLogInfoProvider.SetSyncLogInfo(this);
        }


        /// <summary>
        /// Ensures object specific authorization checks.
        /// If <paramref name="exceptionOnFailure"/> argument is set to true, throws <see cref="PermissionCheckException"/> when checking has failed.
        /// Otherwise returns true/false.
        /// </summary>
        /// <param name="permission">Permission to check</param>
        /// <param name="siteName">Site name for the check</param>
        /// <param name="userInfo">User to check</param>
        /// <param name="exceptionOnFailure">If true, exception is thrown inside method when check failes, otherwise false is just returned </param>
        protected override bool CheckPermissionsInternal(PermissionsEnum permission, string siteName, IUserInfo userInfo, bool exceptionOnFailure)
        {
            // Any permission not listed below leaves this false, so the decision goes to the base
            // check alone.
            var result = false;

            switch (permission)
            {
                // Check 'ManageAllTasks' permission
                case PermissionsEnum.Create:
                case PermissionsEnum.Delete:
                case PermissionsEnum.Modify:
                case PermissionsEnum.Read:
                    // Create, Delete, Modify and Read all need the same 'ManageAllTasks'
                    // permission of the module named in the type info; no exception is thrown here
                    // when it is missing.
                    result = userInfo.IsAuthorizedPerResource(TypeInfo.ModuleName, "ManageAllTasks", siteName, false);
                    break;
            }

            // The base check runs only when 'ManageAllTasks' did not grant access, and only that
            // call can throw when exceptionOnFailure is true.
            return result || base.CheckPermissionsInternal(permission, siteName, userInfo, exceptionOnFailure);
        }


        #region "Constructors"

        /// <summary>
        /// Constructor.
        /// </summary>
        public SyncLogInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Constructor - Creates a SyncLogInfo structure from the given DataRow
        /// </summary>
        /// <param name="dr">DataRow with the object data.</param>
        public SyncLogInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }

        #endregion
    }
}

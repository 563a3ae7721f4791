/*
 * Data container for a discount level, a percentage discount that can be bound to departments.
 * Plain properties read and write data columns, and saving or deleting is passed to
 * DiscountLevelInfoProvider. The level's departments are loaded lazily into a name-to-ID map under
 * a lock shared by all instances. That map, together with the discounted-unit count and the custom
 * data, is carried through serialization by hand. The type also acts as an IItemDiscount.
 * CheckPermissions maps the Read, Create, Modify and Delete checks onto e-commerce discount
 * permissions, and the error raised depends on whether the level is global.
 */
using System;
using System.Collections;
using System.Data;
using System.Runtime.Serialization;
using System.Security;

using CMS.CMSEcommerce;
using CMS.Ecommerce;
using CMS.GlobalHelper;
using CMS.SettingsProvider;
using CMS.SiteProvider;
using CMS.Base;
using CMS.DataEngine;

namespace CMS.Ecommerce
{
    /// <summary>
    /// DiscountLevelInfo data container class.
    /// </summary>
    [Serializable]
    public class DiscountLevelInfo : Synchronization.SynchronizedInfo<DiscountLevelInfo>, IItemDiscount
    {
        #region "Variables"

        /// <summary>
        /// Type information.
        /// </summary>
        public static TypeInfo TYPEINFO = new ObjectTypeInfo(typeof(DiscountLevelInfoProvider), "ecommerce.discountlevel", "ECommerce.DiscountLevel", "DiscountLevelID", "DiscountLevelLastModified", "DiscountLevelGUID", "DiscountLevelName", "DiscountLevelDisplayName", null, "DiscountLevelSiteID", null, null)
        {
            BindingObjectTypes = "ecommerce.discountleveldepartment",
            LogExport = true,
            LogSynchronization = SynchronizationTypeEnum.LogSynchronization,
            LogEvents = true,
            TouchCacheDependencies = true,
            ModuleName = "CMS.Ecommerce",
            NameGloballyUnique = true,
            SupportsInvalidation = true,
            SupportsGlobalObjects = true,
            SupportsCloneToOtherSite = false,
            IsExportable = true
        };

        /// <summary>
        /// A single lock object shared by every DiscountLevelInfo instance, so concurrent first
        /// loads of departments are serialized across all levels.
        /// </summary>
        private static object tableLock = new object();

        /// <summary>
        /// Maps each lower-cased department name to its department ID. It stays null until the
        /// first read through Departments, or until deserialization restores it.
        /// </summary>
        private Hashtable mDepartments = null;

        /// <summary>
        /// Backing field for ItemDiscountCustomData, which is created on first access.
        /// </summary>
        private ContainerCustomData mItemDiscountCustomData = null;

        #endregion
               

        #region "Properties"

        /// <summary>
        /// Departments related to this discount level.
        /// </summary>
        public Hashtable Departments
        {
            get
            {
                // Only the first call for an instance queries the database. Nothing in this class
                // reloads the map after that.
                LoadDepartments();
                return mDepartments;
            }
        }


        /// <summary>
        /// Loads departments which belongs to this discount level.
        /// </summary>
        private void LoadDepartments()
        {
            // Check synchronization for this thread
            if (mDepartments == null)
            {
                // If not synchronized, synchronize and try to load after it
                lock (tableLock)
                {
                    // The null check is repeated inside the lock, so a thread that waited on the
                    // lock finds the map already set and skips the query.
                    if (mDepartments == null)
                    {
                        // The map is built in a local table and published only when complete, so a
                        // thread reading mDepartments outside the lock never sees a half-filled
                        // map.
                        var departmentsTable = new Hashtable();

                        // Get departments
                        DataSet ds = DepartmentInfoProvider.GetDiscountLevelDepartments(DiscountLevelID);
                        // An empty result still publishes an empty table, so a level with no
                        // departments is not queried again and both IsInDepartment overloads
                        // return false.
                        if (!DataHelper.DataSourceIsEmpty(ds))
                        {
                            DataRowCollection drc = ds.Tables[0].Rows;
                            foreach (DataRow dr in drc)
                            {
                                string departmentName = ValidationHelper.GetString(dr["DepartmentName"], "");
                                var departmentId = ValidationHelper.GetInteger(dr["DepartmentID"], 0);
                                // Keys are lower-cased for case-insensitive lookup, so names that
                                // differ only in case share one key and the later row wins.
                                // Example: rows (Books, 4) then (BOOKS, 7) leave books mapped to
                                // 7.
                                departmentsTable[departmentName.ToLowerCSafe()] = departmentId;
                            }
                        }

                        mDepartments = departmentsTable;
                    }
                }
            }
        }


        /// <summary>
        /// Discount level valid from.
        /// </summary>
        public virtual DateTime DiscountLevelValidFrom
        {
            get
            {
                // An unset value reads as ZERO_TIME, which IsValid treats as having no start
                // limit.
                return GetDateTimeValue("DiscountLevelValidFrom", DateTimeHelper.ZERO_TIME);
            }
            set
            {
                SetValue("DiscountLevelValidFrom", value, DateTimeHelper.ZERO_TIME);
            }
        }


        /// <summary>
        /// Discount level enabled.
        /// </summary>
        public virtual bool DiscountLevelEnabled
        {
            get
            {
                // Defaults to false, and IsValid requires true, so a level with no value stored is
                // never valid.
                return GetBooleanValue("DiscountLevelEnabled", false);
            }
            set
            {
                SetValue("DiscountLevelEnabled", value);
            }
        }


        /// <summary>
        /// Discount level name.
        /// </summary>
        public virtual string DiscountLevelName
        {
            get
            {
                return GetStringValue("DiscountLevelName", "");
            }
            set
            {
                SetValue("DiscountLevelName", value);
            }
        }


        /// <summary>
        /// Discount level percentage value.
        /// </summary>
        public virtual double DiscountLevelValue
        {
            get
            {
                // The value is a percentage, since ItemDiscountIsFlat always returns false; for
                // example, 10 means 10 percent. It is 0 when unset.
                return GetDoubleValue("DiscountLevelValue", 0);
            }
            set
            {
                SetValue("DiscountLevelValue", value);
            }
        }


        /// <summary>
        /// Discount level valid to.
        /// </summary>
        public virtual DateTime DiscountLevelValidTo
        {
            get
            {
                // An unset value reads as ZERO_TIME, which IsValid treats as having no end limit.
                return GetDateTimeValue("DiscountLevelValidTo", DateTimeHelper.ZERO_TIME);
            }
            set
            {
                SetValue("DiscountLevelValidTo", value, DateTimeHelper.ZERO_TIME);
            }
        }


        /// <summary>
        /// Indicates whether discount level is not enabled out of valid date.
        /// </summary>
        public virtual bool IsValid
        {
            // DiscountLevelEnabled is always required. A date set to ZERO_TIME is not
            // checked.
            get
            {
                // Check validity
                return ((DiscountLevelValidFrom == DateTimeHelper.ZERO_TIME) || (DiscountLevelValidFrom <= DateTime.Now))
                    && ((DiscountLevelValidTo == DateTimeHelper.ZERO_TIME) || (DiscountLevelValidTo >= DateTime.Now)) && DiscountLevelEnabled;
            }
        }


        /// <summary>
        /// Discount level display name.
        /// </summary>
        public virtual string DiscountLevelDisplayName
        {
            get
            {
                return GetStringValue("DiscountLevelDisplayName", "");
            }
            set
            {
                SetValue("DiscountLevelDisplayName", value);
            }
        }


        /// <summary>
        /// DiscountLevelID.
        /// </summary>
        public virtual int DiscountLevelID
        {
            get
            {
                return GetIntegerValue("DiscountLevelID", 0);
            }
            set
            {
                SetValue("DiscountLevelID", value);
            }
        }


        /// <summary>
        /// DiscountLevelGUID.
        /// </summary>
        public virtual Guid DiscountLevelGUID
        {
            get
            {
                // Returns Guid.Empty when no GUID is stored.
                return GetGuidValue("DiscountLevelGUID", Guid.Empty);
            }
            set
            {
                SetValue("DiscountLevelGUID", value, Guid.Empty);
            }
        }


        /// <summary>
        /// DiscountLevelLastModified.
        /// </summary>
        public virtual DateTime DiscountLevelLastModified
        {
            get
            {
                return GetDateTimeValue("DiscountLevelLastModified", DateTimeHelper.ZERO_TIME);
            }
            set
            {
                SetValue("DiscountLevelLastModified", value, DateTimeHelper.ZERO_TIME);
            }
        }


        /// <summary>
        /// Site ID.
        /// </summary>
        public virtual int DiscountLevelSiteID
        {
            get
            {
                return GetIntegerValue("DiscountLevelSiteID", 0);
            }
            set
            {
                // SetValue receives value > 0 as its third argument, so an ID of 0 or below is
                // passed with false and any positive ID with true.
                SetValue("DiscountLevelSiteID", value, (value > 0));
            }
        }

        #endregion


        #region "Serialization"

        /// <summary>
        /// Constructor for de-serialization.
        /// </summary>
        public DiscountLevelInfo(SerializationInfo info, StreamingContext context) : base(info, context, new[] { TYPEINFO })
        {
            // These keys must match those written in GetObjectData. A map that was null when
            // serialized comes back null and is loaded lazily on the next access.
            mDepartments = (Hashtable)info.GetValue("Departments", typeof(Hashtable));
            // The cast matches the int that GetObjectData stored under this key.
            ItemDiscountedUnits = (int)info.GetValue("ItemDiscountedUnits", typeof(int));
            mItemDiscountCustomData = (ContainerCustomData)info.GetValue("ItemDiscountCustomData", typeof(ContainerCustomData));
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        public DiscountLevelInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        public DiscountLevelInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// Get object data.
        /// </summary>
        /// <param name="info">Object holding the data</param>
        /// <param name="context">Streaming context</param>
        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base data is written first, then the three members that are not data columns and
            // would otherwise be lost in serialization.
            base.GetObjectData(info, context);

            info.AddValue("Departments", mDepartments);
            info.AddValue("ItemDiscountedUnits", ItemDiscountedUnits);
            info.AddValue("ItemDiscountCustomData", mItemDiscountCustomData);
        }

        #endregion


        #region "Methods"

        /// <summary>
        /// Deletes the object using appropriate provider.
        /// </summary>
        protected override void DeleteObject()
        {
            // Deletion is done by the provider rather than by this object.
            DiscountLevelInfoProvider.DeleteDiscountLevelInfo(this);
        }


        /// <summary>
        /// Updates the object using appropriate provider.
        /// </summary>
        protected override void SetObject()
        {
            // Inserting or updating is done by the provider rather than by this object.
            DiscountLevelInfoProvider.SetDiscountLevelInfo(this);
        }


        /// <summary>
        /// Returns true if discount level belongs to department
        /// </summary>
        /// <param name="departmentName">Department to asserts</param>
        public bool IsInDepartment(string departmentName)
        {
            // The name is lower-cased to match the keys LoadDepartments stores, so "Books" and
            // "books" both find the key books.
            return (Departments[departmentName.ToLowerCSafe()] != null);
        }


        /// <summary>
        /// Returns true if discount level belongs to department
        /// </summary>
        /// <param name="departmentId">Department to asserts</param>
        public bool IsInDepartment(int departmentId)
        {
            // The map is keyed by name, so matching an ID scans all of its values.
            return Departments.ContainsValue(departmentId);
        }

        #endregion


        #region "IItemDiscount Members"

        public DiscountTypeEnum ItemDiscountType
        {
            get
            {
                // Always DiscountLevel; the setter discards any value, so the interface cannot
                // change the type.
                return DiscountTypeEnum.DiscountLevel;
            }
            set
            {
                // Ignore
            }
        }


        public string ItemDiscountID
        {
            get
            {
                // The numeric ID is given to the interface as a string, for example 12 becomes
                // "12".
                return DiscountLevelID.ToString();
            }
            set
            {
                // The text is converted with 0 as the default, so "12" sets ID 12.
                DiscountLevelID = ValidationHelper.GetInteger(value, 0);
            }
        }


        public string ItemDiscountDisplayName
        {
            get
            {
                // Maps the interface display name straight onto the DiscountLevelDisplayName
                // column.
                return DiscountLevelDisplayName;
            }
            set
            {
                DiscountLevelDisplayName = value;
            }
        }


        public double ItemDiscountValue
        {
            get
            {
                // Passes the percentage through; see DiscountLevelValue.
                return DiscountLevelValue;
            }
            set
            {
                DiscountLevelValue = value;
            }
        }


        public bool ItemDiscountIsFlat
        {
            get
            {
                // Discount levels are in percentage
                return false;
            }
            // Assignments are discarded, so a level stays a percentage discount.
            set
            {
                // Ignore
            }
        }


        public bool ItemDiscountIsGlobal
        {
            get
            {
                // Reports the base IsGlobal; the setter ignores assignments.
                return IsGlobal;
            }
            set
            {
                // Ignore
            }
        }


        /// <summary>
        /// In-memory only, not a data column. It survives serialization only because GetObjectData
        /// and the deserialization constructor copy it.
        /// </summary>
        public int ItemDiscountedUnits
        {
            get;
            set;
        }


        public ContainerCustomData ItemDiscountCustomData
        {
            get
            {
                if (mItemDiscountCustomData == null)
                {
                    // Created on first read and bound to this object under the name
                    // ItemDiscountCustomData. Because of this the getter never returns null, even
                    // after null is assigned.
                    mItemDiscountCustomData = new ContainerCustomData(this, "ItemDiscountCustomData");
                }

                return mItemDiscountCustomData;
            }
            set
            {
                mItemDiscountCustomData = value;
            }
        }

        #endregion


        #region "Permissions methods"

        /// <summary>
        /// Check user permissions.
        /// </summary>
        /// <param name="permission">Required permission.</param>
        /// <param name="siteName">Site name for which check permissions.</param>
        /// <param name="userInfo">User info.</param>
        /// <param name="exceptionOnFailure">If true, exception is thrown when user does not have specific permission</param>
        /// <returns>True if user have required permission to edit this discount.</returns>
        public override bool CheckPermissions(PermissionsEnum permission, string siteName, IUserInfo userInfo, bool exceptionOnFailure)
        {
            bool result;
            switch (permission)
            {
                case PermissionsEnum.Read:
                    // Read requires ReadDiscounts, and exceptionOnFailure is passed through so the
                    // helper decides whether to throw.
                    return ECommerceHelper.IsUserAuthorizedForPermission("ReadDiscounts", siteName, (UserInfo)userInfo, exceptionOnFailure);

                case PermissionsEnum.Create:
                case PermissionsEnum.Modify:
                case PermissionsEnum.Delete:

                    // Create, Modify and Delete share one check, which depends on whether this
                    // level is global.
                    result = DiscountLevelInfoProvider.IsUserAuthorizedToModifyDiscountLevel(IsGlobal, siteName, (UserInfo)userInfo);

                    // The reported permission follows IsGlobal: EcommerceGlobalModify for a global
                    // level and ModifyDiscounts for a site level.
                    if (exceptionOnFailure && !result)
                    {
                        // Custom permission exception
                        if (IsGlobal)
                        {
                            // For global discount level
                            throw new PermissionCheckException("CMS.Ecommerce", "EcommerceGlobalModify", siteName);
                        }

                        // For site discount level
                        throw new PermissionCheckException("CMS.Ecommerce", "ModifyDiscounts", siteName);
                    }

                    return result;

                default:
                    // Any other permission is left to the base check.
                    return base.CheckPermissions(permission, siteName, userInfo, exceptionOnFailure);
            }
        }
        #endregion
    }
}

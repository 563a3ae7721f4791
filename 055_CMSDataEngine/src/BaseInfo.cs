using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Permissions;

using CMS.Base;
using CMS.GlobalHelper;
using CMS.SettingsProvider;

namespace CMS.DataEngine
{
    /// <summary>
    /// Base of the info objects: type information, values by column name, the object's ID, GUID, names and
    /// time stamp read through the type's columns, cache dependencies and permission checks.
    /// </summary>
    [Serializable]
    public abstract class BaseInfo : IInfoObject, IDataContainer, ISerializable, ICMSObject
    {
        #region "Variables"

        private ObjectTypeInfo mTypeInfo;

        [NonSerialized]
        private GeneralizedInfo mGeneralized;

        [NonSerialized]
        private object mRelatedData;

        #endregion


        #region "Constructors"

        /// <summary>
        /// Creates the object of the given type; null gives an empty type whose class and columns are all "[Unknown]".
        /// </summary>
        /// <param name="typeInfo">Type information</param>
        protected BaseInfo(TypeInfo typeInfo)
        {
            mTypeInfo = (ObjectTypeInfo)typeInfo ?? CreateEmptyTypeInfo();
        }


        /// <summary>
        /// Deserialization constructor: the type information is found by the stored object type.
        /// </summary>
        protected BaseInfo(SerializationInfo info, StreamingContext context)
        {
            string objectType = info.GetString("ObjectType");
            mTypeInfo = (ObjectTypeInfo)(ObjectTypeInfo.GetTypeInfo(objectType) ?? ObjectTypeInfo.GetTypeInfo(GetType(), objectType)) ?? CreateEmptyTypeInfo();
        }


        private static ObjectTypeInfo CreateEmptyTypeInfo()
        {
            return new ObjectTypeInfo(null, "", null, null, null, null, null, null, null, null, null, null);
        }


        /// <summary>
        /// Stores the object type for the deserialization.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("ObjectType", TypeInfo.ObjectType);
        }

        #endregion


        #region "Type information"

        /// <summary>
        /// Type information of the object (every type information is an ObjectTypeInfo).
        /// </summary>
        public virtual ObjectTypeInfo TypeInfo
        {
            get
            {
                return mTypeInfo;
            }
        }


        /// <summary>
        /// Object type name.
        /// </summary>
        public string ObjectType
        {
            get
            {
                return TypeInfo.ObjectType;
            }
        }


        /// <summary>
        /// Class name of the object's data, "[Unknown]" for none.
        /// </summary>
        public virtual string ObjectClassName
        {
            get
            {
                return TypeInfo.ObjectClassName;
            }
        }


        /// <summary>
        /// ID column, "[Unknown]" for none.
        /// </summary>
        public string IDColumn
        {
            get
            {
                return TypeInfo.IDColumn;
            }
        }


        /// <summary>
        /// GUID column, "[Unknown]" for none.
        /// </summary>
        public string GUIDColumn
        {
            get
            {
                return TypeInfo.GUIDColumn;
            }
        }


        /// <summary>
        /// Time stamp column, "[Unknown]" for none.
        /// </summary>
        public string TimeStampColumn
        {
            get
            {
                return TypeInfo.TimeStampColumn;
            }
        }


        /// <summary>
        /// Site ID column, "[Unknown]" for none.
        /// </summary>
        public string SiteIDColumn
        {
            get
            {
                return TypeInfo.SiteIDColumn;
            }
        }


        /// <summary>
        /// Code name column, "[Unknown]" for none.
        /// </summary>
        public string CodeNameColumn
        {
            get
            {
                return TypeInfo.CodeNameColumn;
            }
        }


        /// <summary>
        /// Display name column, "[Unknown]" for none.
        /// </summary>
        public string DisplayNameColumn
        {
            get
            {
                return TypeInfo.DisplayNameColumn;
            }
        }

        #endregion


        #region "Object values"

        /// <summary>
        /// ID of the object, 0 when the type has no ID column or the ID is not set.
        /// </summary>
        public virtual int ObjectID
        {
            get
            {
                return IsUnknown(IDColumn) ? 0 : GetIntegerValue(IDColumn, 0);
            }
        }


        /// <summary>
        /// GUID of the object, Guid.Empty when the type has no GUID column or the GUID is not set. Guid.Empty is written as null.
        /// </summary>
        public virtual Guid ObjectGUID
        {
            get
            {
                return IsUnknown(GUIDColumn) ? Guid.Empty : GetGuidValue(GUIDColumn, Guid.Empty);
            }
            set
            {
                if (!IsUnknown(GUIDColumn))
                {
                    SetValue(GUIDColumn, (value == Guid.Empty) ? (object)null : value);
                }
            }
        }


        /// <summary>
        /// Last modification time of the object, DateTimeHelper.ZERO_TIME when the type has no time stamp column or the time is not set.
        /// </summary>
        public virtual DateTime ObjectLastModified
        {
            get
            {
                return IsUnknown(TimeStampColumn) ? DateTimeHelper.ZERO_TIME : GetDateTimeValue(TimeStampColumn, DateTimeHelper.ZERO_TIME);
            }
        }


        /// <summary>
        /// Site ID of the object, 0 for global objects and types without a site ID column.
        /// </summary>
        public virtual int ObjectSiteID
        {
            get
            {
                return IsUnknown(SiteIDColumn) ? 0 : GetIntegerValue(SiteIDColumn, 0);
            }
        }


        /// <summary>
        /// True for a global object: one without a site.
        /// </summary>
        public virtual bool IsGlobal
        {
            get
            {
                return (ObjectSiteID == 0);
            }
        }


        /// <summary>
        /// Code name of the object, empty when the type has no code name column.
        /// </summary>
        public virtual string ObjectCodeName
        {
            get
            {
                return IsUnknown(CodeNameColumn) ? "" : GetStringValue(CodeNameColumn, "");
            }
        }


        /// <summary>
        /// Display name of the object; the code name when the type has no display name column.
        /// </summary>
        public virtual string ObjectDisplayName
        {
            get
            {
                return IsUnknown(DisplayNameColumn) ? ObjectCodeName : GetStringValue(DisplayNameColumn, "");
            }
        }


        private static bool IsUnknown(string column)
        {
            return column == ObjectTypeInfo.COLUMN_NAME_UNKNOWN;
        }

        #endregion


        #region "Settings"

        /// <summary>
        /// Whether saving the object sets its time stamp to the current time (otherwise only an unset stamp is set).
        /// </summary>
        public virtual bool UpdateTimeStamp
        {
            get
            {
                return true;
            }
        }


        /// <summary>
        /// Whether saving or deleting the object touches its cache dependency keys; taken from the type.
        /// </summary>
        public virtual bool TouchCacheDependencies
        {
            get
            {
                return TypeInfo.TouchCacheDependencies;
            }
        }


        /// <summary>
        /// Whether changes of the object log web farm tasks, so that the other servers drop their copies.
        /// </summary>
        public virtual bool LogWebFarmTasks
        {
            get
            {
                return true;
            }
        }


        /// <summary>
        /// Other data of the object, read and written for the columns the own data does not have.
        /// </summary>
        public virtual object RelatedData
        {
            get
            {
                return mRelatedData;
            }
            set
            {
                mRelatedData = value;
            }
        }


        /// <summary>
        /// Public access to the object's general operations.
        /// </summary>
        public GeneralizedInfo Generalized
        {
            get
            {
                return mGeneralized ?? (mGeneralized = CreateGeneralized());
            }
        }


        /// <summary>
        /// Creates the public access to the object's general operations.
        /// </summary>
        protected virtual GeneralizedInfo CreateGeneralized()
        {
            return new GeneralizedInfo(this);
        }


        /// <summary>
        /// True if this object is known to hold current data whatever the invalidations say (false by default).
        /// </summary>
        public virtual bool IsObjectValid
        {
            get;
            protected set;
        }


        /// <summary>
        /// True if the object (or every object of its type) was invalidated at or after the given time,
        /// so a copy made then no longer holds current data.
        /// </summary>
        /// <param name="since">Time the copy was made</param>
        public bool IsObjectInvalid(DateTime since)
        {
            return TypeInfo.IsObjectInvalid(ObjectID, since);
        }


        /// <summary>
        /// Records that the object changed now, so the copies made before are no longer valid.
        /// </summary>
        /// <param name="logTask">Leave a web farm task so that the other servers record it too</param>
        public void Invalidate(bool logTask)
        {
            TypeInfo.ObjectInvalidated(ObjectID, logTask);
        }

        #endregion


        #region "Cache dependencies"

        /// <summary>
        /// Cache keys that items depending on this object use, in lower case: "objecttype|all", and
        /// "objecttype|byid|ID", "objecttype|byname|codename", "objecttype|byguid|GUID" for the values the object has.
        /// </summary>
        /// <param name="siteName">Not used by the default keys</param>
        /// <param name="context">Not used by the default keys</param>
        public virtual string[] GetDependencyCacheKeys(string siteName, object context)
        {
            string prefix = (TypeInfo.ObjectType ?? "").ToLowerInvariant() + "|";
            var keys = new List<string> { prefix + "all" };

            int id = ObjectID;
            if (id > 0)
            {
                keys.Add(prefix + "byid|" + id);
            }

            string codeName = IsUnknown(CodeNameColumn) ? null : ObjectCodeName;
            if (!string.IsNullOrEmpty(codeName))
            {
                keys.Add(prefix + "byname|" + codeName.ToLowerInvariant());
            }

            Guid guid = ObjectGUID;
            if (guid != Guid.Empty)
            {
                keys.Add(prefix + "byguid|" + guid.ToString().ToLowerInvariant());
            }

            return keys.ToArray();
        }

        #endregion


        #region "Data access"

        /// <summary>
        /// Names of the columns of the object; see GetColumnNames.
        /// </summary>
        public virtual List<string> ColumnNames
        {
            get
            {
                return GetColumnNames();
            }
        }


        /// <summary>
        /// Names of the columns of the object, null when it has no data.
        /// </summary>
        protected virtual List<string> GetColumnNames()
        {
            return null;
        }


        /// <summary>
        /// Saves the object's changed values to the database.
        /// </summary>
        public abstract void Update();


        /// <summary>
        /// Names of the columns whose values differ from those loaded or last saved.
        /// </summary>
        public virtual List<string> ChangedColumns()
        {
            return new List<string>();
        }


        /// <summary>
        /// Value of the column, null when the object has no such column.
        /// </summary>
        public abstract object GetValue(string columnName);


        /// <summary>
        /// Sets the value of the column, returns false if the object has no such column.
        /// </summary>
        public abstract bool SetValue(string columnName, object value);


        /// <summary>
        /// Gets the value of the column, returns false if the object has no such column.
        /// </summary>
        public abstract bool TryGetValue(string columnName, out object value);


        /// <summary>
        /// Returns true if the object has the column.
        /// </summary>
        public abstract bool ContainsColumn(string columnName);


        object ISimpleDataContainer.this[string columnName]
        {
            get
            {
                return GetValue(columnName);
            }
            set
            {
                SetValue(columnName, value);
            }
        }


        /// <summary>
        /// Value of the column, else of the object's public property of the name; null for neither.
        /// </summary>
        public object GetProperty(string name)
        {
            object value;
            if (TryGetValue(name, out value))
            {
                return value;
            }
            var property = GetType().GetProperty(name);
            return ((property != null) && (property.GetIndexParameters().Length == 0)) ? property.GetValue(this, null) : null;
        }


        /// <summary>
        /// Integer value of the column, or the default value.
        /// </summary>
        public int GetIntegerValue(string columnName, int defaultValue)
        {
            return ValidationHelper.GetInteger(GetValue(columnName), defaultValue);
        }


        /// <summary>
        /// String value of the column, or the default value.
        /// </summary>
        public string GetStringValue(string columnName, string defaultValue)
        {
            return ValidationHelper.GetString(GetValue(columnName), defaultValue);
        }


        /// <summary>
        /// Date and time value of the column, or the default value.
        /// </summary>
        public DateTime GetDateTimeValue(string columnName, DateTime defaultValue)
        {
            return ValidationHelper.GetDateTime(GetValue(columnName), defaultValue);
        }


        /// <summary>
        /// GUID value of the column, or the default value.
        /// </summary>
        public Guid GetGuidValue(string columnName, Guid defaultValue)
        {
            return ValidationHelper.GetGuid(GetValue(columnName), defaultValue);
        }


        /// <summary>
        /// Double value of the column, or the default value.
        /// </summary>
        public double GetDoubleValue(string columnName, double defaultValue)
        {
            return ValidationHelper.GetDouble(GetValue(columnName), defaultValue);
        }


        /// <summary>
        /// Boolean value of the column, or the default value.
        /// </summary>
        public bool GetBooleanValue(string columnName, bool defaultValue)
        {
            return ValidationHelper.GetBoolean(GetValue(columnName), defaultValue);
        }

        #endregion


        #region "Object operations"

        /// <summary>
        /// Inserts or updates the object (public through Generalized).
        /// </summary>
        protected virtual void SetObject()
        {
        }


        /// <summary>
        /// Deletes the object (public through Generalized).
        /// </summary>
        protected virtual void DeleteObject()
        {
        }


        /// <summary>
        /// Sets the default values of a new object.
        /// </summary>
        protected virtual void LoadDefaultData()
        {
        }


        /// <summary>
        /// The rows of the object's type as its GetData reads them (a list type's own joined query).
        /// </summary>
        public System.Data.DataSet GetData(QueryDataParameters parameters, string where, string orderBy, int topN, string columns)
        {
            int totalRecords = 0;
            return GetData(parameters, where, orderBy, topN, columns, false, 0, 0, ref totalRecords);
        }


        /// <summary>
        /// The page of maxRecords rows (all for 0) from the offset of the type's data; totalRecords gets the number of all rows.
        /// </summary>
        protected virtual System.Data.DataSet GetData(QueryDataParameters parameters, string where, string orderBy, int topN, string columns, bool binaryData, int offset, int maxRecords, ref int totalRecords)
        {
            return SqlHelperClass.ExecuteQuery(ObjectClassName + ".selectall", parameters, columns, where, orderBy, topN, offset, maxRecords, ref totalRecords);
        }


        /// <summary>
        /// The stored copy of the object, or null when there is none.
        /// </summary>
        public virtual IInfoObject GetExisting()
        {
            return null;
        }


        /// <summary>
        /// Inserts the object as a clone of the original object; by default saves it as a new object.
        /// </summary>
        /// <param name="settings">Cloning settings</param>
        /// <param name="result">Cloning results</param>
        /// <param name="originalObject">Original object from which it is cloned</param>
        protected virtual void InsertAsCloneInternal(CloneSettings settings, CloneResult result, BaseInfo originalObject)
        {
            SetObject();
        }


        internal void CallInsertAsClone(CloneSettings settings, CloneResult result, BaseInfo originalObject)
        {
            InsertAsCloneInternal(settings, result, originalObject);
        }


        /// <summary>
        /// Runs after the clone was inserted (InsertAsCloneInternal), e.g. to clone its own bindings; does nothing by default.
        /// </summary>
        /// <param name="settings">Cloning settings</param>
        /// <param name="result">Cloning results</param>
        /// <param name="originalObject">Original object from which it is cloned</param>
        protected virtual void InsertAsClonePostprocessing(CloneSettings settings, CloneResult result, BaseInfo originalObject)
        {
        }


        internal void CallInsertAsClonePostprocessing(CloneSettings settings, CloneResult result, BaseInfo originalObject)
        {
            InsertAsClonePostprocessing(settings, result, originalObject);
        }


        /// <summary>
        /// Condition that finds the stored copy of the object by its main values: its code name (within its site),
        /// else its GUID; null when the type has neither.
        /// </summary>
        protected virtual WhereCondition GetExistingWhereCondition()
        {
            if (TypeInfo.CodeNameColumn != ObjectTypeInfo.COLUMN_NAME_UNKNOWN)
            {
                var where = new WhereCondition(TypeInfo.CodeNameColumn, QueryOperator.Equals, ObjectCodeName);
                return (TypeInfo.SiteIDColumn == ObjectTypeInfo.COLUMN_NAME_UNKNOWN) ? where : where.Where((ObjectSiteID > 0) ? "[" + TypeInfo.SiteIDColumn + "] = " + ObjectSiteID : "[" + TypeInfo.SiteIDColumn + "] IS NULL");
            }
            return (TypeInfo.GUIDColumn == ObjectTypeInfo.COLUMN_NAME_UNKNOWN) ? null : new WhereCondition(TypeInfo.GUIDColumn, QueryOperator.Equals, ObjectGUID);
        }


        /// <summary>
        /// Sets the column value; the default value is stored as null.
        /// </summary>
        public bool SetValue(string columnName, object value, object defaultValue)
        {
            return SetValue(columnName, Equals(value, defaultValue) ? null : value);
        }


        /// <summary>
        /// Sets the column value when the condition holds, else null.
        /// </summary>
        public bool SetValue(string columnName, object value, bool setCondition)
        {
            return SetValue(columnName, setCondition ? value : null);
        }


        internal void CallSetObject()
        {
            SetObject();
        }


        internal void CallDeleteObject()
        {
            DeleteObject();
        }

        #endregion


        #region "Permissions"

        /// <summary>
        /// Checks the permission of the user on the object. A missing user has no permissions.
        /// </summary>
        /// <param name="permission">Permission to check</param>
        /// <param name="siteName">Site name for the check</param>
        /// <param name="userInfo">User to check</param>
        /// <param name="exceptionOnFailure">Throw PermissionCheckException instead of returning false</param>
        public virtual bool CheckPermissions(PermissionsEnum permission, string siteName, IUserInfo userInfo, bool exceptionOnFailure)
        {
            if (userInfo == null)
            {
                if (exceptionOnFailure)
                {
                    throw new PermissionCheckException(TypeInfo.ModuleName, GetPermissionName(permission), siteName);
                }
                return false;
            }

            return CheckPermissionsInternal(permission, siteName, userInfo, exceptionOnFailure);
        }


        /// <summary>
        /// Checks the permission of the module of the type (GetPermissionName) for the user.
        /// </summary>
        /// <param name="permission">Permission to check</param>
        /// <param name="siteName">Site name for the check</param>
        /// <param name="userInfo">User to check</param>
        /// <param name="exceptionOnFailure">Throw PermissionCheckException instead of returning false</param>
        protected virtual bool CheckPermissionsInternal(PermissionsEnum permission, string siteName, IUserInfo userInfo, bool exceptionOnFailure)
        {
            string permissionName = GetPermissionName(permission);
            bool result = userInfo.IsAuthorizedPerResource(TypeInfo.ModuleName, permissionName, siteName, false);
            if (!result && exceptionOnFailure)
            {
                throw new PermissionCheckException(TypeInfo.ModuleName, permissionName, siteName);
            }

            return result;
        }


        /// <summary>
        /// Name of the module permission an action needs: "Read" for reading, "Modify" for the others.
        /// </summary>
        protected virtual string GetPermissionName(PermissionsEnum permission)
        {
            return (permission == PermissionsEnum.Read) ? "Read" : "Modify";
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using CMS.DataEngine;

namespace CMS.SettingsProvider
{
    /// <summary>
    /// Type information of an info object type: its class, columns, provider, settings and events.
    /// A column the type does not have is "[Unknown]".
    /// </summary>
    public class TypeInfo
    {
        #region "Constants and variables"

        /// <summary>
        /// Value of a column or class the type does not have.
        /// </summary>
        internal const string COLUMN_NAME_UNKNOWN = "[Unknown]";

        private static readonly object registryLock = new object();
        private static readonly Dictionary<string, Type> registeredTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<string, TypeInfo> typeInfos = new Dictionary<string, TypeInfo>(StringComparer.OrdinalIgnoreCase);

        private readonly string mOriginalObjectType;
        private bool? mIsMainObject;

        private readonly object mInvalidationLock = new object();
        private readonly Dictionary<int, DateTime> mInvalidatedObjects = new Dictionary<int, DateTime>();
        private DateTime mAllObjectsInvalidated = DateTime.MinValue;

        #endregion


        #region "Events"

        /// <summary>
        /// Raised before an object of the type is inserted.
        /// </summary>
        public event Action<BaseInfo> OnBeforeInsert;

        /// <summary>
        /// Raised after an object of the type is inserted.
        /// </summary>
        public event Action<BaseInfo> OnAfterInsert;

        /// <summary>
        /// Raised before an object of the type is updated.
        /// </summary>
        public event Action<BaseInfo> OnBeforeUpdate;

        /// <summary>
        /// Raised after an object of the type is updated.
        /// </summary>
        public event Action<BaseInfo> OnAfterUpdate;

        /// <summary>
        /// Raised before an object of the type is deleted.
        /// </summary>
        public event Action<BaseInfo> OnBeforeDelete;

        /// <summary>
        /// Raised after an object of the type is deleted.
        /// </summary>
        public event Action<BaseInfo> OnAfterDelete;

        /// <summary>
        /// Raised with the search content put together for an object of the type.
        /// </summary>
        public event Action<BaseInfo, string> OnGetContent;

        #endregion


        #region "Properties"

        /// <summary>
        /// Object type name.
        /// </summary>
        public string ObjectType { get; private set; }

        /// <summary>
        /// Object type this type was made from (list types); the own object type otherwise.
        /// </summary>
        public string OriginalObjectType
        {
            get
            {
                return mOriginalObjectType ?? ObjectType;
            }
        }

        /// <summary>
        /// Class name of the data, "[Unknown]" for none.
        /// </summary>
        public string ObjectClassName { get; private set; }

        /// <summary>
        /// Type of the provider of the objects.
        /// </summary>
        public Type ProviderType { get; private set; }

        /// <summary>
        /// ID column.
        /// </summary>
        public string IDColumn { get; private set; }

        /// <summary>
        /// Time stamp (last modified) column.
        /// </summary>
        public string TimeStampColumn { get; private set; }

        /// <summary>
        /// GUID column.
        /// </summary>
        public string GUIDColumn { get; private set; }

        /// <summary>
        /// Code name column.
        /// </summary>
        public string CodeNameColumn { get; private set; }

        /// <summary>
        /// Display name column.
        /// </summary>
        public string DisplayNameColumn { get; private set; }

        /// <summary>
        /// Binary data column.
        /// </summary>
        public string BinaryDataColumn { get; private set; }

        /// <summary>
        /// Site ID column.
        /// </summary>
        public string SiteIDColumn { get; private set; }

        /// <summary>
        /// Parent ID column.
        /// </summary>
        public string ParentIDColumn { get; private set; }

        /// <summary>
        /// Object type of the parent, "[Unknown]" for none.
        /// </summary>
        public string ParentObjectType { get; private set; }

        /// <summary>
        /// Other object types the objects depend on through their columns.
        /// </summary>
        public List<ObjectDependency> DependsOn { get; set; }

        /// <summary>
        /// Whether saving or deleting an object touches its cache dependency keys.
        /// </summary>
        public bool TouchCacheDependencies { get; set; }

        /// <summary>
        /// Whether the objects are versioned.
        /// </summary>
        public bool SupportsVersioning { get; set; }

        /// <summary>
        /// Whether the objects bind two other objects.
        /// </summary>
        public bool IsBinding { get; set; }


        /// <summary>
        /// Whether the data of the objects may be exported from the lists that show them.
        /// </summary>
        public bool AllowDataExport { get; set; }

        /// <summary>
        /// Whether changes of the objects are logged for integration.
        /// </summary>
        public bool LogIntegration { get; set; }

        /// <summary>
        /// Whether deleted objects can be restored.
        /// </summary>
        public bool AllowRestore { get; set; }

        /// <summary>
        /// Whether the objects are categories of other objects.
        /// </summary>
        public bool IsCategory { get; set; }

        /// <summary>
        /// Whether the objects bind other objects to sites.
        /// </summary>
        public bool IsSiteBinding { get; set; }

        /// <summary>
        /// Whether the objects have meta files.
        /// </summary>
        public bool HasMetaFiles { get; set; }

        /// <summary>
        /// Whether the objects have relationships with other objects.
        /// </summary>
        public bool HasObjectRelationships { get; set; }

        /// <summary>
        /// Whether the objects have scheduled tasks.
        /// </summary>
        public bool HasScheduledTasks { get; set; }

        /// <summary>
        /// Whether the objects have processes.
        /// </summary>
        public bool HasProcesses { get; set; }

        /// <summary>
        /// Order of the objects in lists, null for none.
        /// </summary>
        public string DefaultOrderBy { get; set; }

        /// <summary>
        /// Column with the ID of the resource (module) the object belongs to.
        /// </summary>
        public string ResourceIDColumn { get; set; }

        /// <summary>
        /// True if changes of the objects are logged to the event log.
        /// </summary>
        public bool LogEvents { get; set; }

        /// <summary>
        /// Import and export settings.
        /// </summary>
        public ImportExportSettings ImportExportSettings { get; } = new ImportExportSettings();

        /// <summary>
        /// Staging settings.
        /// </summary>
        public SynchronizationSettings SynchronizationSettings { get; } = new SynchronizationSettings();

        /// <summary>
        /// Default data settings; null when the type ships no default data.
        /// </summary>
        public DefaultDataSettings DefaultData { get; set; }

        /// <summary>
        /// Continuous integration settings.
        /// </summary>
        public ContinuousIntegrationSettings ContinuousIntegrationSettings { get; } = new ContinuousIntegrationSettings();

        /// <summary>
        /// How the objects go into their parent's data (exported and synchronized with it by default).
        /// </summary>
        public IncludeToParentEnum IncludeToParent { get; set; } = IncludeToParentEnum.Complete;

        /// <summary>
        /// How the objects go into their parent's data for the operation (IncludeToParent).
        /// </summary>
        public IncludeToParentEnum IncludeToParentDataSet(OperationTypeEnum operation)
        {
            return IncludeToParent;
        }

        /// <summary>
        /// Licence feature the objects need (GetObjectQuery with the licence check refuses them without it), null for none.
        /// </summary>
        public CMS.LicenseProvider.FeatureEnum? Feature { get; set; }

        /// <summary>
        /// Whether deleting an object first checks that nothing depends on it.
        /// </summary>
        public bool CheckDependenciesOnDelete { get; set; }

        /// <summary>
        /// Whether the code name is unique among all sites.
        /// </summary>
        public bool NameGloballyUnique { get; set; }

        /// <summary>
        /// Whether the objects can be invalidated (ObjectInvalidated).
        /// </summary>
        public bool SupportsInvalidation { get; set; }

        /// <summary>
        /// Whether there are global objects (without a site) of the type.
        /// </summary>
        public bool SupportsGlobalObjects { get; set; }

        /// <summary>
        /// Whether an object can be cloned to another site.
        /// </summary>
        public bool SupportsCloneToOtherSite { get; set; }

        /// <summary>
        /// Object types binding the objects to others, separated by ';'.
        /// </summary>
        public string BindingObjectTypes { get; set; }

        /// <summary>
        /// Dependencies of the objects (the older form): rows of column, object type and whether it is required.
        /// </summary>
        public object[,] ObjectDependencies { get; set; }

        /// <summary>
        /// Whether changes of the objects are logged for export (ImportExportSettings.LogExport).
        /// </summary>
        public bool LogExport
        {
            get { return ImportExportSettings.LogExport; }
            set { ImportExportSettings.LogExport = value; }
        }

        /// <summary>
        /// Whether the objects are exported (ImportExportSettings.IsExportable).
        /// </summary>
        public bool IsExportable
        {
            get { return ImportExportSettings.IsExportable; }
            set { ImportExportSettings.IsExportable = value; }
        }

        /// <summary>
        /// How changes of the objects are logged for staging (SynchronizationSettings.LogSynchronization).
        /// </summary>
        public SynchronizationTypeEnum LogSynchronization
        {
            get { return SynchronizationSettings.LogSynchronization; }
            set { SynchronizationSettings.LogSynchronization = value; }
        }

        /// <summary>
        /// Name of the module (resource) the objects belong to; permissions are checked on it.
        /// </summary>
        public string ModuleName { get; set; }

        /// <summary>
        /// True once the class structure was reloaded, so column lists cached by the objects must be rebuilt.
        /// </summary>
        public bool ColumnsInvalidated { get; internal set; }

        /// <summary>
        /// True for a main object type, one that stands on its own: by default a type that has no parent
        /// object type and is not a binding.
        /// </summary>
        public bool IsMainObject
        {
            get
            {
                return mIsMainObject ?? (!IsBinding && (ParentObjectType == COLUMN_NAME_UNKNOWN));
            }
            set
            {
                mIsMainObject = value;
            }
        }

        /// <summary>
        /// True for a type made over another type (a list type), which only repeats the other's objects.
        /// </summary>
        public bool Inherited
        {
            get
            {
                return (mOriginalObjectType != null);
            }
        }

        #endregion


        #region "Constructors"

        /// <summary>
        /// Creates the type information. A null column, class or parent type is "[Unknown]".
        /// </summary>
        /// <param name="providerType">Type of the provider</param>
        /// <param name="objectType">Object type name</param>
        /// <param name="objectClassName">Class name of the data</param>
        /// <param name="idColumn">ID column</param>
        /// <param name="timeStampColumn">Time stamp column</param>
        /// <param name="guidColumn">GUID column</param>
        /// <param name="codeNameColumn">Code name column</param>
        /// <param name="displayNameColumn">Display name column</param>
        /// <param name="binaryDataColumn">Binary data column</param>
        /// <param name="siteIDColumn">Site ID column</param>
        /// <param name="parentIDColumn">Parent ID column</param>
        /// <param name="parentObjectType">Object type of the parent</param>
        public TypeInfo(Type providerType, string objectType, string objectClassName, string idColumn, string timeStampColumn, string guidColumn, string codeNameColumn, string displayNameColumn, string binaryDataColumn, string siteIDColumn, string parentIDColumn, string parentObjectType)
        {
            ProviderType = providerType;
            ObjectType = objectType;
            ObjectClassName = Column(objectClassName);
            IDColumn = Column(idColumn);
            TimeStampColumn = Column(timeStampColumn);
            GUIDColumn = Column(guidColumn);
            CodeNameColumn = Column(codeNameColumn);
            DisplayNameColumn = Column(displayNameColumn);
            BinaryDataColumn = Column(binaryDataColumn);
            SiteIDColumn = Column(siteIDColumn);
            ParentIDColumn = Column(parentIDColumn);
            ParentObjectType = Column(parentObjectType);
            DependsOn = new List<ObjectDependency>();
        }


        /// <summary>
        /// Creates the type information of a list (view) type over the original type: the original's provider, class and columns under an own object type.
        /// </summary>
        /// <param name="objectType">Object type name of the list</param>
        /// <param name="originalTypeInfo">Type information of the original type</param>
        public TypeInfo(string objectType, TypeInfo originalTypeInfo)
            : this(originalTypeInfo.ProviderType, objectType, originalTypeInfo.ObjectClassName, originalTypeInfo.IDColumn, originalTypeInfo.TimeStampColumn, originalTypeInfo.GUIDColumn, originalTypeInfo.CodeNameColumn, originalTypeInfo.DisplayNameColumn, originalTypeInfo.BinaryDataColumn, originalTypeInfo.SiteIDColumn, originalTypeInfo.ParentIDColumn, originalTypeInfo.ParentObjectType)
        {
            mOriginalObjectType = originalTypeInfo.ObjectType;
            ModuleName = originalTypeInfo.ModuleName;
        }


        private static string Column(string name)
        {
            return string.IsNullOrEmpty(name) ? COLUMN_NAME_UNKNOWN : name;
        }

        #endregion


        #region "Events raising"

        /// <summary>
        /// Raises OnBeforeInsert.
        /// </summary>
        public void RaiseOnBeforeInsert(BaseInfo infoObj) => OnBeforeInsert?.Invoke(infoObj);


        /// <summary>
        /// Raises OnAfterInsert.
        /// </summary>
        public void RaiseOnAfterInsert(BaseInfo infoObj) => OnAfterInsert?.Invoke(infoObj);


        /// <summary>
        /// Raises OnBeforeUpdate.
        /// </summary>
        public void RaiseOnBeforeUpdate(BaseInfo infoObj) => OnBeforeUpdate?.Invoke(infoObj);


        /// <summary>
        /// Raises OnAfterUpdate.
        /// </summary>
        public void RaiseOnAfterUpdate(BaseInfo infoObj) => OnAfterUpdate?.Invoke(infoObj);


        /// <summary>
        /// Raises OnBeforeDelete.
        /// </summary>
        public void RaiseOnBeforeDelete(BaseInfo infoObj) => OnBeforeDelete?.Invoke(infoObj);


        /// <summary>
        /// Raises OnAfterDelete.
        /// </summary>
        public void RaiseOnAfterDelete(BaseInfo infoObj) => OnAfterDelete?.Invoke(infoObj);


        /// <summary>
        /// Raises OnGetContent.
        /// </summary>
        public void RaiseOnGetContent(BaseInfo infoObj, string content) => OnGetContent?.Invoke(infoObj, content);

        #endregion


        #region "Invalidation"

        /// <summary>
        /// Records that the object of the ID changed now, so the copies made before are no longer valid.
        /// </summary>
        /// <param name="objectId">Object ID</param>
        /// <param name="logTask">Leave a web farm task so that the other servers record it too</param>
        public void ObjectInvalidated(int objectId, bool logTask)
        {
            lock (mInvalidationLock)
            {
                mInvalidatedObjects[objectId] = DateTime.Now;
            }

            if (logTask)
            {
                WebSyncHelperClass.CreateTask(WebFarmTaskTypeEnum.ObjectInvalidated, ObjectType, objectId.ToString(), null);
            }
        }


        /// <summary>
        /// Records that all objects of the type changed now.
        /// </summary>
        /// <param name="logTask">Leave a web farm task so that the other servers record it too</param>
        public void InvalidateAllObjects(bool logTask)
        {
            lock (mInvalidationLock)
            {
                mAllObjectsInvalidated = DateTime.Now;
                mInvalidatedObjects.Clear();
            }

            if (logTask)
            {
                WebSyncHelperClass.CreateTask(WebFarmTaskTypeEnum.AllObjectsInvalidated, ObjectType, "", null);
            }
        }


        /// <summary>
        /// True if the object of the ID (or every object of the type) was invalidated at or after the given time.
        /// </summary>
        /// <param name="objectId">Object ID</param>
        /// <param name="since">Time the caller's copy was made</param>
        public bool IsObjectInvalid(int objectId, DateTime since)
        {
            lock (mInvalidationLock)
            {
                DateTime invalidated;
                return (mAllObjectsInvalidated >= since) || (mInvalidatedObjects.TryGetValue(objectId, out invalidated) && (invalidated >= since));
            }
        }

        #endregion


        #region "Registry"

        /// <summary>
        /// Registers the info class of the object type (from [assembly: RegisterObjectType] and the modules).
        /// </summary>
        /// <param name="objectType">Object type name</param>
        /// <param name="infoType">Info class</param>
        public static void RegisterObjectType(string objectType, Type infoType)
        {
            lock (registryLock)
            {
                registeredTypes[objectType] = infoType;
                typeInfos.Remove(objectType);
            }
        }


        /// <summary>
        /// Names of the registered object types.
        /// </summary>
        internal static string[] GetObjectTypes()
        {
            lock (registryLock)
            {
                return registeredTypes.Keys.ToArray();
            }
        }


        /// <summary>
        /// Type information of the registered object type, or null.
        /// </summary>
        /// <param name="objectType">Object type name</param>
        public static TypeInfo GetTypeInfo(string objectType)
        {
            if (string.IsNullOrEmpty(objectType))
            {
                return null;
            }

            lock (registryLock)
            {
                TypeInfo typeInfo;
                if (!typeInfos.TryGetValue(objectType, out typeInfo))
                {
                    Type infoType;
                    if (registeredTypes.TryGetValue(objectType, out infoType))
                    {
                        typeInfo = GetTypeInfo(infoType, objectType);
                    }
                    if (typeInfo != null)
                    {
                        typeInfos[objectType] = typeInfo;
                    }
                }

                return typeInfo;
            }
        }


        /// <summary>
        /// Info class registered for the object type, or null.
        /// </summary>
        /// <param name="objectType">Object type name</param>
        public static Type GetInfoType(string objectType)
        {
            if (string.IsNullOrEmpty(objectType))
            {
                return null;
            }

            lock (registryLock)
            {
                Type infoType;
                return registeredTypes.TryGetValue(objectType, out infoType) ? infoType : null;
            }
        }


        /// <summary>
        /// Type information of the object type declared by the info class as a public static field or property, or null.
        /// </summary>
        /// <param name="infoType">Info class</param>
        /// <param name="objectType">Object type name</param>
        internal static TypeInfo GetTypeInfo(Type infoType, string objectType)
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;

            var values = infoType.GetFields(flags).Where(f => typeof(TypeInfo).IsAssignableFrom(f.FieldType)).Select(f => f.GetValue(null))
                .Concat(infoType.GetProperties(flags).Where(p => typeof(TypeInfo).IsAssignableFrom(p.PropertyType) && (p.GetIndexParameters().Length == 0)).Select(p => p.GetValue(null, null)));

            return values.OfType<TypeInfo>().FirstOrDefault(t => string.Equals(t.ObjectType, objectType, StringComparison.OrdinalIgnoreCase));
        }

        #endregion
    }
}

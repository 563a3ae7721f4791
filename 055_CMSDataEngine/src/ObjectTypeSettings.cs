using System.Collections.Generic;

namespace CMS.DataEngine
{
    /// <summary>
    /// How changes of objects are logged for staging.
    /// </summary>
    public enum SynchronizationTypeEnum
    {
        /// <summary>
        /// Not logged.
        /// </summary>
        None,

        /// <summary>
        /// Logged as staging tasks of the object.
        /// </summary>
        LogSynchronization,

        /// <summary>
        /// Logged as a change of the parent object.
        /// </summary>
        TouchParent
    }


    /// <summary>
    /// Place of an object type in the trees of the export and staging UI: the path of its categories.
    /// </summary>
    public class ObjectTreeLocation
    {
        /// <summary>
        /// Categories from the root down.
        /// </summary>
        public string[] Path { get; private set; }


        /// <summary>
        /// Location under the categories from the root down.
        /// </summary>
        public ObjectTreeLocation(params string[] path)
        {
            Path = path;
        }
    }


    /// <summary>
    /// Export and import settings of an object type.
    /// </summary>
    public class ObjectTypeImportExportSettings
    {
        /// <summary>
        /// Whether changes of the objects are logged for export.
        /// </summary>
        public bool LogExport { get; set; }

        /// <summary>
        /// Whether the objects are exported.
        /// </summary>
        public bool IsExportable { get; set; }

        /// <summary>
        /// Places of the type in the export tree.
        /// </summary>
        public List<ObjectTreeLocation> ObjectTreeLocations { get; set; }
    }


    /// <summary>
    /// Staging settings of an object type.
    /// </summary>
    public class ObjectTypeSynchronizationSettings
    {
        /// <summary>
        /// How changes of the objects are logged.
        /// </summary>
        public SynchronizationTypeEnum LogSynchronization { get; set; }

        /// <summary>
        /// Places of the type in the staging tree.
        /// </summary>
        public List<ObjectTreeLocation> ObjectTreeLocations { get; set; }
    }


    /// <summary>
    /// Continuous integration settings of an object type.
    /// </summary>
    public class ObjectTypeContinuousIntegrationSettings
    {
        /// <summary>
        /// Whether the objects are stored for continuous integration.
        /// </summary>
        public bool Enabled { get; set; }
    }
}

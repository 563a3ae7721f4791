using System;
using System.Collections;
using System.Collections.Generic;

namespace CMS.DataEngine
{
    /// <summary>
    /// Marks a property of an info class as a column of its database table.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DatabaseFieldAttribute : Attribute
    {
    }


    /// <summary>
    /// Range of objects an export or synchronization includes.
    /// </summary>
    public enum ObjectRangeEnum
    {
        /// <summary>No objects.</summary>
        None = 0,

        /// <summary>All objects.</summary>
        All = 1,

        /// <summary>Only the site's objects.</summary>
        Site = 2,

        /// <summary>Only the global objects.</summary>
        Global = 3,

        /// <summary>The objects common to all sites.</summary>
        Common = 4
    }


    /// <summary>
    /// How changes of an object are logged for staging.
    /// </summary>
    public enum SynchronizationTypeEnum
    {
        /// <summary>Not logged.</summary>
        None = 0,

        /// <summary>Logged as a change of the object itself.</summary>
        LogObject = 1,

        /// <summary>Logged as staging tasks of the object (the name the newer callers use for LogObject).</summary>
        LogSynchronization = LogObject,

        /// <summary>Logged as a change of its parent object.</summary>
        TouchParent = 2
    }


    /// <summary>
    /// Place of an object type in the object tree of the export or staging UI: its parent node and own node.
    /// </summary>
    public class ObjectTreeLocation
    {
        /// <summary>Path of the location (parent node names).</summary>
        public string[] Path { get; private set; }


        /// <summary>
        /// Creates the location from its node names.
        /// </summary>
        public ObjectTreeLocation(params string[] path)
        {
            Path = path;
        }
    }


    /// <summary>
    /// Import and export settings of an object type.
    /// </summary>
    public class ImportExportSettings
    {
        /// <summary>Objects included in a web template export.</summary>
        public ObjectRangeEnum IncludeToWebTemplateExport { get; set; }

        /// <summary>Whether a single object may be exported alone.</summary>
        public bool AllowSingleExport { get; set; }

        /// <summary>True if the type can be exported.</summary>
        public bool IsExportable { get; set; }

        /// <summary>True if its deletions are logged for export.</summary>
        public bool LogExport { get; set; }

        /// <summary>Places in the export tree.</summary>
        public List<ObjectTreeLocation> ObjectTreeLocations { get; set; }
    }


    /// <summary>
    /// Staging settings of an object type.
    /// </summary>
    public class SynchronizationSettings
    {
        /// <summary>How changes are logged.</summary>
        public SynchronizationTypeEnum LogSynchronization { get; set; }

        /// <summary>Places in the staging tree.</summary>
        public List<ObjectTreeLocation> ObjectTreeLocations { get; set; }
    }


    /// <summary>
    /// Default data settings of an object type (the objects a new installation ships).
    /// </summary>
    public class DefaultDataSettings
    {
    }


    /// <summary>
    /// Continuous integration settings of an object type.
    /// </summary>
    public class ContinuousIntegrationSettings
    {
        /// <summary>True if the type is serialized for continuous integration.</summary>
        public bool Enabled { get; set; }
    }


    /// <summary>
    /// Settings of cloning an object.
    /// </summary>
    public class CloneSettings
    {
        /// <summary>Parameters of the type's own cloning (e.g. "cms.inlinecontrol.files").</summary>
        public Hashtable CustomParameters { get; set; }

        /// <summary>Code name of the clone; empty keeps the original's.</summary>
        public string CodeName { get; set; }

        /// <summary>Display name of the clone; empty keeps the original's.</summary>
        public string DisplayName { get; set; }

        /// <summary>Binding object types not cloned with the object.</summary>
        public List<string> ExcludedBindingTypes { get; set; } = new List<string>();

        /// <summary>Whether the bindings are cloned with the object.</summary>
        public bool IncludeBindings { get; set; } = true;

        /// <summary>Parent ID of the clone, 0 keeps the original's.</summary>
        public int ParentID { get; set; }

        /// <summary>New IDs of the objects cloned so far.</summary>
        public CloneTranslations Translations { get; set; } = new CloneTranslations();
    }


    /// <summary>
    /// New IDs of cloned objects by their object type and original ID.
    /// </summary>
    public class CloneTranslations
    {
        private readonly Dictionary<string, int> mIds = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);


        /// <summary>Records the new ID of the cloned object.</summary>
        public void RegisterNewID(string objectType, int oldId, int newId)
        {
            mIds[objectType + "|" + oldId] = newId;
        }


        /// <summary>The new ID of the object of the type, 0 when it was not cloned; the names given are not needed to find it.</summary>
        public int GetNewID(string objectType, int oldId, string codeName, int siteId, string siteName, string parentObjectType, string parentCodeName)
        {
            int id;
            return mIds.TryGetValue(objectType + "|" + oldId, out id) ? id : 0;
        }
    }


    /// <summary>
    /// Result of cloning an object.
    /// </summary>
    public class CloneResult
    {
        /// <summary>The inserted clone.</summary>
        public BaseInfo Clone { get; set; }
    }
}

using System;
using System.Collections;
using System.Collections.Generic;

namespace CMS.DataEngine
{
    /// <summary>
    /// What a traversal of an object's structure (CMSHierarchyHelper.TraverseObjectStructure) visits and
    /// the callbacks it calls on the way.
    /// </summary>
    public class TraverseObjectSettings
    {
        /// <summary>
        /// Called for each object with its nesting level.
        /// </summary>
        public Action<TraverseObjectSettings, ICMSObject, int> ProcessObjectCallback { get; set; }

        /// <summary>
        /// Called for each ID an object refers to: the object, the column, the object type it refers to and whether it is required.
        /// </summary>
        public Action<TraverseObjectSettings, ICMSObject, string, string, bool> ProcessIDCallback { get; set; }

        /// <summary>
        /// Called at the start of a collection (name, true for an array).
        /// </summary>
        public Action<TraverseObjectSettings, string, bool> ProcessStartCollectionCallback { get; set; }

        /// <summary>
        /// Called at the end of a collection (name, true for an array).
        /// </summary>
        public Action<TraverseObjectSettings, string, bool> ProcessEndCollectionCallback { get; set; }

        /// <summary>
        /// Called between the items of an array.
        /// </summary>
        public Action<TraverseObjectSettings> ProcessArraySeparatorCallback { get; set; }

        /// <summary>
        /// Called before (false) and after (true) an item of a collection.
        /// </summary>
        public Action<TraverseObjectSettings, bool> ProcessItemCallback { get; set; }

        /// <summary>
        /// Objects whose code or display name starts with one of these (any case) are left out with their subtree.
        /// </summary>
        public List<string> ExcludedNames { get; set; }

        /// <summary>
        /// Levels of children below the object, -1 for all.
        /// </summary>
        public int MaxRelativeLevel { get; set; } = -1;

        /// <summary>
        /// Operation the traversal is for.
        /// </summary>
        public OperationTypeEnum Operation { get; set; } = OperationTypeEnum.Synchronization;

        /// <summary>
        /// Translation records of the referred IDs (created by the export when none is given).
        /// </summary>
        public TranslationHelper TranslationHelper { get; set; }

        /// <summary>
        /// Binding IDs already visited by binding object type ("parenttype_bindingtype" in lower case).
        /// </summary>
        public Hashtable BindingDuplicities { get; } = new Hashtable();

        /// <summary>
        /// Named collections (children, bindings, ...) get their own level.
        /// </summary>
        public bool CreateHierarchy { get; set; } = true;

        public bool IncludeChildren { get; set; } = true;

        public bool IncludeBindings { get; set; } = true;

        public bool IncludeOtherBindings { get; set; }

        public bool IncludeSiteBindings { get; set; } = true;

        public bool IncludeCategories { get; set; } = true;

        public bool IncludeMetafiles { get; set; } = true;

        public bool IncludeRelationships { get; set; } = true;

        public bool IncludeScheduledTasks { get; set; } = true;

        public bool IncludeProcesses { get; set; } = true;

        public bool IncludeTranslations { get; set; } = true;

        /// <summary>
        /// Collections are read whole, not by pages.
        /// </summary>
        public bool DisableCollectionPaging { get; set; }

        /// <summary>
        /// Binary data of the objects is loaded.
        /// </summary>
        public bool EnsureBinaryData { get; set; }

        /// <summary>
        /// Linked documents of a document are included.
        /// </summary>
        public bool DocLinkedDocuments { get; set; }

        /// <summary>
        /// Names of the connected object collections of a document that are included.
        /// </summary>
        public List<string> DocConnectedObjects { get; set; }
    }


    /// <summary>
    /// How an object is exported by CMSHierarchyHelper.ExportObject.
    /// </summary>
    public class ExportObjectSettings : TraverseObjectSettings
    {
        /// <summary>
        /// Output format.
        /// </summary>
        public ExportFormatEnum Format { get; set; }

        /// <summary>
        /// Element (XML) or key (JSON) wrapping the result, null for none.
        /// </summary>
        public string RootName { get; set; }

        /// <summary>
        /// Binary columns are exported.
        /// </summary>
        public bool Binary { get; set; } = true;

        /// <summary>
        /// The object's data is exported.
        /// </summary>
        public bool IncludeObjectData { get; set; } = true;

        /// <summary>
        /// The type and columns of the object are exported.
        /// </summary>
        public bool IncludeMetadata { get; set; }

        /// <summary>
        /// Link of the RSS or Atom item.
        /// </summary>
        public Uri ExportItemURI { get; set; }

        /// <summary>
        /// Key of the results of these settings within the request's stock.
        /// </summary>
        public string RequestStockKey
        {
            get
            {
                return string.Join("|", Format, RootName, Binary, IncludeObjectData, IncludeMetadata, ExportItemURI, CreateHierarchy, IncludeChildren, IncludeBindings,
                    IncludeOtherBindings, IncludeSiteBindings, IncludeCategories, IncludeMetafiles, IncludeRelationships, IncludeScheduledTasks, IncludeProcesses,
                    IncludeTranslations, MaxRelativeLevel, Operation, DocLinkedDocuments, (DocConnectedObjects == null) ? "" : string.Join(";", DocConnectedObjects),
                    (ExcludedNames == null) ? "" : string.Join(";", ExcludedNames));
            }
        }
    }


    /// <summary>
    /// Format of an exported object.
    /// </summary>
    public enum ExportFormatEnum
    {
        XML,
        JSON,
        RSS,
        ATOM
    }


    /// <summary>
    /// Operation moving objects between databases.
    /// </summary>
    public enum OperationTypeEnum
    {
        Synchronization,
        Export
    }


    /// <summary>
    /// How objects of a type go into the data of their parent.
    /// </summary>
    public enum IncludeToParentEnum
    {
        /// <summary>
        /// Not at all.
        /// </summary>
        None,

        /// <summary>
        /// With all their data.
        /// </summary>
        Complete
    }


    /// <summary>
    /// An object of the system (info object or document) visited by an object traversal.
    /// </summary>
    public interface ICMSObject
    {
        /// <summary>
        /// Object type name.
        /// </summary>
        string ObjectType { get; }
    }


    /// <summary>
    /// An object described by its properties.
    /// </summary>
    public interface IHierarchicalObject
    {
        /// <summary>
        /// Names of the properties.
        /// </summary>
        IEnumerable<string> Properties { get; }
    }
}

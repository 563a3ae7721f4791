using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Schema;

using CMS.CMSHelper;
using CMS.DocumentEngine;
using CMS.GlobalHelper;
using CMS.Helpers;
using CMS.IO;
using CMS.Scheduler;
using CMS.SettingsProvider;
using CMS.WorkflowEngine;
using CMS.EventLog;
using CMS.PortalEngine;
using CMS.WebAnalytics;
using CMS.DataEngine;
using System.ServiceModel.Syndication;
using System.Web.Script.Serialization;
using System.Collections;
using System.Text.RegularExpressions;

namespace CMS.CMSHelper
{
    /// <summary>
    /// CMS hierarchy helper is designed to traverse CMS object's structure.
    /// </summary>
    public class CMSHierarchyHelper
    {
        #region "Private variables"

        /// <summary>
        /// Translations
        /// </summary>
        private Hashtable mTranslations = null;


        /// <summary>
        /// Result string builder
        /// </summary>
        private StringBuilder mResultBuilder = null;


        /// <summary>
        /// Export settings
        /// </summary>
        private ExportObjectSettings mSettings = null;


        /// <summary>
        /// Info object
        /// </summary>
        private GeneralizedInfo mInfo = null;


        /// <summary>
        /// Node
        /// </summary>
        private TreeNode mNode = null;


        /// <summary>
        /// Regular expression to get node class from XML
        /// </summary>
        private static Regex mNodeClassXMLRegex = null;


        /// <summary>
        /// Regular expression to get node class from JSON
        /// </summary>
        private static Regex mNodeClassJSONRegex = null;

        #endregion


        #region "Properties"

        /// <summary>
        /// Gets a regular expression to get node class
        /// </summary>
        public static Regex NodeClassXMLRegex
        {
            get
            {
                // Class IDs are matched as digits only. The pattern is created on first use;
                // concurrent first calls may each build one, and the last one assigned is kept.
                return mNodeClassXMLRegex ?? (mNodeClassXMLRegex = RegexHelper.GetRegex("<NodeClassID>(?<classid>[0-9]+?)</NodeClassID>", RegexOptions.IgnoreCase)); 
            }
        }

        /// <summary>
        /// Gets a regular expression to get node class
        /// </summary>
        public static Regex NodeClassJSONRegex
        {
            get
            {
                return mNodeClassJSONRegex ?? (mNodeClassJSONRegex = RegexHelper.GetRegex("\"NodeClassID\":(?<classid>[0-9]+)", RegexOptions.IgnoreCase));
            }
        }
        #endregion


        #region "Constructors"

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="settings">Export settings</param>
        /// <param name="info">Info object</param>
        public CMSHierarchyHelper(ExportObjectSettings settings, GeneralizedInfo info)
        {
            mSettings = settings;
            mInfo = info;
            mResultBuilder = new StringBuilder();
            mTranslations = new Hashtable();
        }


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="settings">Export settings</param>
        /// <param name="node">Tree node</param>
        public CMSHierarchyHelper(ExportObjectSettings settings, TreeNode node)
        {
            mSettings = settings;
            mNode = node;
            mResultBuilder = new StringBuilder();
            mTranslations = new Hashtable();
        }

        #endregion


        #region "General methods"

        /// <summary>
        /// Traverses the object structure.
        /// </summary>
        /// <param name="settings">Object traverse settings</param>
        /// <param name="info">Object info</param>
        /// <param name="currentLevel">Current structure depth level</param>
        public static void TraverseObjectStructure(TraverseObjectSettings settings, GeneralizedInfo info, int currentLevel)
        {
            // Returns without output when the object is null. An object whose code or display name
            // starts with an excluded prefix, ignoring case, is skipped along with its whole
            // subtree.
            GeneralizedInfo infoObj = info;
            if (infoObj != null)
            {
                // Check excluded names
                if (settings.ExcludedNames != null)
                {
                    foreach (string prefix in settings.ExcludedNames)
                    {
                        if (infoObj.ObjectCodeName.StartsWithCSafe(prefix, true) || infoObj.ObjectDisplayName.StartsWithCSafe(prefix, true))
                        {
                            return;
                        }
                    }
                }

                // Export categories
                if ((currentLevel == 0) && infoObj.TypeInfo.IsCategory && settings.IncludeCategories && infoObj.ObjectDependencies != null && infoObj.ObjectDependencies.GetUpperBound(0) >= 0)
                {
                    CallStartCollection(settings, infoObj.ObjectType, true);
                    ExportCategoryObjects(settings, infoObj);
                    CallEndCollection(settings, infoObj.ObjectType, true);

                    if (settings.ProcessArraySeparatorCallback != null)
                    {
                        settings.ProcessArraySeparatorCallback(settings);
                    }
                }

                CallObjectCallback(settings, infoObj, currentLevel);

                // Register child objects
                if (settings.ProcessIDCallback != null)
                {
                    if ((infoObj.SiteIDColumn != "[Unknown]") && (infoObj.ObjectSiteID > 0))
                    {
                        settings.ProcessIDCallback(settings, infoObj, infoObj.SiteIDColumn, "cms.site", true);
                    }
                    if ((infoObj.ParentIDColumn != "[Unknown]") && (infoObj.ObjectParentID > 0))
                    {
                        settings.ProcessIDCallback(settings, infoObj, infoObj.ParentIDColumn, infoObj.ParentObjectType, true);
                    }

                    // Register object dependencies
                    if (infoObj.ObjectDependencies != null)
                    {
                        for (int i = 0; i <= infoObj.ObjectDependencies.GetUpperBound(0); i++)
                        {
                            string columnName = (string)infoObj.ObjectDependencies[i, 0];
                            string type = infoObj.GetDependencyObjectType(i);
                            if (!String.IsNullOrEmpty(type))
                            {
                                bool? required = (bool?)infoObj.ObjectDependencies[i, 2];
                                // A dependency with no required flag (null) is treated as
                                // required.
                                settings.ProcessIDCallback(settings, infoObj, columnName, type, (!required.HasValue || required.Value));
                            }
                        }
                    }
                }

                // Export child dependencies
                if ((infoObj.ChildDependencies != null) && (infoObj.ChildDependencies.Count > 0))
                {
                    CallStartCollection(settings, "childdependencies");

                    bool separator = false;
                    foreach (InfoObjectCollection child in infoObj.ChildDependencies)
                    {
                        if (separator && (settings.ProcessArraySeparatorCallback != null))
                        {
                            settings.ProcessArraySeparatorCallback(settings);
                        }

                        TraverseObjectCollection(settings, child, currentLevel, false, null);
                        separator = true;
                    }

                    CallEndCollection(settings, "childdependencies");
                }
                // Export children
                bool includeNextLevelChlidren = (settings.MaxRelativeLevel > currentLevel) || (settings.MaxRelativeLevel < 0);
                if (settings.IncludeChildren && includeNextLevelChlidren && (infoObj.Children != null))
                {
                    // LoadBinaryData must be set before Count is read, because reading the
                    // collection may load it.
                    infoObj.Children.LoadBinaryData = settings.EnsureBinaryData;
                    if (infoObj.Children.Count > 0)
                    {
                        CallStartCollection(settings, "children");

                        bool separator = false;
                        foreach (InfoObjectCollection child in infoObj.Children)
                        {
                            if (separator && (settings.ProcessArraySeparatorCallback != null))
                            {
                                settings.ProcessArraySeparatorCallback(settings);
                            }

                            TraverseObjectCollection(settings, child, currentLevel, true, null);
                            separator = true;
                        }

                        CallEndCollection(settings, "children");
                    }
                }

                // Export bindings
                if (settings.IncludeBindings && (infoObj.Bindings != null))
                {
                    infoObj.Bindings.LoadBinaryData = settings.EnsureBinaryData;
                    if (infoObj.Bindings.Count > 0)
                    {
                        CallStartCollection(settings, "bindings");

                        bool separator = false;
                        foreach (InfoObjectCollection binding in infoObj.Bindings)
                        {
                            // Omit the site bindings for site objects
                            if (!settings.IncludeSiteBindings)
                            {
                                GeneralizedInfo parent = (GeneralizedInfo)TranslationHelper.GetReadOnlyObject(binding.ObjectType);
                                if ((parent != null) && parent.TypeInfo.IsSiteBinding)
                                {
                                    continue;
                                }
                            }

                            if (separator && (settings.ProcessArraySeparatorCallback != null))
                            {
                                settings.ProcessArraySeparatorCallback(settings);
                            }

                            // Add duplicity filter
                            var duplicityId = String.Format("{0}_{1}", infoObj.TypeInfo.OriginalObjectType, binding.ObjectType).ToLowerCSafe();
                            var duplicities = settings.BindingDuplicities[duplicityId] as HashSet<string>;
                            Func<BaseInfo, bool> duplicityFilter = null;

                            if (duplicities != null && duplicities.Count > 0)
                            {
                                // Create a duplicity filter
                                var csi = ClassStructureInfo.GetClassInfo(binding.ObjectType);
                                // The filter captures this binding's set and ID columns. Items
                                // whose composite ID is already in the set are left out.
                                duplicityFilter = i => !duplicities.Contains(GetCompositeID(csi.IDColumn, i));
                            }


                            TraverseObjectCollection(settings, binding, currentLevel, true, duplicityFilter);
                            separator = true;
                        }

                        CallEndCollection(settings, "bindings");
                    }
                }

                // Export other bindings
                if (settings.IncludeOtherBindings && (infoObj.OtherBindings != null))
                {
                    infoObj.OtherBindings.LoadBinaryData = settings.EnsureBinaryData;
                    if (infoObj.OtherBindings.Count > 0)
                    {
                        CallStartCollection(settings, "otherbindings");

                        bool separator = false;
                        foreach (InfoObjectCollection binding in infoObj.OtherBindings)
                        {
                            var parent = (GeneralizedInfo)TranslationHelper.GetReadOnlyObject(binding.ObjectType);
                            // A binding type with no sample object (null) is never treated as a
                            // site binding, so it is included.
                            if (settings.IncludeSiteBindings || (parent == null) || !parent.TypeInfo.IsSiteBinding)
                            {
                                if (separator && (settings.ProcessArraySeparatorCallback != null))
                                {
                                    settings.ProcessArraySeparatorCallback(settings);
                                }

                                // Add duplicity filter
                                var duplicityId = String.Format("{0}_{1}", infoObj.TypeInfo.OriginalObjectType, binding.ObjectType).ToLowerCSafe();
                                var duplicities = settings.BindingDuplicities[duplicityId] as HashSet<string>;
                                Func<BaseInfo, bool> duplicityFilter = null;

                                if (duplicities != null && duplicities.Count > 0)
                                {
                                    // Create a duplicity filter
                                    var csi = ClassStructureInfo.GetClassInfo(binding.ObjectType);
                                    duplicityFilter = i => !duplicities.Contains(GetCompositeID(csi.IDColumn, i));
                                }

                                TraverseObjectCollection(settings, binding, currentLevel, true, duplicityFilter);
                                separator = true;
                            }
                        }

                        CallEndCollection(settings, "otherbindings");
                    }
                }

                // Export linked categories
                if ((settings.IncludeCategories) && (infoObj.ObjectDependencies != null) && (infoObj.ObjectDependencies.GetUpperBound(0) >= 0) && (currentLevel == 0) && !infoObj.TypeInfo.IsCategory)
                {
                    // The separator comes first here, unlike the other sections, because
                    // categories follow the object's own pairs in the same JSON object.
                    if (settings.ProcessArraySeparatorCallback != null)
                    {
                        settings.ProcessArraySeparatorCallback(settings);
                    }

                    CallStartCollection(settings, "categories", true);
                    ExportCategoryObjects(settings, infoObj);
                    CallEndCollection(settings, "categories", true);
                }

                // Export meta files
                if (settings.IncludeMetafiles && infoObj.TypeInfo.HasMetaFiles && (infoObj.MetaFiles != null))
                {
                    infoObj.MetaFiles.AllowPaging = !settings.DisableCollectionPaging;
                    infoObj.MetaFiles.LoadBinaryData = settings.EnsureBinaryData;

                    if (infoObj.MetaFiles.Count > 0)
                    {
                        CallStartCollection(settings, "metafiles");
                        TraverseObjectCollection(settings, infoObj.MetaFiles, currentLevel, false, null);
                        CallEndCollection(settings, "metafiles");
                    }
                }

                // Export relationships
                if (settings.IncludeRelationships && infoObj.TypeInfo.HasObjectRelationships && (infoObj.RelatedObjects != null))
                {
                    infoObj.RelatedObjects.AllowPaging = !settings.DisableCollectionPaging;
                    infoObj.RelatedObjects.LoadBinaryData = settings.EnsureBinaryData;

                    if (infoObj.RelatedObjects.Count > 0)
                    {
                        CallStartCollection(settings, "relations");
                        // Go through settings to assure no infinite depth loops
                        ExportObjectSettings relSettings = new ExportObjectSettings();
                        relSettings.Binary = false;
                        relSettings.CreateHierarchy = false;
                        relSettings.IncludeBindings = false;
                        relSettings.IncludeCategories = false;
                        relSettings.IncludeChildren = false;
                        relSettings.IncludeMetafiles = false;
                        relSettings.IncludeRelationships = false;
                        relSettings.IncludeTranslations = false;
                        TraverseObjectCollection(relSettings, infoObj.RelatedObjects, currentLevel, false, null);
                        CallEndCollection(settings, "relations");
                    }
                }

                // Export scheduled tasks
                if (settings.IncludeScheduledTasks && infoObj.TypeInfo.HasScheduledTasks && (infoObj.ScheduledTasks != null))
                {
                    infoObj.ScheduledTasks.AllowPaging = !settings.DisableCollectionPaging;
                    infoObj.ScheduledTasks.LoadBinaryData = settings.EnsureBinaryData;

                    if (infoObj.ScheduledTasks.Count > 0)
                    {
                        CallStartCollection(settings, "tasks");
                        TraverseObjectCollection(settings, infoObj.ScheduledTasks, currentLevel, false, null);
                        CallEndCollection(settings, "tasks");
                    }
                }

                // Export processes
                if (settings.IncludeProcesses && infoObj.TypeInfo.HasProcesses && (infoObj.Processes != null))
                {
                    infoObj.Processes.AllowPaging = !settings.DisableCollectionPaging;
                    infoObj.Processes.LoadBinaryData = settings.EnsureBinaryData;

                    if (infoObj.Processes.Count > 0)
                    {
                        CallStartCollection(settings, "processes");
                        TraverseObjectCollection(settings, infoObj.Processes, currentLevel, false, null);
                        CallEndCollection(settings, "processes");
                    }
                }
            }
        }


        /// <summary>
        /// Calls the start collection event
        /// </summary>
        /// <param name="settings">Traverse object settings</param>
        /// <param name="name">Collection name</param>
        private static void CallStartCollection(TraverseObjectSettings settings, string name)
        {
            CallStartCollection(settings, name, false);
        }


        /// <summary>
        /// Calls the start collection event
        /// </summary>
        /// <param name="settings">Traverse object settings</param>
        /// <param name="name">Collection name</param>
        private static void CallStartCollection(TraverseObjectSettings settings, string name, bool isArray)
        {
            if (settings.ProcessStartCollectionCallback != null)
            {
                settings.ProcessStartCollectionCallback(settings, name, isArray);
            }
        }


        /// <summary>
        /// Calls the end collection event
        /// </summary>
        /// <param name="settings">Traverse object settings</param>
        /// <param name="name">Collection name</param>
        private static void CallEndCollection(TraverseObjectSettings settings, string name)
        {
            CallEndCollection(settings, name, false);
        }


        /// <summary>
        /// Calls the end collection event
        /// </summary>
        /// <param name="settings">Traverse object settings</param>
        /// <param name="name">Collection name</param>
        private static void CallEndCollection(TraverseObjectSettings settings, string name, bool isArray)
        {
            if (settings.ProcessEndCollectionCallback != null)
            {
                settings.ProcessEndCollectionCallback(settings, name, isArray);
            }
        }


        /// <summary>
        /// Calls item RS methods
        /// </summary>
        /// <param name="settings">Settings</param>
        /// <param name="isEnd">True if this is end</param>
        private static void CallItemCallback(TraverseObjectSettings settings, bool isEnd)
        {
            if (settings.ProcessItemCallback != null)
            {
                settings.ProcessItemCallback(settings, isEnd);
            }
        }


        /// <summary>
        /// Calls object callback
        /// </summary>
        /// <param name="settings">Settings object</param>
        /// <param name="infoObj">Info object</param>
        /// <param name="level">Nesting level</param>
        private static void CallObjectCallback(TraverseObjectSettings settings, GeneralizedInfo infoObj, int level)
        {
            // Pass object informations to the event for site operation (if no translation helper created)
            if (settings.IncludeTranslations && (ColumnsTranslationEvents.RegisterRecords.IsBound))
            {
                ColumnsTranslationEvents.RegisterRecords.StartEvent(settings.TranslationHelper, infoObj.ObjectType, infoObj);
            }

            if (settings.ProcessObjectCallback != null)
            {
                settings.ProcessObjectCallback(settings, infoObj, level);
            }
        }


        /// <summary>
        ///  Export the objects that are linked to the category. Return true if at least one item contains the data.
        /// </summary>
        /// <param name="settings">Traverse object settings</param>
        /// <param name="info">Info object</param>
        private static bool ExportCategoryObjects(TraverseObjectSettings settings, GeneralizedInfo info)
        {
            bool result = false;
            if (info.ObjectDependencies != null)
            {
                for (int i = 0; i <= info.ObjectDependencies.GetUpperBound(0); i++)
                {
                    string columnName = (string)info.ObjectDependencies[i, 0];
                    string type = info.GetDependencyObjectType(i);
                    if (!string.IsNullOrEmpty(type))
                    {
                        bool required = ValidationHelper.GetBoolean(info.ObjectDependencies[i, 2], false);
                        GeneralizedInfo newInfo = (GeneralizedInfo)CMSObjectHelper.GetObject(type);

                        // Check if is category
                        if (newInfo != null && newInfo.TypeInfo.IsCategory)
                        {
                            int categoryid = ValidationHelper.GetInteger(info.GetValue(columnName), 0);
                            if (categoryid > 0)
                            {
                                if (settings.ProcessIDCallback != null)
                                {
                                    settings.ProcessIDCallback(settings, info, columnName, type, required);
                                }

                                newInfo = (GeneralizedInfo)newInfo.GetObject(categoryid);
                                if (newInfo != null)
                                {
                                    result = true;


                                    // Sort categories recursively
                                    bool writtenChild = ExportCategoryObjects(settings, newInfo);

                                    // Write separator which separates categories and their siblings on one level
                                    if (writtenChild && (settings.ProcessArraySeparatorCallback != null))
                                    {
                                        settings.ProcessArraySeparatorCallback(settings);
                                    }

                                    // Process category object
                                    CallItemCallback(settings, false);
                                    CallObjectCallback(settings, newInfo, 1);
                                    CallItemCallback(settings, true);
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// Traverses the collection corresponding to the hierarchy
        /// </summary>
        /// <param name="settings">Object traverse settings</param>
        /// <param name="collection">Object collection</param>
        /// <param name="currentLevel">Current structure depth level</param>
        /// <param name="checkInclusion">If true, the item is checked for inclusion to parent dataset</param>
        /// <param name="objectFilter">Object filter function</param>
        private static void TraverseObjectCollection(TraverseObjectSettings settings, InfoObjectCollection collection, int currentLevel, bool checkInclusion, Func<BaseInfo, bool> objectFilter)
        {
            collection.AllowPaging = !settings.DisableCollectionPaging;

            if (settings.ProcessStartCollectionCallback != null)
            {
                settings.ProcessStartCollectionCallback(settings, collection.ObjectType, true);
            }

            bool separator = false;
            // When checkInclusion is set, a type excluded from the parent dataset for this
            // operation produces an empty collection, but the start and end callbacks still run.
            if (!checkInclusion || (collection.TypeInfo.IncludeToParentDataSet(settings.Operation) != IncludeToParentEnum.None))
            {
                foreach (var inf in collection)
                {
                    var infObj = (GeneralizedInfo)inf;

                    // Apply filter if passed
                    if (objectFilter != null && !objectFilter((BaseInfo)infObj))
                    {
                        continue;
                    }


                    if (settings.ProcessArraySeparatorCallback != null)
                    {
                        if (separator)
                        {
                            settings.ProcessArraySeparatorCallback(settings);
                        }
                    }

                    CallItemCallback(settings, false);
                    TraverseObjectStructure(settings, infObj, currentLevel + 1);
                    CallItemCallback(settings, true);

                    separator = true;

                    // Collect objects in binding collection
                    if (settings.IncludeOtherBindings && infObj.TypeInfo.IsBinding)
                    {
                        var ci = ClassStructureInfo.GetClassInfo(infObj.ObjectClassName);
                        if (!String.IsNullOrEmpty(ci.IDColumn))
                        {
                            var parentInfo = TranslationHelper.GetReadOnlyObject(infObj.ParentObjectType);
                            // The key must use the same format and lower-casing as the filter
                            // lookup, "parenttype_bindingtype". A missing parent type would throw
                            // here.
                            var duplicityId = String.Format("{0}_{1}", parentInfo.TypeInfo.OriginalObjectType, collection.ObjectType).ToLowerCSafe();
                            var duplicities = settings.BindingDuplicities[duplicityId] as HashSet<string>;

                            if (duplicities == null)
                            {
                                duplicities = new HashSet<string>();
                            }

                            duplicities.Add(GetCompositeID(ci.IDColumn, (BaseInfo)infObj));
                            settings.BindingDuplicities[duplicityId] = duplicities;
                        }
                    }
                }
            }

            if (settings.ProcessEndCollectionCallback != null)
            {
                settings.ProcessEndCollectionCallback(settings, collection.ObjectType, true);
            }
        }


        /// <summary>
        /// Traverses the node structure recursively and calls the traverse object operation for each traversed object.
        /// </summary>
        /// <param name="settings">Object traverse settings</param>
        /// <param name="node">Node to traverse</param>
        /// <param name="currentLevel">Current structure depth level</param>
        public static void TraverseObjectStructure(TraverseObjectSettings settings, TreeNode node, int currentLevel)
        {
            if (node != null)
            {
                // Check excluded names
                if (settings.ExcludedNames != null)
                {
                    foreach (string prefix in settings.ExcludedNames)
                    {
                        if (node.NodeName.StartsWithCSafe(prefix, true) || node.DocumentName.StartsWithCSafe(prefix, true))
                        {
                            return;
                        }
                    }
                }

                // The node's own data is written before its IDs are registered and before its
                // children.
                CallObjectCallback(settings, node, currentLevel);

                // Register child objects
                if (settings.ProcessIDCallback != null)
                {
                    if (node.NodeSiteID > 0)
                    {
                        settings.ProcessIDCallback(settings, node, "NodeSiteID", "cms.site", true);
                    }

                    // The class ID is always registered, with no zero check, because every node is
                    // expected to have a class.
                    settings.ProcessIDCallback(settings, node, "NodeClassID", "cms.class", true);

                    if (node.DocumentPageTemplateID > 0)
                    {
                        settings.ProcessIDCallback(settings, node, "DocumentPageTemplateID", "cms.pagetemplate", true);
                    }

                    if (node.NodeTemplateID > 0)
                    {
                        settings.ProcessIDCallback(settings, node, "NodeTemplateID", "cms.pagetemplate", true);
                    }

                    if (node.NodeWireframeTemplateID > 0)
                    {
                        settings.ProcessIDCallback(settings, node, "NodeWireframeTemplateID", "cms.pagetemplate", true);
                    }

                    if (node.DocumentStylesheetID > 0)
                    {
                        settings.ProcessIDCallback(settings, node, "DocumentStylesheetID", "cms.cssstylesheet", true);
                    }

                    // Values read through GetValue default to 0 when missing or unparsable, which
                    // skips registration.
                    int createdBy = ValidationHelper.GetInteger(node.GetValue("DocumentCreatedByUserID"), 0);
                    if (createdBy > 0)
                    {
                        settings.ProcessIDCallback(settings, node, "DocumentCreatedByUserID", "cms.user", true);
                    }

                    int modifiedBy = ValidationHelper.GetInteger(node.GetValue("DocumentModifiedByUserID"), 0);
                    if (modifiedBy > 0)
                    {
                        settings.ProcessIDCallback(settings, node, "DocumentModifiedByUserID", "cms.user", true);
                    }

                    int ownerId = ValidationHelper.GetInteger(node.GetValue("NodeOwner"), 0);
                    if (ownerId > 0)
                    {
                        settings.ProcessIDCallback(settings, node, "NodeOwner", "cms.user", true);
                    }

                    int linkedId = ValidationHelper.GetInteger(node.GetValue("NodeLinkedNodeID"), 0);
                    if (linkedId > 0)
                    {
                        settings.ProcessIDCallback(settings, node, "NodeLinkedNodeID", "cms.node", true);
                    }

                    if (node.NodeSKUID > 0)
                    {
                        settings.ProcessIDCallback(settings, node, "NodeSKUID", "ecommerce.sku", true);
                    }

                    int groupId = ValidationHelper.GetInteger(node.GetValue("NodeGroupID"), 0);
                    if (groupId > 0)
                    {
                        settings.ProcessIDCallback(settings, node, "NodeGroupID", "community.group", true);
                    }

                    if (node.DocumentTagGroupID > 0)
                    {
                        settings.ProcessIDCallback(settings, node, "DocumentTagGroupID", "cms.taggroup", true);
                    }
                }
                // Export children
                if (settings.IncludeChildren && (node.Children != null) && (node.Children.Count > 0))
                {
                    TraverseTreeCollection(settings, node.Children, "children", currentLevel);
                }


                // Export linked documents
                if ((settings.DocLinkedDocuments) && (node.Links != null) && (node.Links.Count > 0))
                {
                    TraverseTreeCollection(settings, node.Links, "linkeddocuments", currentLevel);
                }

                // Add child objects
                if ((settings.DocConnectedObjects != null) && (settings.DocConnectedObjects.Count > 0) && (node.ConnectedObjects != null))
                {
                    // Connected objects are traversed with their own unlimited-depth settings.
                    // Only excluded names, hierarchy and the translation flags come from the
                    // node's settings.
                    ExportObjectSettings childObjectSettings = new ExportObjectSettings();

                    childObjectSettings.RootName = null;
                    childObjectSettings.MaxRelativeLevel = -1;

                    childObjectSettings.IncludeMetafiles = true;
                    childObjectSettings.IncludeCategories = true;
                    childObjectSettings.IncludeBindings = true;
                    childObjectSettings.ExcludedNames = settings.ExcludedNames;
                    childObjectSettings.CreateHierarchy = settings.CreateHierarchy;
                    childObjectSettings.IncludeChildren = true;
                    childObjectSettings.IncludeTranslations = settings.IncludeTranslations;

                    // This wrapper is only written through AppendNode, so with CreateHierarchy off
                    // it adds nothing in XML.
                    CallStartCollection(settings, "ConnectedObjects");

                    bool separator = false;
                    foreach (string collectionName in node.ConnectedObjects.CollectionNames)
                    {
                        if (settings.DocConnectedObjects.Contains(collectionName))
                        {
                            InfoObjectCollection objectCollection = node.ConnectedObjects[collectionName];
                            if ((objectCollection != null) && (objectCollection.Count > 0))
                            {
                                if (separator && (settings.ProcessArraySeparatorCallback != null))
                                {
                                    settings.ProcessArraySeparatorCallback(settings);
                                }

                                TraverseObjectCollection(childObjectSettings, objectCollection, 0, false, null);
                                separator = true;
                            }
                        }
                    }

                    // Export objects serialized in TreeNode
                    if (settings.DocConnectedObjects.Contains("pagetemplate"))
                    {
                        // The page template column is whichever one the node actually uses,
                        // document-level or node-level.
                        string colName = node.GetUsedPageTemplateIdColumn();
                        TraverseConnectedObject(settings, node, childObjectSettings, colName);
                    }

                    if (settings.DocConnectedObjects.Contains("wireframetemplate"))
                    {
                        TraverseConnectedObject(settings, node, childObjectSettings, "NodeWireframeTemplateID");
                    }

                    if (settings.DocConnectedObjects.Contains("sku"))
                    {
                        TraverseConnectedObject(settings, node, childObjectSettings, "NodeSKUID");
                    }

                    if (settings.DocConnectedObjects.Contains("group"))
                    {
                        TraverseConnectedObject(settings, node, childObjectSettings, "NodeGroupID");
                    }

                    if (settings.DocConnectedObjects.Contains("taggroup"))
                    {
                        TraverseConnectedObject(settings, node, childObjectSettings, "DocumentTagGroupID");
                    }

                    CallEndCollection(settings, "ConnectedObjects");
                }
            }
        }


        /// <summary>
        /// Traverses object connected to node
        /// </summary>
        /// <param name="settings">Traverse object settings</param>
        /// <param name="node">Node to be processed</param>
        /// <param name="childObjectSettings">Connected objects settings</param>
        /// <param name="colName">Column with ID of the object</param>
        private static string TraverseConnectedObject(TraverseObjectSettings settings, TreeNode node, ExportObjectSettings childObjectSettings, string colName)
        {
            int id = node.GetIntegerValue(colName);
            // The property name is the column name with its "ID" suffix removed. For example,
            // NodeSKUID gives NodeSKU, which is read as a node property.
            if ((id > 0) && colName.EndsWithCSafe("ID", true))
            {
                colName = colName.Substring(0, colName.Length - 2);
                BaseInfo obj = (BaseInfo)((BaseInfo)node).GetProperty(colName);
                if (obj != null)
                {
                    // A separator is always written first, which assumes the connected collections
                    // or the node's data came before it. This call also requires the separator
                    // callback to be set.
                    settings.ProcessArraySeparatorCallback(settings);
                    TraverseObjectStructure(childObjectSettings, (GeneralizedInfo)obj, 0);
                }
            }
            return colName;
        }


        /// <summary>
        /// Traverses tree node collection
        /// </summary>
        /// <param name="settings">Traverse object settings</param>
        /// <param name="collection">Collection of tree nodes</param>
        private static void TraverseTreeCollection(TraverseObjectSettings settings, IEnumerable<TreeNode> collection, string name, int currentLevel)
        {
            // A separator parts the named array from the data written before it
            if (settings.ProcessArraySeparatorCallback != null)
            {
                settings.ProcessArraySeparatorCallback(settings);
            }

            if (settings.ProcessStartCollectionCallback != null)
            {
                settings.ProcessStartCollectionCallback(settings, name, true);
            }

            bool separator = false;
            foreach (TreeNode node in collection)
            {
                if (settings.ProcessArraySeparatorCallback != null)
                {
                    if (separator)
                    {
                        settings.ProcessArraySeparatorCallback(settings);
                    }
                }

                CallItemCallback(settings, false);
                TraverseObjectStructure(settings, node, currentLevel + 1);
                CallItemCallback(settings, true);

                separator = true;
            }

            if (settings.ProcessEndCollectionCallback != null)
            {
                settings.ProcessEndCollectionCallback(settings, name, true);
            }
        }


        #region "Object export method"

        /// <summary>
        /// Exports the object to the target format defined by the settings.
        /// </summary>
        /// <param name="settings">Object export settings</param>
        /// <param name="infoObj">Object to export</param>
        public static string ExportObject(ExportObjectSettings settings, BaseInfo infoObj)
        {
            string result = null;

            // Get result from cache if cashing allowed
            var storageKey = "objectdata|" + infoObj.ObjectType + "|" + infoObj.Generalized.ObjectID;
            // The cache key and storage key together identify the result for this request. The
            // translation helper is stored under the same key with a "|TH" suffix.
            var key = settings.RequestStockKey;
            // Objects with no ID (zero or negative) are never read from the cache, but the result
            // is still cached below under the key for ID 0.
            if (CMSActionContext.CurrentUseCache && (infoObj.Generalized.ObjectID > 0))
            {
                result = GetResultFromCache(settings, storageKey, key);
                if (result != null)
                {
                    return result;
                }
            }

            CMSHierarchyHelper helper = new CMSHierarchyHelper(settings, (GeneralizedInfo)infoObj);

            // Static settings callbacks are bound to this helper instance, so the same settings
            // object must not be used for two exports at once. The callbacks are left bound after
            // the export.
            settings.ProcessObjectCallback = helper.ProcessObjectMethod;
            settings.ProcessIDCallback = helper.ProcessIDMethod;
            settings.ProcessStartCollectionCallback = helper.ProcessStartCollectionMethod;
            settings.ProcessArraySeparatorCallback = helper.ProcessArraySeparatorMethod;
            settings.ProcessEndCollectionCallback = helper.ProcessEndCollectionMethod;
            settings.ProcessItemCallback = helper.ProcessItemMethod;

            result = helper.ExportObject();

            // Cache result if cashing is allowed
            CacheExportResult(settings, result, storageKey, key);

            return result;
        }


        /// <summary>
        /// Exports the object to the target format defined by the settings.
        /// </summary>
        /// <param name="settings">Object export settings</param>
        /// <param name="node">Node to export</param>
        public static string ExportObject(ExportObjectSettings settings, TreeNode node)
        {
            string result = null;

            // Get result from cache if cashing allowed
            var storageKey = "documentdata|" + node.NodeClassName + "|" + node.DocumentID;
            var key = settings.RequestStockKey;
            if (CMSActionContext.CurrentUseCache && (node.DocumentID > 0))
            {
                result = GetResultFromCache(settings, storageKey, key);
                if (result != null)
                {
                    return result;
                }
            }

            CMSHierarchyHelper helper = new CMSHierarchyHelper(settings, node);
            settings.ProcessObjectCallback = helper.ProcessObjectMethod;
            settings.ProcessIDCallback = helper.ProcessIDMethod;
            settings.ProcessStartCollectionCallback = helper.ProcessStartCollectionMethod;
            settings.ProcessArraySeparatorCallback = helper.ProcessArraySeparatorMethod;
            settings.ProcessEndCollectionCallback = helper.ProcessEndCollectionMethod;
            settings.ProcessItemCallback = helper.ProcessItemMethod;

            result = helper.ExportObject();

            // Cache result if requested and allowed
            CacheExportResult(settings, result, storageKey, key);

            return result;
        }

        #endregion


        #region "Cache methods"

        /// <summary>
        /// Caches the export result.
        /// </summary>
        /// <param name="settings">Settings</param>
        /// <param name="export">Export result</param>
        /// <param name="storageKey">Storage key</param>
        /// <param name="key">Name of the key in the storage</param>
        private static void CacheExportResult(ExportObjectSettings settings, string export, string storageKey, string key)
        {
            if (CMSActionContext.CurrentUseCache)
            {
                RequestStockHelper.Add(storageKey, key, export);
                if (settings.TranslationHelper != null)
                {
                    // The helper is stored next to the string so that a later cache hit can
                    // restore the same translation records.
                    RequestStockHelper.Add(storageKey, key + "|TH", settings.TranslationHelper);
                }
            }
        }


        /// <summary>
        /// Gets the export result from cache.
        /// </summary>
        /// <param name="settings">Settings</param>
        /// <param name="storageKey">Storage key</param>
        /// <param name="key">Name of the key in the storage</param>
        private static string GetResultFromCache(ExportObjectSettings settings, string storageKey, string key)
        {
            // When the caller supplied a translation helper, a cached string is only used if its
            // helper was cached too; otherwise the export is redone so that
            // settings.TranslationHelper gets its registered records.
            if (settings.TranslationHelper != null)
            {
                TranslationHelper th = RequestStockHelper.GetItem(storageKey, key + "|TH") as TranslationHelper;
                if (th != null)
                {
                    // The caller's helper is replaced by the cached one, so records already
                    // registered on the caller's helper are not carried over.
                    settings.TranslationHelper = th;
                }
                else
                {
                    return null;
                }
            }

            return RequestStockHelper.GetItem(storageKey, key) as string;
        }

        #endregion


        /// <summary>
        /// Exports the object data to the target format. Returns the data.
        /// </summary>
        public string ExportObject()
        {
            // With neither a node nor an info object, nothing is traversed and the result is
            // empty, even for the feed formats.
            bool hasObjectData = (mNode != null) || (mInfo != null);

            if (hasObjectData)
            {
                // Export the data
                if (mSettings.IncludeObjectData)
                {
                    if (mNode != null)
                    {
                        TraverseObjectStructure(mSettings, mNode, 0);
                    }
                    else if (mInfo != null)
                    {
                        TraverseObjectStructure(mSettings, mInfo, 0);
                    }

                    // The translation table is written after the traversal, because
                    // ProcessIDMethod fills mTranslations during the traversal.
                    ProcessTranslations(mSettings, mTranslations, mResultBuilder);
                }

                // Export the metadata
                if (mSettings.IncludeMetadata)
                {
                    // In JSON, metadata is a pair inside the root object, so it needs a separator
                    // only when object data was already written.
                    if ((mResultBuilder.Length > 0) && (mSettings.Format == ExportFormatEnum.JSON))
                    {
                        mResultBuilder.Append(", ");
                    }

                    // Get the object
                    object obj = null;
                    if (mNode != null)
                    {
                        obj = mNode;
                    }
                    else if (mInfo != null)
                    {
                        // Cloning keeps columns that the clone carries but the stored object
                        // doesn't, so the metadata column list covers them.
                        if (!mInfo.IsClone)
                        {
                            // Clone the object when not already a clone. This is to preserve columns which are not normally included in the object (like FormDefinition in form version)
                            obj = mInfo.Clone();
                        }
                        else
                        {
                            obj = mInfo;
                        }
                    }

                    // Get metadata for object
                    mResultBuilder.Append(GetMetadata(mSettings, obj));
                }

                // Get the result
                string result = WrapResult(mSettings, mResultBuilder.ToString());

                if ((mSettings.Format == ExportFormatEnum.ATOM) || (mSettings.Format == ExportFormatEnum.RSS))
                {
                    // The ATOM and RSS formats are built on top of the XML output: the wrapped XML
                    // string is re-read as a stream and embedded as the item's XML content, so the
                    // XML produced above has to be well formed.
                    XmlReader reader = new XmlTextReader(GeneralStream.New(MemoryStream.New(Encoding.UTF8.GetBytes(result))));
                    SyndicationContent content = SyndicationContent.CreateXmlContent(reader);

                    SyndicationItem item = null;
                    if (mNode != null)
                    {
                        // When the node has no modified or published date, DateTimeOffset.MaxValue
                        // is used, so such items sort as the newest in a feed.
                        var modifiedDateTime = DateTimeOffset.MaxValue;

                        if (mNode.GetValue("DocumentModifiedWhen") != null)
                        {
                            // If the value is present but can't be parsed, DATETIME_NOT_SELECTED
                            // is used instead, and the cast to DateTimeOffset treats it as a local
                            // time.
                            modifiedDateTime = (DateTimeOffset)ValidationHelper.GetDateTime(mNode.GetValue("DocumentModifiedWhen"), DataHelper.DATETIME_NOT_SELECTED);
                        }

                        var publishedDateTime = DateTimeOffset.MaxValue;
                        if (mNode.GetValue("DocumentLastPublished") != null)
                        {
                            publishedDateTime = (DateTimeOffset)ValidationHelper.GetDateTime(mNode.GetValue("DocumentLastPublished"), DataHelper.DATETIME_NOT_SELECTED);
                        }

                        item = new SyndicationItem(mNode.GetDocumentName(), content, mSettings.ExportItemURI, mNode.NodeID.ToString(), modifiedDateTime);
                        item.PublishDate = publishedDateTime;
                    }
                    else if (mInfo != null)
                    {
                        item = new SyndicationItem(mInfo.ObjectCodeName, content, mSettings.ExportItemURI, mInfo.ObjectID.ToString(), mInfo.ObjectLastModified);
                        item.PublishDate = mInfo.ObjectLastModified;
                    }

                    StringBuilder sbResult = new StringBuilder();
                    XmlWriterSettings writerSettings = new XmlWriterSettings();
                    writerSettings.OmitXmlDeclaration = true;
                    writerSettings.Indent = true;
                    writerSettings.CheckCharacters = false;
                    XmlWriter writer = XmlWriter.Create(sbResult, writerSettings);
                    // Save feed in specific format
                    if (mSettings.Format == ExportFormatEnum.ATOM)
                    {
                        item.SaveAsAtom10(writer);
                    }
                    else
                    {
                        item.SaveAsRss20(writer);
                    }
                    // Make sure all text is written
                    writer.Flush();

                    result = sbResult.ToString();
                }

                return result;
            }
            return "";
        }


        /// <summary>
        /// Handler for the process object callback.
        /// </summary>
        private void ProcessObjectMethod(TraverseObjectSettings settings, ICMSObject obj, int currentLevel)
        {
            ExportObjectSettings thisSettings = (ExportObjectSettings)settings;

            // Generate output
            if (obj is TreeNode)
            {
                TreeNode node = (TreeNode)obj;
                switch (thisSettings.Format)
                {
                    case ExportFormatEnum.JSON:
                        string json = node.ToJSON(null, thisSettings.Binary);
                        // Every node loses its braces, like the info objects below; ProcessItemMethod,
                        // or WrapResult at the root, supplies the enclosing braces.
                        // Remove the JSON brackets to have XML/JSON result consistent
                        json = json.Substring(1, json.Length - 2);
                        mResultBuilder.Append(json);
                        break;

                    default:
                        mResultBuilder.Append(node.ToXML(node.NodeClassName, thisSettings.Binary));
                        break;
                }
            }
            else
            {
                GeneralizedInfo generalInfo = (GeneralizedInfo)obj;

                switch (thisSettings.Format)
                {
                    case ExportFormatEnum.JSON:
                        string json = generalInfo.ToJSON(null, thisSettings.Binary);
                        // Every info object has its outer braces removed at every level;
                        // ProcessItemMethod, or WrapResult at the root, supplies the enclosing
                        // braces. For example, {"A":1} becomes "A":1 and then { "A":1 }.
                        json = json.Substring(1, json.Length - 2);
                        mResultBuilder.Append(json);
                        break;

                    default:
                        mResultBuilder.Append(generalInfo.ToXML(CMSObjectHelper.GetTableName(generalInfo), thisSettings.Binary));
                        break;
                }
            }
        }


        /// <summary>
        /// Handler for the process item before/after callback.
        /// </summary>
        private void ProcessItemMethod(TraverseObjectSettings settings, bool isEnd)
        {
            ExportObjectSettings thisSettings = (ExportObjectSettings)settings;

            // Add brackets before and after an item when exporting a JSON collection
            if (thisSettings.Format == ExportFormatEnum.JSON)
            {
                if (isEnd)
                {
                    mResultBuilder.Append(" }");
                }
                else
                {
                    mResultBuilder.Append("{ ");
                }
            }
        }


        /// <summary>
        /// Handler for the process ID callback.
        /// </summary>
        private void ProcessIDMethod(TraverseObjectSettings settings, ICMSObject obj, string columnName, string objectType, bool required)
        {
            // Missing or non-numeric IDs become 0 and are still recorded.
            int id = ValidationHelper.GetInteger(((ISimpleDataContainer)obj).GetValue(columnName), 0);
            AddTranslation(objectType, id, mTranslations);
        }


        /// <summary>
        /// Handler for the process start collection callback.
        /// </summary>
        private void ProcessStartCollectionMethod(TraverseObjectSettings settings, string name, bool isArray)
        {
            ExportObjectSettings thisSettings = (ExportObjectSettings)settings;

            if (isArray)
            {
                switch (thisSettings.Format)
                {
                    case ExportFormatEnum.JSON:
                        // In JSON, arrays are named pairs. The comma before them is written by the
                        // caller or the separator callback, never here.
                        mResultBuilder.Append("\"" + name + "\": [");
                        break;
                }
            }
            else
            {
                AppendNode(thisSettings, mResultBuilder, name, false);
            }
        }


        /// <summary>
        /// Handler for the process array separator callback.
        /// </summary>
        private void ProcessArraySeparatorMethod(TraverseObjectSettings settings)
        {
            ExportObjectSettings thisSettings = (ExportObjectSettings)settings;

            switch (thisSettings.Format)
            {
                case ExportFormatEnum.JSON:
                    mResultBuilder.Append(", ");
                    break;
            }
        }


        /// <summary>
        /// Handler for the process end collection callback.
        /// </summary>
        private void ProcessEndCollectionMethod(TraverseObjectSettings settings, string name, bool isArray)
        {
            ExportObjectSettings thisSettings = (ExportObjectSettings)settings;

            if (isArray)
            {
                switch (thisSettings.Format)
                {
                    case ExportFormatEnum.JSON:
                        mResultBuilder.Append("]");
                        break;
                }
            }
            else
            {
                AppendNode(thisSettings, mResultBuilder, name, true);
            }
        }


        /// <summary>
        /// Process Translation table, add sites table
        /// </summary>
        private static void ProcessTranslations(TraverseObjectSettings settings, Hashtable translations, StringBuilder sb)
        {
            ExportObjectSettings thisSettings = (ExportObjectSettings)settings;

            TranslationHelper th = thisSettings.TranslationHelper;
            if ((settings.IncludeTranslations) && (th == null))
            {
                th = new TranslationHelper();
            }

            // Create translation table
            if (translations != null && th != null)
            {
                string[] excluded = null;
                if (settings.ExcludedNames != null)
                {
                    excluded = settings.ExcludedNames.ToArray();
                }

                foreach (object key in translations.Keys)
                {
                    List<int> ids = (List<int>)translations[key];
                    // Site records are registered with no site column, and every other type gets
                    // "##AUTO##". Keys here are always lower case because AddTranslation lowers
                    // them.
                    string siteidcol = ((string)key == "cms.site") ? null : "##AUTO##";
                    th.RegisterRecords((string)key, ids, siteidcol, excluded);
                }
            }

            // This dereferences th. It is non-null whenever IncludeTranslations is true, because
            // one is created above when none is supplied.
            if ((settings.IncludeTranslations) && (!DataHelper.DataSourceIsEmpty(th.TranslationTable)))
            {
                switch (thisSettings.Format)
                {
                    case ExportFormatEnum.JSON:
                        sb.Append(", \"translations\": ");
                        sb.Append(th.TranslationTable.ToJSON(false));
                        break;

                    default:
                        AppendNode(thisSettings, sb, "translations", false);

                        StringBuilder resultsb = new StringBuilder();
                        XmlWriter writer = new XmlTextWriter(new StringWriter(resultsb));
                        th.TranslationTable.WriteXml(writer, XmlWriteMode.IgnoreSchema, false);
                        string result = resultsb.ToString();
                        if (!String.IsNullOrEmpty(result))
                        {
                            // The text between the first '>' and the last '<' is kept, which drops
                            // the outer element written by WriteXml. For example, <X><row/></X>
                            // becomes <row/>. If either character is missing, the indexes go wrong
                            // and Substring throws.
                            int start = result.IndexOfCSafe('>');
                            int end = result.LastIndexOfCSafe('<');
                            result = result.Substring(start + 1, end - start - 1);
                        }
                        sb.Append(result);

                        AppendNode(thisSettings, sb, "translations", true);
                        break;
                }
            }
        }


        /// <summary>
        /// Wraps the exported result.
        /// </summary>
        /// <param name="settings">Export settings holding info about wrapping</param>
        /// <param name="code">Code</param>
        private static string WrapResult(ExportObjectSettings settings, string code)
        {
            // Add curly brackets for JSON format
            if (settings.Format == ExportFormatEnum.JSON)
            {
                // The root braces wrap all the JSON pairs collected so far. This works because the
                // root object was appended without braces.
                code = "{ " + code + " }";
            }

            if (!String.IsNullOrEmpty(settings.RootName))
            {
                switch (settings.Format)
                {
                    case ExportFormatEnum.JSON:
                        // With a root name the JSON becomes { "Root": { ... } }, and XML becomes
                        // <Root>...</Root>. An empty or null RootName leaves the result unwrapped.
                        code = "{ \"" + settings.RootName + "\": " + code + " }";
                        break;

                    default:
                        code = "<" + settings.RootName + ">" + code + "</" + settings.RootName + ">";
                        break;
                }
            }

            return code;
        }


        /// <summary>
        /// Appends a new node to the output based on format and settings.
        /// </summary>
        /// <param name="settings">Settings</param>
        /// <param name="sb">String builder</param>
        /// <param name="nodeName">Node name</param>
        /// <param name="endTag">Indicates whether a start or end tag is requested</param>
        private static void AppendNode(ExportObjectSettings settings, StringBuilder sb, string nodeName, bool endTag)
        {
            // With CreateHierarchy off, named collections add no markup. In JSON only a ", "
            // separator is written, so that sibling pairs stay comma separated, and nothing is
            // written for end tags.
            if (settings.CreateHierarchy)
            {
                switch (settings.Format)
                {
                    case ExportFormatEnum.JSON:
                        if (endTag)
                        {
                            sb.Append(" }");
                        }
                        else
                        {
                            // A nested object starts with a comma, which assumes at least one pair
                            // has already been written in the enclosing object.
                            sb.Append(", \"" + nodeName + "\": { ");
                        }
                        break;

                    default:
                        sb.Append("<" + (endTag ? "/" : "") + nodeName + ">");
                        break;
                }
            }
            else if (!endTag && (settings.Format == ExportFormatEnum.JSON))
            {
                // Add separator if required
                sb.Append(", ");
            }
        }


        /// <summary>
        /// Adds new translation to translation table.
        /// </summary>
        /// <param name="objectType">Object type</param>
        /// <param name="id">ID of object</param>
        /// <param name="translationTable">Translation list.</param>
        private static void AddTranslation(string objectType, int id, Hashtable translationTable)
        {
            string otype = objectType.ToLowerCSafe();
            // IDs are collected per lower-cased object type, with no duplicates. A zero ID, from a
            // missing or unparsable value, is still added.
            List<int> ids = (List<int>)translationTable[otype] ?? new List<int>();

            // List.Contains is linear, so collecting n IDs for one type costs O(n²).
            if (!ids.Contains(id))
            {
                ids.Add(id);
            }

            translationTable[otype] = ids;
        }


        /// <summary>
        /// Gets the metadata result.
        /// </summary>
        /// <param name="settings">Settings object</param>
        /// <param name="obj">Object for which metadata is constructed</param>
        private static string GetMetadata(ExportObjectSettings settings, object obj)
        {
            if ((obj != null) && (settings != null))
            {
                bool isProperties = false;
                string metadata = GetListOfColumns(obj, out isProperties);

                switch (settings.Format)
                {
                    case ExportFormatEnum.JSON:
                        Hashtable ht = new Hashtable();
                        ht["type"] = obj.GetType().ToString();
                        ht["columns"] = isProperties ? "" : metadata;
                        ht["properties"] = isProperties ? metadata : "";
                        JavaScriptSerializer js = new JavaScriptSerializer();
                        string json = js.Serialize(ht);
                        json = "\"metadata\": " + json;
                        return json;

                    default:
                        XmlWriterSettings xwSettings = new XmlWriterSettings();
                        xwSettings.OmitXmlDeclaration = true;
                        xwSettings.Indent = true;
                        xwSettings.CheckCharacters = false;

                        StringBuilder sb = new StringBuilder();
                        XmlWriter xtw = XmlWriter.Create(sb, xwSettings);
                        xtw.WriteStartElement("metadata");
                        xtw.WriteElementString("type", obj.GetType().ToString());
                        xtw.WriteElementString("columns", isProperties ? "" : metadata);
                        xtw.WriteElementString("properties", isProperties ? metadata : "");
                        xtw.WriteEndElement();
                        xtw.Flush();
                        xtw.Close();

                        return sb.ToString();
                }
            }
            return "";
        }


        /// <summary>
        /// Gets the list of columns from the passed object separated by a colon.
        /// </summary>
        /// <param name="obj">Object from which columns are obtained</param>
        /// <param name="isProperties">Indicates whether the object has columns or properties</param>
        private static string GetListOfColumns(object obj, out bool isProperties)
        {
            StringBuilder sb = new StringBuilder();
            isProperties = false;

            if (obj is DataRow)
            {
                DataRow dr = (DataRow)obj;
                foreach (DataColumn dc in dr.Table.Columns)
                {
                    sb.Append(";" + dc.ColumnName);
                }
            }
            else if (obj is DataRowView)
            {
                DataRowView drv = (DataRowView)obj;
                foreach (DataColumn dc in drv.DataView.Table.Columns)
                {
                    sb.Append(";" + dc.ColumnName);
                }
            }
            else if (obj is IContext)
            {
                var context = (IContext)obj;
                foreach (string prop in context.Properties)
                {
                    sb.Append(";" + prop);
                }
                isProperties = true;
            }
            else if (obj is IHierarchicalObject)
            {
                IHierarchicalObject info = (IHierarchicalObject)obj;
                foreach (string prop in info.Properties)
                {
                    sb.Append(";" + prop);
                }
                isProperties = true;
            }
            else if (obj is IDataContainer)
            {
                IDataContainer container = (IDataContainer)obj;
                foreach (string columnName in container.ColumnNames)
                {
                    sb.Append(";" + columnName);
                }
            }

            string result = sb.ToString();
            if (!string.IsNullOrEmpty(result))
            {
                result = result.Substring(1);
            }

            return result;
        }

        #endregion


        #region "Static methods"

        /// <summary>
        /// Imports objects using XML data from staging service
        /// </summary>
        /// <param name="operation">Operation</param>
        /// <param name="obj">Info object</param>
        /// <param name="xml">XML with data to import</param>
        public static TranslationHelper LoadObjectFromXML(OperationTypeEnum operation, BaseInfo obj, string xml)
        {
            return LoadObjectFromXML(operation, obj, xml, true, false);
        }


        /// <summary>
        /// Imports objects using XML data from staging service
        /// </summary>
        /// <param name="operation">Operation</param>
        /// <param name="obj">Info object</param>
        /// <param name="xml">XML with data to import</param>
        /// <param name="disconnectObject">If true, the object is disconnected before</param>
        /// <param name="updateMode">If true, the existing objects are updated by the class structure info class instead of its defined classes</param>
        public static TranslationHelper LoadObjectFromXML(OperationTypeEnum operation, BaseInfo obj, string xml, bool disconnectObject, bool updateMode)
        {
            return LoadObjectFromXML(operation, obj, xml, disconnectObject, updateMode, null);
        }


        /// <summary>
        /// Imports objects using XML data from staging service
        /// </summary>
        /// <param name="operation">Operation</param>
        /// <param name="obj">Info object</param>
        /// <param name="xml">XML with data to import</param>
        /// <param name="disconnectObject">If true, the object is disconnected before</param>
        /// <param name="updateMode">If true, the existing objects are updated by the class structure info class instead of its defined classes</param>
        public static TranslationHelper LoadObjectFromXML(OperationTypeEnum operation, BaseInfo obj, string xml, bool disconnectObject, bool updateMode, string cultureName)
        {
            // Prepare the dataset structure
            DataSet ds = CMSObjectHelper.GetObjectsDataSet(operation, (GeneralizedInfo)obj, true);

            // Ensure the translation table
            if (!updateMode)
            {
                // The empty translation table is added only when not updating, so
                // ReadDataSetFromXml has somewhere to put the sent translation rows. In update
                // mode the ObjectTranslation lookup finds nothing unless the object dataset
                // already has that table.
                DataTable tt = TranslationHelper.GetEmptyTable();
                ds.Tables.Add(tt);
            }

            // Load the dataset by the xml
            XmlParserContext context = new XmlParserContext(null, null, null, XmlSpace.None);
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.ConformanceLevel = ConformanceLevel.Auto;
            settings.CheckCharacters = false;
            // The XML is parsed as an element fragment, and Auto conformance lets several
            // top-level elements be read.
            XmlTextReader textReader = new XmlTextReader(xml, XmlNodeType.Element, context);
            // DTDs are prohibited and external resolution is disabled, so the sent XML can't pull
            // in external entities.
            textReader.DtdProcessing = DtdProcessing.Prohibit;
            textReader.XmlResolver = null;
            XmlReader reader = XmlReader.Create(textReader, settings);

            // Read the XML to the dataset
            List<string> loadedColumns;
            DataHelper.ReadDataSetFromXml(ds, reader, null, null, null, out loadedColumns, cultureName);

            TranslationHelper th = new TranslationHelper(ds.Tables["ObjectTranslation"]);

            // Only in update mode are the loaded columns passed on, so only the columns actually
            // present in the data overwrite the object. Otherwise every column of the row is
            // applied.
            LoadObjectFromDataSet((GeneralizedInfo)obj, ds, disconnectObject, updateMode ? loadedColumns : null);

            return th;
        }


        /// <summary>
        /// Imports objects using JSON data from staging service
        /// </summary>
        /// <param name="obj">Info object</param>
        /// <param name="json">JSON with data to import</param>
        public static TranslationHelper LoadObjectFromJSON(BaseInfo obj, string json)
        {
            return LoadObjectFromJSON(obj, json, true);
        }


        /// <summary>
        /// Imports objects using JSON data from staging service
        /// </summary>
        /// <param name="obj">Info object</param>
        /// <param name="json">JSON with data to import</param>
        public static TranslationHelper LoadObjectFromJSON(BaseInfo obj, string json, bool disconnectObject)
        {
            return LoadObjectFromJSON(obj, json, disconnectObject, false);
        }


        /// <summary>
        /// Imports objects using JSON data from staging service
        /// </summary>
        /// <param name="obj">Info object</param>
        /// <param name="json">JSON with data to import</param>
        /// <param name="disconnectObject">Indicates if object should be disconnected before the import</param>
        /// <param name="updateMode">If true, the existing objects are updated by the class structure info class instead of its defined classes</param>
        public static TranslationHelper LoadObjectFromJSON(BaseInfo obj, string json, bool disconnectObject, bool updateMode)
        {
            // Prepare the dataset structure
            DataSet ds = CMSObjectHelper.GetObjectsDataSet(OperationTypeEnum.Synchronization, (GeneralizedInfo)obj, true);

            DataTable tt = TranslationHelper.GetEmptyTable();
            ds.Tables.Add(tt);

            JavaScriptSerializer js = new JavaScriptSerializer();
            IDictionary dictionary = (IDictionary)js.DeserializeObject(json);

            // The JSON root is treated as a single row of the first table. Nested arrays are
            // routed to tables named by their key.
            List<string> loadedColumns = LoadDataSetFromJSON(ds, ds.Tables[0].TableName, new object[] { dictionary });
            if (!updateMode)
            {
                loadedColumns = null;
            }

            TranslationHelper th = new TranslationHelper(tt);
            LoadObjectFromDataSet((GeneralizedInfo)obj, ds, disconnectObject, loadedColumns);

            return th;
        }


        /// <summary>
        /// Imports objects using XML data from staging service
        /// </summary>
        /// <param name="node">Tree Node</param>
        /// <param name="xml">XML with data to import</param>
        public static TranslationHelper LoadObjectFromXML(TreeNode node, string xml)
        {
            return LoadObjectFromXML(node, xml, true, false, true);
        }


        /// <summary>
        /// Imports objects using XML data from staging service.
        /// </summary>
        /// <param name="node">Tree node</param>
        /// <param name="xml">XML with data to import</param>
        /// <param name="disconnectObject">If true, the object is disconnected before</param>
        /// <param name="updateMode">If true, the existing objects are updated by the class structure info class instead of its defined classes</param>
        /// <param name="prepareStructure">If true, the update mode is ignored so there'll be used the data structure of the defined class</param>
        public static TranslationHelper LoadObjectFromXML(TreeNode node, string xml, bool disconnectObject, bool updateMode, bool prepareStructure)
        {
            return LoadObjectFromXML(node, xml, disconnectObject, updateMode, prepareStructure, null);
        }


        /// <summary>
        /// Imports objects using XML data from staging service.
        /// </summary>
        /// <param name="node">Tree node</param>
        /// <param name="xml">XML with data to import</param>
        /// <param name="disconnectObject">If true, the object is disconnected before</param>
        /// <param name="updateMode">If true, the existing objects are updated by the class structure info class instead of its defined classes</param>
        /// <param name="prepareStructure">If true, the update mode is ignored so there'll be used the data structure of the defined class</param>
        public static TranslationHelper LoadObjectFromXML(TreeNode node, string xml, bool disconnectObject, bool updateMode, bool prepareStructure, string cultureName)
        {
            // When the node has no class yet, the class is found from the data: first by the
            // NodeClassID found in it, then by the name of the first element or key.
            string className = String.IsNullOrEmpty(node.NodeClassName) ? GetNodeClassName(xml, ExportFormatEnum.XML) : node.NodeClassName;

            DataSet ds = ClassStructureInfo.GetTreeNodeDataSet(className, true, true);
            if (ds.Tables.Count > 0)
            {
                // The table is renamed to the safe class name so that it matches the element names
                // in the XML.
                ds.Tables[0].TableName = TranslationHelper.GetSafeClassName(className);
            }

            // Ensure the translation table
            if (!updateMode && !ds.Tables.Contains("ObjectTranslation"))
            {
                DataTable tt = TranslationHelper.GetEmptyTable();
                ds.Tables.Add(tt);
            }

            // Load the dataset by the xml
            XmlParserContext context = new XmlParserContext(null, null, null, XmlSpace.None);
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.ConformanceLevel = ConformanceLevel.Auto;
            settings.CheckCharacters = false;
            XmlTextReader textReader = new XmlTextReader(xml, XmlNodeType.Element, context);
            textReader.DtdProcessing = DtdProcessing.Prohibit;
            textReader.XmlResolver = null;
            XmlReader reader = XmlReader.Create(textReader, settings);

            // Read the XML to the dataset
            List<string> loadedColumns = null;
            DataHelper.ReadDataSetFromXml(ds, reader, null, null, null, out loadedColumns, cultureName);

            TranslationHelper th = new TranslationHelper(ds.Tables["ObjectTranslation"]);
            LoadObjectFromDataSet(node, ds, disconnectObject, updateMode ? loadedColumns : null);

            return th;
        }


        /// <summary>
        /// Imports objects using JSON data from staging service
        /// </summary>
        /// <param name="node">Tree node</param>
        /// <param name="json">JSON with data to import</param>
        public static TranslationHelper LoadObjectFromJSON(TreeNode node, string json)
        {
            return LoadObjectFromJSON(node, json, true, false);
        }


        /// <summary>
        /// Imports objects using JSON data from staging service
        /// </summary>
        /// <param name="node">Tree node</param>
        /// <param name="json">JSON with data to import</param>
        /// <param name="disconnectObject">If true, the object is disconnected before</param>
        public static TranslationHelper LoadObjectFromJSON(TreeNode node, string json, bool disconnectObject)
        {
            return LoadObjectFromJSON(node, json, disconnectObject, false);
        }


        /// <summary>
        /// Imports objects using JSON data from staging service
        /// </summary>
        /// <param name="node">Tree node</param>
        /// <param name="json">JSON with data to import</param>
        /// <param name="disconnectObject">If true, the object is disconnected before</param>
        /// <param name="updateMode">If true, the existing objects are updated by the class structure info class instead of its defined classes</param>
        public static TranslationHelper LoadObjectFromJSON(TreeNode node, string json, bool disconnectObject, bool updateMode)
        {
            string className = String.IsNullOrEmpty(node.NodeClassName) ? GetNodeClassName(json, ExportFormatEnum.JSON) : node.NodeClassName;

            DataSet ds = ClassStructureInfo.GetTreeNodeDataSet(className, true, true);
            // If no dataset is returned, an empty translation helper comes back and the node is
            // left untouched.
            if (ds != null)
            {
                // Dots are replaced with underscores to match the table naming that
                // LoadDataSetFromJSON looks up, for example cms.menuitem becomes cms_menuitem.
                ds.Tables[0].TableName = className.Replace(".", "_");

                DataTable tt = TranslationHelper.GetEmptyTable();
                ds.Tables.Add(tt);

                JavaScriptSerializer js = new JavaScriptSerializer();
                IDictionary dictionary = (IDictionary)js.DeserializeObject(json);

                TranslationHelper th = new TranslationHelper(tt);
                List<string> loadedColumns = LoadDataSetFromJSON(ds, ds.Tables[0].TableName, new object[] { dictionary });
                if (!updateMode)
                {
                    loadedColumns = null;
                }

                LoadObjectFromDataSet(node, ds, disconnectObject, loadedColumns);

                return th;
            }
            return new TranslationHelper();
        }


        /// <summary>
        /// Gets the node class name based on export format, consider the values exported in the node.
        /// </summary>
        /// <param name="nodeData">Node export data</param>
        /// <param name="format">Export data format</param>
        public static string GetNodeClassName(string nodeData, ExportFormatEnum format)
        {
            return GetNodeClassName(nodeData, format, true);
        }


        /// <summary>
        /// Gets the node class name based on export format.
        /// </summary>
        /// <param name="nodeData">Node export data</param>
        /// <param name="format">Export data format</param>
        /// <param name="tryToGetByClassId">If true, the node class is searched in database according to the class ID</param>
        public static string GetNodeClassName(string nodeData, ExportFormatEnum format, bool tryToGetByClassId)
        {
            string className = null;

            // The class ID lookup runs first, so the document type is kept even when element names
            // can't be mapped back.
            if (tryToGetByClassId)
            {
                // Try to load by class ID at first to also keep the document type
                Match m = null;
                switch (format)
                {
                    case ExportFormatEnum.JSON:
                        m = NodeClassJSONRegex.Match(nodeData);
                        break;

                    default:
                        m = NodeClassXMLRegex.Match(nodeData);
                        break;
                }

                // Get the site and node ID token
                if (m != null && m.Success)
                {
                    // An ID that matches no class returns no data class, and the code falls back
                    // to parsing the names.
                    int classId = ValidationHelper.GetInteger(m.Groups["classid"].Value, 0);
                    var dci = DataClassInfoProvider.GetDataClass(classId);
                    if (dci != null)
                    {
                        className = dci.ClassName;
                    }
                }
            }


            // Try to get the document type from XMLorJSON serialization
            if (string.IsNullOrEmpty(className))
            {
                // Trim whitespace at xml beginning
                string xml = nodeData.Trim();
                int endIndex = -1;
                switch (format)
                {
                    case ExportFormatEnum.JSON:
                        // JSON is expected to start with {"class_name":. The name runs from after
                        // {" to the next quote, so it only gives a name when there is no whitespace
                        // between the brace and the quote. For example, {"cms_menuitem": gives
                        // cms.menuitem.
                        endIndex = xml.IndexOf('\"', 2);
                        if (endIndex > 2)
                        {
                            // Replace underscores by dots
                            className = xml.Substring(2, endIndex - 2).Replace("_", ".");
                        }
                        break;

                    default:
                        // Remove the DataSet tag
                        if (xml.StartsWithCSafe("<NewDataSet>"))
                        {
                            xml = xml.Remove(0, "<NewDataSet>".Length);
                            // Trim whitespace at xml beginning after removing the tag
                            xml = xml.Trim();
                        }
                        endIndex = xml.IndexOfCSafe('>');
                        // For <cms_menuitem> this gives cms.menuitem. An element with attributes
                        // would keep them in the name, and underscores that belong to the class
                        // name are turned into dots too.
                        if (endIndex > 1)
                        {
                            // Replace underscores by dots
                            className = xml.Substring(1, endIndex - 1).Replace("_", ".");
                        }
                        break;
                }
            }

            return className;
        }


        /// <summary>
        /// Prepares the dataset and fills the data by JSON object from staging service
        /// </summary>
        /// <param name="ds">Dataset where the data should be filled</param>
        /// <param name="tableName">Table name</param>
        /// <param name="values">Object to proceed</param>
        private static List<string> LoadDataSetFromJSON(DataSet ds, string tableName, IEnumerable<object> values)
        {
            // Keys are mapped to tables by replacing dots with underscores. Unknown keys return an
            // empty column list and their rows are dropped.
            DataTable dt = ds.Tables[tableName.Replace(".", "_")];
            if (dt != null)
            {
                // Create list to find out all the columns in the collection
                List<string> loadedColumns = new List<string>();

                // Prepare the columns
                foreach (IDictionary dicRow in values)
                {
                    // Create a new row
                    DataRow dr = dt.NewRow();

                    foreach (DictionaryEntry kvp in dicRow)
                    {
                        if (kvp.Value is object[])
                        {
                            // Column names from nested tables are merged into one list, so a
                            // column updated in a child table counts for every table.
                            loadedColumns.AddRange(LoadDataSetFromJSON(ds, kvp.Key.ToString(), (object[])kvp.Value));
                        }
                        else
                        {
                            if (kvp.Value != null)
                            {
                                // Null values are left as DBNull but are still listed as loaded,
                                // so in update mode they clear the column.
                                dr[kvp.Key.ToString()] = kvp.Value;
                            }

                            loadedColumns.Add(kvp.Key.ToString().ToLowerCSafe());
                        }
                    }

                    dt.Rows.Add(dr);
                }

                return loadedColumns;
            }

            return new List<string>();
        }


        /// <summary>
        /// Fills the object by data from DataSet passed.
        /// </summary>
        /// <param name="node">Tree node</param>
        /// <param name="ds">DataSet with data</param>
        public static void LoadObjectFromDataSet(TreeNode node, DataSet ds)
        {
            LoadObjectFromDataSet(node, ds, true);
        }


        /// <summary>
        /// Fills the object by data from DataSet passed.
        /// </summary>
        /// <param name="node">Tree node</param>
        /// <param name="ds">DataSet with data</param>
        /// <param name="disconnectObject">If true, the object is disconnected before</param>
        public static void LoadObjectFromDataSet(TreeNode node, DataSet ds, bool disconnectObject)
        {
            LoadObjectFromDataSet(node, ds, disconnectObject, 0, null);
        }


        /// <summary>
        /// Fills the object by data from DataSet passed.
        /// </summary>
        /// <param name="node">Tree node</param>
        /// <param name="ds">DataSet with data</param>
        /// <param name="disconnectObject">If true, the object is disconnected before</param>
        /// <param name="columnsToUpdate">List of columns to update</param>
        public static void LoadObjectFromDataSet(TreeNode node, DataSet ds, bool disconnectObject, List<string> columnsToUpdate)
        {
            LoadObjectFromDataSet(node, ds, disconnectObject, 0, columnsToUpdate);
        }


        /// <summary>
        /// Fills the object by data from DataSet passed.
        /// </summary>
        /// <param name="obj">Object to fill</param>
        /// <param name="ds">DataSet with data</param>
        public static void LoadObjectFromDataSet(GeneralizedInfo obj, DataSet ds)
        {
            LoadObjectFromDataSet(obj, ds, true);
        }


        /// <summary>
        /// Fills the object by data from DataSet passed.
        /// </summary>
        /// <param name="obj">Object to fill</param>
        /// <param name="ds">DataSet with data</param>
        /// <param name="disconnectObject">If true, the object is disconnected before</param>
        public static void LoadObjectFromDataSet(GeneralizedInfo obj, DataSet ds, bool disconnectObject)
        {
            LoadObjectFromDataSet(obj, ds, disconnectObject, 0, null);
        }


        /// <summary>
        /// Fills the object by data from DataSet passed.
        /// </summary>
        /// <param name="obj">Object to fill</param>
        /// <param name="ds">DataSet with data</param>
        /// <param name="disconnectObject">If true, the object is disconnected before</param>
        /// <param name="columnsToUpdate">List of columns to update</param>
        public static void LoadObjectFromDataSet(GeneralizedInfo obj, DataSet ds, bool disconnectObject, List<string> columnsToUpdate)
        {
            LoadObjectFromDataSet(obj, ds, disconnectObject, 0, columnsToUpdate);
        }


        /// <summary>
        /// Internal method for loading object from dataset.
        /// </summary>
        /// <param name="obj">Object to fill</param>
        /// <param name="ds">DataSet with data</param>
        /// <param name="disconnectObject">Indicates whether object should be disconnected before the import</param>
        /// <param name="id">ID of parent object</param>
        /// <param name="columnsToUpdate">List of columns to update</param>
        private static void LoadObjectFromDataSet(GeneralizedInfo obj, DataSet ds, bool disconnectObject, int id, List<string> columnsToUpdate)
        {
            if ((obj != null) && (!DataHelper.DataSourceIsEmpty(ds)))
            {
                // Get the original table
                DataTable dtUpper = ds.Tables[CMSObjectHelper.GetTableName(obj)];
                if (dtUpper != null)
                {
                    // Disconnect objects from the ORM
                    if (disconnectObject)
                    {
                        obj.Disconnect();
                    }

                    // Load the object first
                    int upperRowsCount = dtUpper.Rows.Count;

                    // Only if this is the first call
                    if ((id == 0) && (upperRowsCount > 0))
                    {
                        // Ensure binary files, sites and other specific values
                        LoadObjectFromDataRow(obj, dtUpper.Rows[upperRowsCount - 1], columnsToUpdate);

                        id = obj.ObjectID;
                    }

                    // Get collections
                    string[] childTypes = obj.ChildObjectTypes.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string type in childTypes)
                    {
                        GeneralizedInfo childObj = (GeneralizedInfo)TranslationHelper.GetReadOnlyObject(type);
                        if (childObj != null)
                        {
                            string childTable = CMSObjectHelper.GetTableName(childObj);
                            DataTable dt = ds.Tables[childTable.ToLowerCSafe()];
                            if ((dt != null) && (dt.Rows.Count > 0))
                            {
                                // Children are matched by parent ID, and rows with no ID or ID 0
                                // are added too. That means new rows are given to the first parent
                                // that reaches them, so removing rows below matters.
                                string where = childObj.ParentIDColumn + " = " + id;
                                if (childObj.IDColumn != "[Unknown]")
                                {
                                    // Always add condition to add new rows which are missing IDs
                                    where += " OR " + childObj.IDColumn + " IS NULL OR " + childObj.IDColumn + " = 0";
                                }

                                // Missing columns are added so that Select doesn't throw on a
                                // filter over a column absent from the sent data.
                                if (!dt.Columns.Contains(childObj.ParentIDColumn))
                                {
                                    dt.Columns.Add(childObj.ParentIDColumn);
                                }

                                if (!dt.Columns.Contains(childObj.IDColumn))
                                {
                                    dt.Columns.Add(childObj.IDColumn);
                                }

                                DataRow[] rows = dt.Select(where, childObj.TypeInfo.DefaultOrderBy);

                                if ((rows != null) && (rows.Length > 0))
                                {
                                    // Get all child objects
                                    List<BaseInfo> objects = new List<BaseInfo>();

                                    // Recursively load objects
                                    foreach (DataRow dr in rows)
                                    {
                                        // Create new object
                                        childObj = (GeneralizedInfo)TranslationHelper.GetReadOnlyObject(type);
                                        LoadObjectFromDataRow(childObj, dr, columnsToUpdate);

                                        // Only children with an ID are loaded recursively, or
                                        // children of the same type as the parent, which keeps
                                        // self-referencing trees loading.
                                        if ((childObj.ObjectID > 0) || (type.ToLowerCSafe() == obj.ObjectType.ToLowerCSafe()))
                                        {
                                            LoadObjectFromDataSet(childObj, ds, disconnectObject, childObj.ObjectID, columnsToUpdate);
                                        }

                                        objects.Add(childObj);

                                        // Remove already processed rows, increases performance and prevents infinite loops
                                        // Not progressively removing is responsible for infinite loop since objects don't have proper IDs set:[cms_settingscategory], TranslationServiceID
                                        dt.Rows.Remove(dr);
                                    }

                                    ((InfoObjectCollection)obj.Children[type]).Load(objects);
                                }
                            }
                        }
                    }

                    // Get dependencies
                    if (obj.ObjectDependencies != null)
                    {
                        string[] depTypes = obj.ChildDependencyColumns.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string depType in depTypes)
                        {
                            for (int i = 0; i <= obj.ObjectDependencies.GetUpperBound(0); i++)
                            {
                                string columnName = (string)obj.ObjectDependencies[i, 0];
                                if (columnName.ToLowerCSafe() == depType.ToLowerCSafe())
                                {
                                    string dependency = obj.GetDependencyObjectType(i);
                                    if (!String.IsNullOrEmpty(dependency))
                                    {
                                        GeneralizedInfo depObj = (GeneralizedInfo)TranslationHelper.GetReadOnlyObject(dependency);
                                        if (depObj != null)
                                        {
                                            string childTable = CMSObjectHelper.GetTableName(depObj);
                                            DataTable dt = ds.Tables[childTable.ToLowerCSafe()];
                                            if ((dt != null) && (dt.Rows.Count > 0))
                                            {
                                                if (!dt.Columns.Contains(depObj.IDColumn))
                                                {
                                                    dt.Columns.Add(depObj.IDColumn);
                                                }

                                                // Dependency rows are matched by the ID value in the
                                                // parent's column. A null value makes the filter "X
                                                // = ", which DataTable.Select rejects.
                                                DataRow[] rows = dt.Select(depObj.IDColumn + " = " + obj.GetValue(columnName));
                                                if ((rows != null) && (rows.Length > 0))
                                                {
                                                    // Get all child objects
                                                    List<BaseInfo> objects = new List<BaseInfo>();

                                                    // Recursively load objects
                                                    foreach (DataRow dr in rows)
                                                    {
                                                        // Create new object
                                                        depObj = (GeneralizedInfo)CMSObjectHelper.GetObject(dependency);
                                                        LoadObjectFromDataRow(depObj, dr, columnsToUpdate);
                                                        objects.Add(depObj);
                                                    }

                                                    ((InfoObjectCollection)obj.ChildDependencies[dependency]).Load(objects);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Get bindings
                    if (obj.BindingObjectTypes != null)
                    {
                        string[] bindingTypes = obj.BindingObjectTypes.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string type in bindingTypes)
                        {
                            GeneralizedInfo childObj = (GeneralizedInfo)TranslationHelper.GetReadOnlyObject(type);
                            if (childObj != null)
                            {
                                string childTable = CMSObjectHelper.GetTableName(childObj);
                                DataTable dt = ds.Tables[childTable.ToLowerCSafe()];
                                if ((dt != null) && (dt.Rows.Count > 0))
                                {
                                    if (!dt.Columns.Contains(childObj.ParentIDColumn))
                                    {
                                        dt.Columns.Add(childObj.ParentIDColumn);
                                    }

                                    // Bindings are matched only by parent ID. Rows without one are
                                    // never picked up.
                                    DataRow[] rows = dt.Select(childObj.ParentIDColumn + " = " + id);
                                    if ((rows != null) && (rows.Length > 0))
                                    {
                                        // Get all child objects
                                        List<BaseInfo> objects = new List<BaseInfo>();

                                        // Recursively load objects
                                        foreach (DataRow dr in rows)
                                        {
                                            // Create new object
                                            childObj = (GeneralizedInfo)CMSObjectHelper.GetObject(type);
                                            LoadObjectFromDataRow(childObj, dr, columnsToUpdate);
                                            objects.Add(childObj);
                                        }

                                        ((InfoObjectCollection)obj.Bindings[type]).Load(objects);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Internal method for loading tree node from dataset.
        /// </summary>
        /// <param name="node">Tree node to fill</param>
        /// <param name="ds">DataSet with data</param>
        /// <param name="disconnectNode">Indicates whether object should be disconnected before the import</param>
        /// <param name="id">ID of parent object</param>
        /// <param name="columnsToUpdate">List of columns to update</param>
        private static void LoadObjectFromDataSet(TreeNode node, DataSet ds, bool disconnectNode, int id, List<string> columnsToUpdate)
        {
            if (node != null)
            {
                if (disconnectNode)
                {
                    node.Generalized.Disconnect();
                }

                if (!DataHelper.DataSourceIsEmpty(ds))
                {
                    // Get the original table
                    DataTable dtUpper = ds.Tables[0];
                    if (dtUpper != null)
                    {
                        // Only if this is the first call
                        // There will be always loaded only first row, because tree node alwys serializes itself as a whole, e.g. no single values
                        if ((id == 0) && (dtUpper.Rows.Count > 0))
                        {
                            // Ensure binary files, sites and other specific values
                            LoadObjectFromDataRow(node, dtUpper.Rows[0], columnsToUpdate);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Returns severed SEPARATED values of object IDs as string 
        /// </summary>
        /// <param name="idColumns">SEMICOLON separated column names</param>
        /// <param name="infoObj">Object with values</param>
        private static string GetCompositeID(string idColumns, BaseInfo infoObj)
        {
            if (!string.IsNullOrEmpty(idColumns))
            {
                string[] idColumnsSplitted = idColumns.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                var idVlues = new StringBuilder();

                foreach (string column in idColumnsSplitted)
                {
                    // The values of each ID column are joined with commas, and the trailing comma
                    // is trimmed. For example, columns "A;B" with values 5 and 7 give "5,7". An
                    // empty ID column list gives null.
                    idVlues.Append(infoObj.GetValue(column), ",");
                }

                return idVlues.ToString().Trim(',');
            }

            return null;
        }


        /// <summary>
        /// Updates the DataRow data to object.
        /// </summary>
        /// <param name="container">Object to update</param>
        /// <param name="dr">DataRow with values</param>
        /// <param name="columnsToUpdate">Columns to update, if null, all columns are updated</param>
        public static void LoadObjectFromDataRow(IDataContainer container, DataRow dr, List<string> columnsToUpdate)
        {
            if (container != null)
            {
                bool updateAllColumns = (columnsToUpdate == null);
                foreach (DataColumn col in dr.Table.Columns)
                {
                    // Columns the container doesn't have are ignored, so extra data in the row is
                    // harmless. The columnsToUpdate names must be lower case.
                    if (container.ContainsColumn(col.ColumnName))
                    {
                        if (updateAllColumns || columnsToUpdate.Contains(col.ColumnName.ToLowerCSafe()))
                        {
                            // The "##NULL##" marker, in any case, sets the column to null. Other
                            // values, DBNull included, are copied as they are.
                            if (ValidationHelper.GetString(dr[col.ColumnName], "").ToLowerCSafe() == "##null##")
                            {
                                container.SetValue(col.ColumnName, null);
                            }
                            else
                            {
                                container.SetValue(col.ColumnName, dr[col.ColumnName]);
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}

/*
 * Supplies cached lists of object type names for other code to iterate. Two lists are built at
 * runtime: AllObjectTypes gathers the names registered by every loaded module, and MainObjectTypes
 * filters that list down to non-inherited main objects, so reading MainObjectTypes first also
 * fills AllObjectTypes. The other two lists are fixed tables written inline: ObjectTypes pairs
 * each name with a flag and an optional module name, and ODATAObjectTypes is a flat array of
 * names. Each property fills its backing field on first read and returns that same instance
 * afterwards, so nothing is rebuilt until the process restarts.
 */
using System.Collections.Generic;

using CMS.DataEngine;
using CMS.SettingsProvider;

namespace CMS.CMSHelper
{
    /// <summary>
    /// Provides lists of object types organized by module for module classes and system tables.
    /// </summary>
    public static class ObjectTypeLists
    {
        #region "Variables"

        /// <summary>
        /// Backing field for MainObjectTypes; null means the list has not been built yet.
        /// </summary>
        private static List<string> mMainObjectTypes;
        /// <summary>
        /// Backing field for AllObjectTypes; also read indirectly by MainObjectTypes, which
        /// iterates it during its own first build.
        /// </summary>
        private static List<string> mAllObjectTypes;
        /// <summary>
        /// Backing field for ObjectTypes, a table of rows with three columns (name, flag, module
        /// name) once filled.
        /// </summary>
        private static object[,] mObjectTypes;
        /// <summary>
        /// Backing field for ODATAObjectTypes; stays null until the property is first read.
        /// </summary>
        private static string[] mODATAObjectTypes;
    
        #endregion       


        #region "Properties"

        /// <summary>
        /// Returns list of available main object types.
        /// </summary>
        public static List<string> MainObjectTypes
        {
            // The returned List is the cached instance itself, so a caller that adds or removes
            // items changes what every later caller sees.
            get
            {
                // Builds the list only once; after the first read the filtered result is reused
                // even if modules register more types later.
                if (mMainObjectTypes == null)
                {
                    // Filled into a local list and assigned to the field only when complete, so
                    // the field never holds a partly built list.
                    List<string> mainObjectTypes = new List<string>();

                    // Go through the all object types
                    foreach (string objectTypeName in AllObjectTypes)
                    {                        
                        // A read-only instance is fetched for each name only to inspect its
                        // TypeInfo; the object itself is not kept.
                        BaseInfo info = TranslationHelper.GetReadOnlyObject(objectTypeName);
                        // A name is kept only when all three checks pass: an instance exists,
                        // TypeInfo marks it as a main object, and it is not inherited. For
                        // example, with AllObjectTypes holding two names where the first yields a
                        // main, non-inherited object and the second yields null, only the first is
                        // added.
                        if ((info != null) && info.TypeInfo.IsMainObject && (!info.TypeInfo.Inherited))
                        {
                            // Names are added in the order AllObjectTypes lists them, so the
                            // result keeps module registration order.
                            mainObjectTypes.Add(objectTypeName);
                        }
                    }

                    // Publishing the finished list here is what makes later reads skip the loop
                    // above.
                    mMainObjectTypes = mainObjectTypes;
                }
                // Returns an empty list, not null, when no registered name passes the filter.
                return mMainObjectTypes;
            }
        }


        /// <summary>
        /// Returns all object types in modules.
        /// </summary>
        public static List<string> AllObjectTypes
        {
            // Like MainObjectTypes, this hands out the cached List itself rather than a copy.
            get
            {
                // Evaluated once; any module or object type registered after the first read is not
                // included in the cached list.
                if (mAllObjectTypes == null)
                {
                    // Duplicates are not removed, so a name registered by two modules appears
                    // twice.
                    List<string> allObjectTypes = new List<string>();

                    // Add all object types registered by modules
                    foreach (ModuleInfo modInfo in ModuleEntry.Modules)
                    {
                        // Entries whose Module is null are skipped, so modules without a loaded
                        // module object contribute no names.
                        if (modInfo.Module != null)
                        {
                            // All names a module reports are appended as a block, keeping each
                            // module's own order and grouping names by module.
                            allObjectTypes.AddRange(modInfo.Module.GetRegisteredObjectTypes());
                        }
                    }

                    // Assigned only after every module has been visited, so readers never see a
                    // partial list.
                    mAllObjectTypes = allObjectTypes;
                }
                // Returns an empty list when no module has a Module instance or none registers any
                // types.
                return mAllObjectTypes;
            }
        }


        /// <summary>
        /// List of object types [object type name, flag, module name].
        /// </summary>
        public static object[,] ObjectTypes
        {
            // Callers read the table with two indexes: [i, 0] is the name string, [i, 1] is a
            // boxed bool that must be cast back, and [i, 2] is a module name string or null. The
            // row count comes from GetLength(0).
            get
            {
                // The literal table below is allocated only on the first read and then reused.
                if (mObjectTypes == null)
                {
                    // Several names appear in two rows, once with the flag false and once with
                    // true (for example cms.settingskey and ecommerce.sku), so code looking up a
                    // name must also match the flag to get a single row. Rows with a null third
                    // column name no module, while others name one such as CMS.Ecommerce or
                    // CMS.Newsletter. Row order is kept exactly as written, so any caller that
                    // walks the rows sees them in this sequence.
                    object[,] types = new object[,]{
                        { "cms.licensekey", false, null },
                        { "cms.webfarmserver", false, null },
                        { "staging.server", true, "CMS.Synchronization"},
                        { "integration.connector", false, "CMS.Synchronization"},
                        { "cms.settingskey",  false, null },
                        { "cms.settingskey",  true, null },
                        { "cms.cssstylesheet",  false, null },
                        { "cms.uiculture",  false, null },
                        { "cms.resourcestring",  false, null },
                        { "cms.country",  false, null },
                        { "cms.layout",  false, null },
                        { "cms.pagetemplate",  false, null },
                        { "cms.templatedevicelayout",  false, null },
                        { "cms.culture",  false, null },
                        { "cms.relationshipname",  false, null },
                        { "cms.smtpserver",  false, null },
                        { "cms.resource",  false, null },
                        { "cms.searchengine",  false, null },
                        { "cms.inlinecontrol",  false, null },
                        { "cms.webpart",  false, null },
                        { "cms.widget",  false, null },
                        { "cms.webpartcontainer",  false, null },
                        { "cms.formusercontrol",  false, null },
                        { "cms.systemtable",  false, null },
                        { "ecommerce.supplier", false, "CMS.Ecommerce", },                
                        { "ecommerce.supplier", true, "CMS.Ecommerce", },                
                        { "ecommerce.manufacturer", false, "CMS.Ecommerce", },                
                        { "ecommerce.manufacturer", true, "CMS.Ecommerce", },                
                        { "ecommerce.taxclass", false, "CMS.Ecommerce", },                
                        { "ecommerce.taxclass", true, "CMS.Ecommerce", },                
                        { "ecommerce.department", false, "CMS.Ecommerce", },                
                        { "ecommerce.department", true, "CMS.Ecommerce", },
                        { "ecommerce.discountlevel", false, "CMS.Ecommerce" },                
                        { "ecommerce.discountlevel", true, "CMS.Ecommerce" },                
                        { "ecommerce.internalstatus", false, "CMS.Ecommerce" },
                        { "ecommerce.internalstatus", true, "CMS.Ecommerce" },
                        { "ecommerce.publicstatus", false, "CMS.Ecommerce" },                
                        { "ecommerce.publicstatus", true, "CMS.Ecommerce" },                
                        { "ecommerce.orderstatus", false, "CMS.Ecommerce" },                
                        { "ecommerce.orderstatus", true, "CMS.Ecommerce" },
                        { "ecommerce.currency", false, "CMS.Ecommerce" },                
                        { "ecommerce.currency", true, "CMS.Ecommerce" },                
                        { "ecommerce.exchangetable", false, "CMS.Ecommerce" },                
                        { "ecommerce.exchangetable", true, "CMS.Ecommerce" },                
                        { "ecommerce.optioncategory", false, "CMS.Ecommerce" },                
                        { "ecommerce.optioncategory", true, "CMS.Ecommerce" },
                        { "ecommerce.sku", false, "CMS.Ecommerce" }, 
                        { "ecommerce.sku", true, "CMS.Ecommerce" },    
                        { "ecommerce.discountcoupon", false, "CMS.Ecommerce" }, 
                        { "ecommerce.discountcoupon", true, "CMS.Ecommerce" },                             
                        { "cms.avatar",  false, null },
                        { "cms.badge",  false, null },
                        { "cms.timezone",  false, null },
                        { "cms.site",  true, null },
                        { "cms.user",  false, null },
                        { "ecommerce.paymentoption", false, "CMS.Ecommerce" },                
                        { "ecommerce.paymentoption", true, "CMS.Ecommerce" },                
                        { "ecommerce.shippingoption", false, "CMS.Ecommerce" },
                        { "ecommerce.shippingoption", true, "CMS.Ecommerce" },
                        { "ecommerce.customer", false, "CMS.Ecommerce" },                
                        { "ecommerce.customer", true, "CMS.Ecommerce" },
                        { "ecommerce.order", true, "CMS.Ecommerce" },
                        { "cms.macrorule",  false, null },
                        { "cms.translationservice",  false, null },
                        { "cms.documenttype",  false, null },
                        { "cms.customtable",  false, null },
                        { "community.group", true, "CMS.Community" },                
                        { "community.groupmember", true, "CMS.Community" },
                        { "cms.role", true, null },
                        { "cms.role", false, null },
                        { "analytics.campaign", true, null },
                        { "analytics.conversion", true, null },
                        { "cms.pagetemplate", true, null },
                        { "cms.pagetemplatescope", true, null },
                        { "cms.pagetemplatescope", false, null },
                        { "cms.emailtemplate", false, null },
                        { "cms.emailtemplate", true, null },
                        { "cms.scheduledtask", false, null },
                        { "cms.scheduledtask", true, null },
                        { "cms.workflowaction", false, null },
                        { "cms.workflow", false, null },
                        { "cms.workflowscope", true, null },
                        { "cms.taggroup", true, null },                        
                        { "cms.category", false, null },                        
                        { "cms.category", true, null },                        
                        { "cms.deviceprofile",  false, null },
                        { "cms.document", true, null },
                        { "cms.personalization",  true, null },
                        { "cms.dashboard", true, null },
                        { "cms.dashboard", false, null },
                        { "cms.form", true, null },
                        { "newsletter.emailtemplate",  true, "CMS.Newsletter" },                
                        { "newsletter.newsletter",  true, "CMS.Newsletter" },                
                        { "newsletter.issue",  true, "CMS.Newsletter" },                
                        { "newsletter.issuevariant",  true, "CMS.Newsletter" },                
                        { "newsletter.abtest", false, "CMS.Newsletter" },
                        { "newsletter.subscriber", true, "CMS.Newsletter" },        
                        { "newsletter.usersubscriber", true, "CMS.Newsletter" },
                        { "newsletter.rolesubscriber", true, "CMS.Newsletter" },
                        { "polls.poll", true, "CMS.Polls" },
                        { "polls.poll", false, "CMS.Polls" },
                        { "cms.bannercategory", false, null },
                        { "cms.bannercategory", true, null },
                        { "cms.banner",   false, null },
                        { "cms.banner",   true, null },
                        { "chat.room", false, "CMS.Chat" },
                        { "chat.room", true, "CMS.Chat" },
                        { "chat.supportcannedresponse", false, "CMS.Chat" },
                        { "chat.supportcannedresponse", true, "CMS.Chat" },
                        { "reporting.report", false, "CMS.Reporting" },
                        { "reporting.savedreport", false, "CMS.Reporting" },
                        { "forums.forumgroup", true,  "CMS.Forums" },
                        { "forums.forum", true,  "CMS.Forums" },
                        { "forums.forumuserfavorites", true,  "CMS.Forums" },
                        { "media.library", true,  "CMS.MediaLibrary" },
                        { "board.board", true,  "CMS.MessageBoards" },
                        { "badwords.word",  false, null },
                        { "om.abtest", true,  "CMS.OnlineMarketing" },
                        { "om.mvtest", true,  "CMS.OnlineMarketing" },
                        { "om.activitytype", false,  "CMS.OnlineMarketing" },
                        { "om.contactgroup", true, "CMS.OnlineMarketing" },
                        { "om.contactgroup", false, "CMS.OnlineMarketing" },
                        { "om.score", true, "CMS.OnlineMarketing" },
                        { "om.accountstatus", true, "CMS.OnlineMarketing" },
                        { "om.accountstatus", false, "CMS.OnlineMarketing" },
                        { "om.contactstatus", true, "CMS.OnlineMarketing" },
                        { "om.contactstatus", false, "CMS.OnlineMarketing" },
                        { "om.contactrole", true, "CMS.OnlineMarketing" },
                        { "om.contactrole", false, "CMS.OnlineMarketing" },                        
                        { "cms.membership", true, null },
                        { "cms.membership", false, null },
                        { "cms.bannedip",   false, null },
                        { "cms.bannedip",   true, null },
                        { "notification.gateway",  false, "CMS.Notifications" },                
                        { "notification.template",  false, "CMS.Notifications" },                
                        { "notification.template",  true, "CMS.Notifications" },
                        { "pm.projectstatus",  false, "CMS.ProjectManagement" },                
                        { "pm.projecttaskpriority",  false, "CMS.ProjectManagement" },                
                        { "pm.projecttaskstatus",  false, "CMS.ProjectManagement" },
                        { "pm.project", true, "CMS.ProjectManagement" },
                        { "cms.searchindex",  false, null },
                        { "cms.classmapping", false, null },
                        { "cms.classmapping", true, null },
                        { "ma.automationaction", false, null },
                        { "ma.automationprocess", false, null },
                        { "cms.objectworkflowtrigger", true, null },
                        { "cms.objectworkflowtrigger", false, null }
                    };  

                    // Stored so later reads return this same array; because arrays are mutable,
                    // changing a cell alters the table for all callers.
                    mObjectTypes = types;                  
                }
                // Never null after the first read, since the literal always yields a populated
                // array.
                return mObjectTypes;
            }
        }

        
        /// <summary>
        /// List of object types that contain generic webservice.
        /// </summary>
        public static string[] ODATAObjectTypes
        {
            // Returns the cached array itself, so callers that modify entries change the list for
            // everyone.
            get
            {
                // Filled only once, on first access; later reads skip straight to the return.
                if (mODATAObjectTypes == null)
                {
                    // The array is returned as written with no deduplication, so some names
                    // (cms.pagetemplate, cms.scheduledtask, cms.objectworkflowtrigger among them)
                    // occur more than once and callers needing distinct names must filter them. It
                    // carries no flag or module column, unlike ObjectTypes, and its membership
                    // differs from that table; for example om.mvtcombination and om.mvtvariant
                    // appear here but not in ObjectTypes.
                    mODATAObjectTypes = new string[]
                    {
                        "cms.licensekey", 
                        "cms.webfarmserver", 
                        "staging.server", 
                        "cms.settingskey", 
                        "cms.cssstylesheet", 
                        "cms.uiculture", 
                        "cms.resourcestring", 
                        "cms.country", 
                        "cms.layout", 
                        "cms.pagetemplate", 
                        "cms.culture", 
                        "cms.emailtemplate", 
                        "cms.relationshipname", 
                        "cms.smtpserver", 
                        "cms.resource",                         
                        "cms.scheduledtask",                         
                        "cms.inlinecontrol", 
                        "cms.webpart", 
                        "cms.widget", 
                        "cms.webpartcontainer", 
                        "cms.formusercontrol", 
                        "cms.systemtable",
                        //Ecommerce
                        "ecommerce.supplier",                
                        "ecommerce.manufacturer",                
                        "ecommerce.taxclass",                
                        "ecommerce.department",                             
                        "ecommerce.discountcoupon", 
                        "ecommerce.discountlevel",
                        "ecommerce.internalstatus",
                        "ecommerce.publicstatus",                
                        "ecommerce.orderstatus",                             
                        "ecommerce.currency", 
                        "ecommerce.exchangetable",
                        "ecommerce.optioncategory",                
                        "ecommerce.sku",                
                        //CMS                         
                        "cms.avatar", 
                        "cms.badge", 
                        "cms.timezone", 
                        "cms.user",                
                        "ecommerce.paymentoption", 
                        "ecommerce.shippingoption", 
                        "ecommerce.customer",
                        "ecommerce.order",
                        "cms.documenttype",                
                        "cms.customtable", 
                        "cms.site", 
                        //Community
                        "community.group",                        
                        "community.groupmember", 
                        //CMS
                        "cms.role", 
                        "cms.pagetemplate", 
                        "cms.pagetemplatescope",
                        "cms.emailtemplate", 
                        "cms.scheduledtask", 
                        // WORKFLOWS
                        "cms.workflow", 
                        "cms.workflowscope", 
                        "ma.automationaction",
                        "ma.automationprocess",
                        "cms.objectworkflowtrigger",
                        // TAGS & CATEGORIES
                        "cms.taggroup", 
                        "cms.category", 
                        //CMS
                        "cms.document",                        
                        "cms.personalization", 
                        "cms.dashboard", 
                        "cms.form",                        
                        //Newsletter
                        "newsletter.emailtemplate",                        
                        "newsletter.newsletter",                        
                        "newsletter.issue",                        
                        "newsletter.issuevariant", 
                        "newsletter.abtest", 
                        "newsletter.subscriber",                        
                        "newsletter.rolesubscriber",                        
                        //Polls
                        "polls.poll", 
                        "reporting.report",
                        "reporting.savedreport",
                        //Forums
                        "forums.forumgroup",                        
                        "forums.forum",                        
                        "forums.forumuserfavorites", 
                        //MediaLibrary
                        "media.library", 
                        //CMS
                        "board.board", 
                        "badwords.word", 
                        //OnlineMarketing
                        "om.abtest", 
                        "om.mvtest",
                        "om.mvtcombination",
                        "om.mvtvariant", 
                        //CMS
                        "cms.bannercategory", 
                        "cms.banner",         
                        //Chat
                        "chat.room", 
                        "chat.supportcannedresponse",
                        "cms.bannedip",
                        // NOTIFICATIONS
                        "notification.gateway",         
                        "notification.template",
                        // PROJECT MANAGEMENT
                        "pm.projectstatus",         
                        "pm.projecttaskpriority",         
                        "pm.projecttaskstatus",
                        // PROJECTS
                        "pm.project",
                        "ma.automationaction",
                        "ma.automationprocess",
                        "cms.objectworkflowtrigger",
                        "cms.objectworkflowtrigger"
                    };
                }
                // Never null after the first read, because the field is set directly from a
                // non-empty array literal.
                return mODATAObjectTypes;
            }
        }
        

        #endregion
    }
}

using System;
using System.Web.UI;

using CMS.GlobalHelper;
using CMS.SiteProvider;
using CMS.EventLog;
using CMS.SettingsProvider;
using CMS.PortalEngine;
using CMS.DocumentEngine;

namespace CMS.CMSHelper
{
    /// <summary>
    /// Helper class for CMS.DocumentEngine.TreeProvider class.
    /// </summary>
    public static class TreeHelper
    {
        /// <summary>
        ///  Selects and combines document from given id.
        /// </summary>
        /// <param name="documentId">Document ID</param>
        public static TreeNode SelectSingleDocument(int documentId)
        {
            // A new provider is built on every call and bound to the current user. The document is
            // looked up by ID alone, with no site or culture given here.
            TreeProvider tree = new TreeProvider(CMSContext.CurrentUser);
            return tree.SelectSingleDocument(documentId);
        }


        /// <summary>
        /// Selects node from given node id by combining it culture.
        /// </summary>
        /// <param name="nodeId">Node id</param>
        public static TreeNode SelectSingleNode(int nodeId) 
        {
            TreeProvider tree = new TreeProvider(CMSContext.CurrentUser);
            // The node ID is paired with the preferred culture of the request, so the result
            // depends on that culture and not only on the ID.
            return tree.SelectSingleNode(nodeId, CMSContext.PreferredCultureCode);
        }


        /// <summary>
        /// Combines and returns single node. Combineed with default culture according to the site setting CMSCombineWithDefaultCulture.
        /// </summary>
        /// <param name="aliasPath">Path</param>       
        public static TreeNode SelectSingleNode(string aliasPath) 
        {
            // The combine flag is read from the current site's settings on every call. For a site
            // named "CorporateSite" the key is "CorporateSite.CMSCombineWithDefaultCulture".
            return SelectSingleNode(aliasPath, SettingsKeyProvider.GetBoolValue(CMSContext.CurrentSiteName + ".CMSCombineWithDefaultCulture"));
        }


        /// <summary>
        /// Selects and combines single node. Combines node with default culture if there is no node with given culture.
        /// </summary>
        /// <param name="aliasPath">Alias path</param>
        /// <param name="combineWithDefaultCulture">Combine with default culture</param>        
        public static TreeNode SelectSingleNode(string aliasPath, bool combineWithDefaultCulture)
        {
            // A null class name means no class filtering.
            return SelectSingleNode(aliasPath, combineWithDefaultCulture, null);
        }


        /// <summary>
        /// Selects and combines single node. Combines node with default culture if there is no node with given culture.
        /// </summary>
        /// <param name="aliasPath">Alias path</param>
        /// <param name="combineWithDefaultCulture">Combine with default culture</param>
        /// <param name="className">Class name, no filtration if string.Empty or null</param>
        public static TreeNode SelectSingleNode(string aliasPath, bool combineWithDefaultCulture, string className)
        {
            // This defaults to published nodes only. Use the four-argument overload with false to
            // include unpublished ones.
            return SelectSingleNode(aliasPath, combineWithDefaultCulture, className, true);
        }


        /// <summary>
        /// Selects and combines single node. Combines node with default culture if there is no node with given culture.
        /// </summary>
        /// <param name="aliasPath">Alias path</param>
        /// <param name="combineWithDefaultCulture">Combine with default culture</param>
        /// <param name="className">Class name, no filtration if string.Empty or null</param>
        /// <param name="selectOnlyPublished">Indicates if only published nodes should be selected</param>
        public static TreeNode SelectSingleNode(string aliasPath, bool combineWithDefaultCulture, string className, bool selectOnlyPublished)
        {
            TreeProvider tree = new TreeProvider(CMSContext.CurrentUser);

            // Site and culture always come from the request context. Use GetDocument to choose
            // them explicitly or to request a permission check.
            return tree.SelectSingleNode(CMSContext.CurrentSiteName, aliasPath, CMSContext.PreferredCultureCode, combineWithDefaultCulture, className, selectOnlyPublished);
        }


        /// <summary>
        /// Selects and combines nodes with specified paths. Combines nodes with default culture for paths where there is no node with given culture.
        /// </summary>
        /// <param name="aliasPath">Alias path</param>
        public static TreeNodeDataSet SelectNodes(string aliasPath)
        {
            // This uses the same per-site key as the single-node overload: the current site name
            // followed by ".CMSCombineWithDefaultCulture".
            return SelectNodes(aliasPath, SettingsKeyProvider.GetBoolValue(CMSContext.CurrentSiteName + ".CMSCombineWithDefaultCulture"));
        }


        /// <summary>
        /// Selects and combines nodes with specified paths. Combines nodes with default culture for paths where there is no node with given culture.
        /// </summary>
        /// <param name="aliasPath">Alias path</param>
        /// <param name="combineWithDefaultCulture">Combine with default culture</param>
        public static TreeNodeDataSet SelectNodes(string aliasPath, bool combineWithDefaultCulture)
        {
            // Null class names mean every class is accepted.
            return SelectNodes(aliasPath, combineWithDefaultCulture, null);
        }


        /// <summary>
        /// Selects and combines nodes with specified paths. Combines nodes with default culture for paths where there is no node with given culture.
        /// </summary>
        /// <param name="aliasPath">Alias path</param>
        /// <param name="combineWithDefaultCulture">Combine with default culture</param>
        /// <param name="classNames">Class names, no filtration if string.Empty or null</param>
        public static TreeNodeDataSet SelectNodes(string aliasPath, bool combineWithDefaultCulture, string classNames)
        {
            // A null WHERE condition adds no restriction.
            return SelectNodes(aliasPath, combineWithDefaultCulture, classNames, null);
        }


        /// <summary>
        /// Selects and combines nodes with specified paths. Combines nodes with default culture for paths where there is no node with given culture.
        /// </summary>
        /// <param name="aliasPath">Alias path</param>
        /// <param name="combineWithDefaultCulture">Combine with default culture</param>
        /// <param name="classNames">Class names, no filtration if string.Empty or null</param>
        /// <param name="where">WHERE condition</param>       
        public static TreeNodeDataSet SelectNodes(string aliasPath, bool combineWithDefaultCulture, string classNames, string where)
        {
            // A null ORDER BY adds no ordering of its own.
            return SelectNodes(aliasPath, combineWithDefaultCulture, classNames, where, null);
        }


        /// <summary>
        /// Selects and combines nodes with specified paths. Combines nodes with default culture for paths where there is no node with given culture.
        /// </summary>
        /// <param name="aliasPath">Alias path</param>
        /// <param name="combineWithDefaultCulture">Combine with default culture</param>
        /// <param name="classNames">Class names, no filtration if string.Empty or null</param>
        /// <param name="where">WHERE condition</param>
        /// <param name="orderBy">ORDER BY clause</param>
        public static TreeNodeDataSet SelectNodes(string aliasPath, bool combineWithDefaultCulture, string classNames, string where, string orderBy)
        {
            // A value of -1 selects every level below the path.
            return SelectNodes(aliasPath, combineWithDefaultCulture, classNames, where, orderBy, -1);
        }


        /// <summary>
        /// Selects and combines nodes with specified paths. Combines nodes with default culture for paths where there is no node with given culture.
        /// </summary>
        /// <param name="aliasPath">Alias path</param>
        /// <param name="combineWithDefaultCulture">Combine with default culture</param>
        /// <param name="classNames">Class names, no filtration if string.Empty or null</param>
        /// <param name="where">WHERE condition</param>
        /// <param name="orderBy">ORDER BY clause</param>
        /// <param name="maxRelativeLevel">Maximum relative level from node represented by given node, -1 for all levels</param>     
        public static TreeNodeDataSet SelectNodes(string aliasPath, bool combineWithDefaultCulture, string classNames, string where, string orderBy, int maxRelativeLevel)
        {
            // This defaults to published nodes only, and there is no relationship filtering on
            // this path.
            return SelectNodes(aliasPath, combineWithDefaultCulture, classNames, where, orderBy, maxRelativeLevel, true);
        }
        

        /// <summary>
        /// Selects and combines nodes with specified paths. Combines nodes with default culture for paths where there is no node with given culture.
        /// </summary>
        /// <param name="aliasPath">Alias path</param>
        /// <param name="combineWithDefaultCulture">Combine with default culture</param>
        /// <param name="classNames">Class names, no filtration if string.Empty or null</param>
        /// <param name="where">WHERE condition</param>
        /// <param name="orderBy">ORDER BY clause</param>
        /// <param name="maxRelativeLevel">Maximum relative level from node represented by given node, -1 for all levels</param>
        /// <param name="selectOnlyPublished">Indicates if only published nodes should be selected</param>
        public static TreeNodeDataSet SelectNodes(string aliasPath, bool combineWithDefaultCulture, string classNames, string where, string orderBy, int maxRelativeLevel, bool selectOnlyPublished)
        {
            TreeProvider tree = new TreeProvider(CMSContext.CurrentUser);

            // Unlike GetDocuments, this always reads through the provider whatever the view mode
            // is. Site and culture come from the request context.
            return tree.SelectNodes(CMSContext.CurrentSiteName, aliasPath, CMSContext.PreferredCultureCode, combineWithDefaultCulture, classNames, where, orderBy, maxRelativeLevel, selectOnlyPublished);
        }


        /// <summary>
        /// Selects and combines nodes with specified paths. Combines nodes with default culture for paths where there is no node with given culture.
        /// </summary>
        /// <param name="aliasPath">Alias path</param>
        /// <param name="combineWithDefaultCulture">Combine with default culture</param>
        /// <param name="classNames">Class names, no filtration if string.Empty or null</param>
        /// <param name="where">WHERE condition</param>
        /// <param name="orderBy">ORDER BY clause</param>
        /// <param name="maxRelativeLevel">Maximum relative level from node represented by given node, -1 for all levels</param>
        /// <param name="selectOnlyPublished">Indicates if only published nodes should be selected</param>
        /// <param name="relationshipWithNodeGuid">Filters only nodes that have some relationship with node with given guid (null or empty guid -> no filtering).</param>
        /// <param name="relationshipName">Name of the relationship (null or empty -> no filtering).</param>
        /// <param name="relatedNodeIsOnTheLeftSide">Determines whether the related node (i.e. node with GUID equal to relationshipWithNodeGuid) is on the left or right side of the relationship.</param>
        public static TreeNodeDataSet SelectNodes(string aliasPath, bool combineWithDefaultCulture, string classNames, string where, string orderBy, int maxRelativeLevel, bool selectOnlyPublished, Guid relationshipWithNodeGuid, string relationshipName, bool relatedNodeIsOnTheLeftSide)
        {
            TreeProvider tree = new TreeProvider(CMSContext.CurrentUser);

            // The relationship arguments are passed on unchanged. An empty GUID or an empty name
            // turns that filter off, and the view mode is not consulted here.
            return tree.SelectNodes(CMSContext.CurrentSiteName, aliasPath, CMSContext.PreferredCultureCode, combineWithDefaultCulture, classNames, where, orderBy, maxRelativeLevel, selectOnlyPublished, relationshipWithNodeGuid, relationshipName, relatedNodeIsOnTheLeftSide);
        }


        /// <summary>
        /// Selects and combines documents from given node paths. If result table contains documents with same document id, only one instance is returned.
        /// </summary>
        /// <param name="siteName">Site name</param>        
        /// <param name="aliasPath">Alias paths</param>
        /// <param name="cultureCode">Culture code</param>
        /// <param name="combineWithDefaultCulture">Indicates if select documents for default culture</param>
        /// <param name="classNames">Class names, no filtration if string.Empty or null</param>
        /// <param name="where">WHERE condition</param>
        /// <param name="orderBy">ORDER BY clause</param>
        /// <param name="maxRelativeLevel">Maximum relative level (-1 for all levels)</param>
        /// <param name="selectOnlyPublished">Indicates if only published nodes should be selected</param>
        /// <param name="relationshipWithNodeGuid">Filters only nodes that have some relationship with node with given guid (null or empty guid -> no filtering).</param>
        /// <param name="relationshipName">Name of the relationship (null or empty -> no filtering).</param>
        /// <param name="relatedNodeIsOnTheLeftSide">Determines whether the related node (i.e. node with GUID equal to relationshipWithNodeGuid) is on the left or right side of the relationship.</param>
        /// <param name="topN">Indicates how many rows will be returned, topN = 20 returns TOP 20 rows. If 0, all rows are returned. Ignored for multiple paths.</param>
        /// <param name="columns">Columns to get from database, no filtration if string.Empty or null. For advanced users.</param> 
        public static TreeNodeDataSet GetDocuments(string siteName, string aliasPath, string cultureCode, bool combineWithDefaultCulture, string classNames, string where, string orderBy, int maxRelativeLevel, bool selectOnlyPublished, Guid relationshipWithNodeGuid, string relationshipName, bool relatedNodeIsOnTheLeftSide, int topN, string columns)
        {
            // The provider is created before the branch because both paths need it. DocumentHelper
            // receives it instead of building its own.
            TreeProvider tree = new TreeProvider(CMSContext.CurrentUser);
            // Only the live site reads straight from the provider. Every other view mode goes
            // through DocumentHelper, which is handed this same provider, so it stays bound to the
            // current user rather than to the siteName argument's context.
            if (CMSContext.ViewMode == ViewModeEnum.LiveSite)
            {
                return tree.SelectNodes(siteName, aliasPath, cultureCode, combineWithDefaultCulture, classNames, where, orderBy, maxRelativeLevel, selectOnlyPublished, relationshipWithNodeGuid, relationshipName, relatedNodeIsOnTheLeftSide, topN, columns);
            }

            return DocumentHelper.GetDocuments(siteName, aliasPath, cultureCode, combineWithDefaultCulture, classNames, where, orderBy, maxRelativeLevel, selectOnlyPublished, relationshipWithNodeGuid, relationshipName, relatedNodeIsOnTheLeftSide, topN, columns, tree);
        }


        /// <summary>
        /// Selects and combines documents from given node paths. If result table contains documents with same document id, only one instance is returned.
        /// </summary>
        /// <param name="siteName">Site name</param>        
        /// <param name="aliasPath">Alias paths</param>
        /// <param name="cultureCode">Culture code</param>
        /// <param name="combineWithDefaultCulture">Indicates if select documents for default culture</param>
        /// <param name="classNames">Class names, no filtration if string.Empty or null</param>
        /// <param name="where">WHERE condition</param>
        /// <param name="orderBy">ORDER BY clause</param>
        /// <param name="maxRelativeLevel">Maximum relative level (-1 for all levels)</param>
        /// <param name="selectOnlyPublished">Indicates if only published nodes should be selected</param>
        /// <param name="topN">Indicates how many rows will be returned, topN = 20 returns TOP 20 rows. If 0, all rows are returned. Ignored for multiple paths.</param>       
        public static TreeNodeDataSet GetDocuments(string siteName, string aliasPath, string cultureCode, bool combineWithDefaultCulture, string classNames, string where, string orderBy, int maxRelativeLevel, bool selectOnlyPublished, int topN)
        {
            // Null columns select every column.
            return GetDocuments(siteName, aliasPath, cultureCode, combineWithDefaultCulture, classNames, where, orderBy, maxRelativeLevel, selectOnlyPublished, topN, null);
        }


        /// <summary>
        /// Selects and combines documents from given node paths. If result table contains documents with same document id, only one instance is returned.
        /// </summary>
        /// <param name="siteName">Site name</param>        
        /// <param name="aliasPath">Alias paths</param>
        /// <param name="cultureCode">Culture code</param>
        /// <param name="combineWithDefaultCulture">Indicates if select documents for default culture</param>
        /// <param name="classNames">Class names, no filtration if string.Empty or null</param>
        /// <param name="where">WHERE condition</param>
        /// <param name="orderBy">ORDER BY clause</param>
        /// <param name="maxRelativeLevel">Maximum relative level (-1 for all levels)</param>
        /// <param name="selectOnlyPublished">Indicates if only published nodes should be selected</param>
        /// <param name="topN">Indicates how many rows will be returned, topN = 20 returns TOP 20 rows. If 0, all rows are returned. Ignored for multiple paths.</param>
        /// <param name="columns">Columns to get from database, no filtration if string.Empty or null. For advanced users.</param> 
        public static TreeNodeDataSet GetDocuments(string siteName, string aliasPath, string cultureCode, bool combineWithDefaultCulture, string classNames, string where, string orderBy, int maxRelativeLevel, bool selectOnlyPublished, int topN, string columns)
        {
            // The provider is created before the branch because both paths use it.
            TreeProvider tree = new TreeProvider(CMSContext.CurrentUser);
            // The view mode split matches the overload with relationship filters. A change to one
            // branch rule should be made in both overloads, or live site and other modes will
            // return different sets for the same arguments.
            if (CMSContext.ViewMode == ViewModeEnum.LiveSite)
            {
                return tree.SelectNodes(siteName, aliasPath, cultureCode, combineWithDefaultCulture, classNames, where, orderBy, maxRelativeLevel, selectOnlyPublished, topN, columns);
            }

            return DocumentHelper.GetDocuments(siteName, aliasPath, cultureCode, combineWithDefaultCulture, classNames, where, orderBy, maxRelativeLevel, selectOnlyPublished, topN, columns, tree);
        }


        /// <summary>
        /// Selects and combines document from given node path.
        /// </summary>
        /// <param name="siteName">Site name</param>
        /// <param name="aliasPath">Node alias path</param>
        /// <param name="cultureCode">Culture code</param>
        /// <param name="combineWithDefaultCulture">Indicates if select document for default culture</param>
        /// <param name="className">Class name, no filtration if string.Empty or null</param>
        /// <param name="selectOnlyPublished">Indicates if only published nodes should be selected</param>
        /// <param name="checkPermissions">Check permissions</param>
        /// <param name="user">User to check permissions for</param>
        public static TreeNode GetDocument(string siteName, string aliasPath, string cultureCode, bool combineWithDefaultCulture, string className, bool selectOnlyPublished, bool checkPermissions, UserInfo user)
        {
            // This provider is bound to the passed user, not to the current one. From the short
            // overload the user is null and checkPermissions is false, so no permission check is
            // requested.
            TreeProvider tree = new TreeProvider(user);

            // Get the node
            TreeNode result = tree.SelectSingleNode(siteName, aliasPath, cultureCode, combineWithDefaultCulture, className, selectOnlyPublished, checkPermissions);

            // Outside the live site get the document data through the document helper
            if (result != null && CMSContext.ViewMode != ViewModeEnum.LiveSite)
            {
                // Only a found node is reloaded, so a missing document stays null in every view
                // mode. Outside the live site the caller gets the object DocumentHelper returns,
                // not the one the provider selected.
                result = DocumentHelper.GetDocument(result, tree);
            }

            return result;
        }


        /// <summary>
        /// Selects and combines document from given node path.
        /// </summary>
        /// <param name="siteName">Site name</param>
        /// <param name="aliasPath">Node alias path</param>
        /// <param name="cultureCode">Culture code</param>
        /// <param name="combineWithDefaultCulture">Indicates if select document for default culture</param>
        /// <param name="className">Class name, no filtration if string.Empty or null</param>
        /// <param name="selectOnlyPublished">Indicates if only published nodes should be selected</param>
        public static TreeNode GetDocument(string siteName, string aliasPath, string cultureCode, bool combineWithDefaultCulture, string className, bool selectOnlyPublished)
        {
            // This delegates to the full overload with no permission check and no user.
            return GetDocument(siteName, aliasPath, cultureCode, combineWithDefaultCulture, className, selectOnlyPublished, false, null);
        }
    }
}

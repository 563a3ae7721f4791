/*
 * Implements macro methods for a CMS macro engine and registers them: user security checks for
 * roles, groups and memberships, caching of evaluated expressions and of the data context, query
 * modifiers for object collections, object ID lookup, and text transformations over item
 * collections. RegisterMethods binds each macro name to a static delegate, a return type, a
 * description and a parameter table, and must run before macros can call these names. The
 * collection modifiers clone their input and change one query setting on the clone, so calls can
 * chain without altering the source. Cache receives raw MacroExpression objects and evaluates them
 * itself. ApplyTransformation and Transform swap the resolver's source data for each item and
 * restore it afterwards.
 */
using System;
using System.Text;
using System.Web.Caching;
using System.Collections;
using System.Collections.Generic;

using CMS.GlobalHelper;
using CMS.DataEngine;
using CMS.EventLog;
using CMS.SettingsProvider;
using CMS.SiteProvider;
using CMS.DocumentEngine;
using CMS.PortalEngine;

// CMS extension of macro methods


namespace CMS.CMSHelper
{
    /// <summary>
    /// Extension of MacroMethods class with CMS specific methods. For security reasons it is recommended to register custom methods as restricted
    /// and allow macro usage only for trusted users.
    /// </summary>
    public class CMSMacroMethods : MacroMethods
    {
        #region "Method registration"

        /// <summary>
        /// Registers all methods.
        /// </summary>
        public static void RegisterMethods()
        {
            // Security
            RegisterMethodInternal("IsInRole", new MethodCall(IsInRole), typeof(bool), "Returns true if user is in role. If a period '.' is added as a prefix to the role code name, the method will only check global roles. Otherwise it checks both global and site roles.", "",
                2, new object[,] { { "User", typeof(object), "User info object" }, { "userRole", typeof(string), "Name(s) of the role(s) (separated with semicolon) to test whether user is in." }, { "allRoles", typeof(bool), "If true, user has to in all specified roles. If false, it is sufficient if the user is at least in one of the roles." } },
                null, new List<Type>() { typeof(UserInfo) }, false);
            // Unlike IsInRole and HasMembership, this registration lists no "all" flag, and
            // IsInGroup accepts exactly two parameters.
            RegisterMethodInternal("IsInGroup", new MethodCall(IsInGroup), typeof(bool), "Returns true if user is in group.", "",
                2, new object[,] { { "User", typeof(object), "User info object" }, { "userGroup", typeof(string), "Name of the group to test whether user is in." } },
                null, new List<Type>() { typeof(UserInfo) }, false);
            // The membership check follows the same semicolon and all-or-any rules as IsInRole,
            // but calls IsInMembership on the user.
            RegisterMethodInternal("HasMembership", new MethodCall(HasMembership), typeof(bool), "Returns true if user is in membership. If a period '.' is added as a prefix to the membership code name, the method will only check global memberships. Otherwise it checks both global and site memberships.", "",
                2, new object[,] { { "User", typeof(object), "User info object" }, { "userMemberships", typeof(string), "Name(s) of the membership(s) (separated with semicolon) to test whether user is in." }, { "allMemberships", typeof(bool), "If true, user has to in all specified memberships. If false, it is sufficient if the user is at least in one of the memberships." } },
                null, new List<Type>() { typeof(UserInfo) }, false);
            // Only the user parameter is listed; the result depends only on whether the user's
            // membership collection has items.
            RegisterMethodInternal("HasAnyMembership", new MethodCall(HasAnyMembership), typeof(bool), "Returns true if user has any membership.", "",
                1, new object[,] { { "User", typeof(object), "User info object" } },
                null, new List<Type>() { typeof(UserInfo) }, false);

            // Caching
            RegisterMethodInternal("CMSCachedContext", new MethodCall(CMSCachedContext), null, "Returns cached data context object.", "", 0, new object[,] { { "cacheMinutes", typeof(int), "Cache minutes" }, { "cacheItemName", typeof(string), "Cache item name." } }, null, null, false);
            // GetCacheDependency builds its result from any number of arguments. Boolean arguments
            // are read as the include-default flag, and all other arguments are read as dependency
            // strings.
            RegisterMethodInternal("GetCacheDependency", new MethodCall(GetCacheDependency), typeof(CMSCacheDependency), "Returns CacheDependency object created from given string.", "", 1, new object[,] { { "dependencies", typeof(string), "Cache dependency strings." } }, null, null, false);
            // Cache is the only registration passing true as the last argument. Its implementation
            // expects every argument as an unevaluated MacroExpression, so it can skip evaluating
            // the main expression when the value is cached.
            RegisterMethodInternal("Cache", new MethodCallResolver(Cache), typeof(object), "Evaluates the given expression and puts it to the cache. The expression is evaluated only when not found in cache.", "", 1, new object[,]{
                { "expression", typeof(object), "Expression to be evaluated and cached." },
                { "cacheMinutes", typeof(int), "Cache minutes" },
                { "condition", typeof(bool), "Cache condition" },
                { "cacheItemName", typeof(string), "Cache item name." },
                { "cacheItemNameParts", typeof(string), "Cache item name parts." },
                { "cacheDependency", typeof(CMSCacheDependency), "Cache dependency object (use GetCacheDependency method to get the object)." }
                }, null, null, true);

            // Collections
            RegisterMethodInternal("ClassNames", new MethodCall(ClassNames), typeof(TreeNodeCollection), "Class names on document collection.", "",
                1, new object[,] { { "collection", typeof(TreeNodeCollection), "Collection to filter." }, { "classNames", typeof(string), "List of class names separated by semicolon." } },
                null, new List<Type>() { typeof(TreeNodeCollection) }, false);
            // GetObjectID takes its arguments positionally. The object type and the code name or
            // GUID are required, and the site name and the allow-global flag only take effect when
            // those positions are present.
            RegisterMethodInternal("GetObjectID", new MethodCall(GetObjectID), typeof(int), "Returns object ID from code name (GUID respectively) and site name.", "",
                1, new object[,] { { "objectType", typeof(string), "Object type of the object." }, { "codeNameOrGuid", typeof(string), "Code name or GUID of the object." }, { "siteName", typeof(string), "Site name, if null or empty, global objects are retrieved (optional if the object is not site object)." }, { "allowGlobal", typeof(bool), "Allow global objects (if site object is not found, global object with given name is retrieved)." } },
                null, new List<Type>() { typeof(string) }, false);

            // Transformations
            RegisterMethodInternal("ApplyTransformation", new MethodCallResolver(ApplyTransformation), typeof(string), "Applies transformation to the list of items. Only Text/XML/HTML transformations are supported.", null, 2,
                new object[,] { { "collection", typeof(IEnumerable), "Collection of items." }, { "transformationName", typeof(string), "Item transformation name." }, { "contentBeforeTransformationName", typeof(string), "Name of the 'content before' transformation or 'content before' itself." }, { "contentAfterTransformationName", typeof(string), "Name of the 'content after' transformation or 'content after' itself." } },
                null, new List<Type>() { typeof(IEnumerable), typeof(BaseInfo) }, false);
            // Transform resolves the given text directly for each item; it does no lookup by
            // transformation name, unlike ApplyTransformation.
            RegisterMethodInternal("Transform", new MethodCallResolver(Transform), typeof(string), "Applies ad-hoc text transformation to list of items.", null, 2, new object[,]{ { "parameters", typeof(IEnumerable), "Collection of items." }, { "transformationText", typeof(string), "Text of the transformation." } }, null, new List<Type>() { typeof(IEnumerable) }, false);
            // The macro name "As" is bound to the NodeAs implementation.
            RegisterMethodInternal("As", new MethodCallResolver(NodeAs), typeof(TreeNode), "Casts document to specified document type providing document type specific fields.", null, 2, new object[,]{ { "document", typeof(string), "Document to cast." }, { "className", typeof(string), "Class name of document type." } }, null, new List<Type>() { typeof(TreeNode) }, false);

            // Collection extension methods
            RegisterMethodInternal("OrderBy", new MethodCallResolver(OrderBy), typeof(AbstractObjectCollection), "Order by on collection.", "", 2,
                new object[,] { { "collection", typeof(AbstractObjectCollection), "Collection to order." }, { "orderBy", typeof(string), "ORDER BY column(s)." } },
                null, new List<Type>() { typeof(AbstractObjectCollection) }, false);
            // Where adds to the clone's existing condition rather than replacing it, so chained
            // Where calls narrow the result.
            RegisterMethodInternal("Where", new MethodCallResolver(Where), typeof(AbstractObjectCollection), "Where on collection.", "", 2,
                new object[,] { { "collection", typeof(AbstractObjectCollection), "Collection to filter." }, { "where", typeof(string), "WHERE condition." } },
                null, new List<Type>() { typeof(AbstractObjectCollection) }, false);
            // TopN is bound with MethodCall rather than MethodCallResolver, so it gets no resolver
            // and therefore does no user security check.
            RegisterMethodInternal("TopN", new MethodCall(TopN), typeof(AbstractObjectCollection), "TopN on collection.", "", 2,
                new object[,] { { "collection", typeof(AbstractObjectCollection), "Collection to filter." }, { "parameters", typeof(int), "TOP N parameter." } },
                null, new List<Type>() { typeof(AbstractObjectCollection) }, false);
            // Columns is guarded by the same global-administrator-or-regex check as OrderBy and
            // Where.
            RegisterMethodInternal("Columns", new MethodCallResolver(Columns), typeof(AbstractObjectCollection), "Columns on collection.", "", 2,
                new object[,] { { "collection", typeof(AbstractObjectCollection), "Collection to filter." }, { "columns", typeof(string), "Columns parameter." } },
                null, new List<Type>() { typeof(AbstractObjectCollection) }, false);
        }

        #endregion


        #region "Public methods"

        /// <summary>
        /// Returns a copy of the collection with the given ORDER BY applied.
        /// </summary>
        /// <param name="resolver">Macro resolver</param>
        /// <param name="parameters">Method parameters</param>
        public static object OrderBy(MacroResolver resolver, params object[] parameters)
        {
            // Any count other than exactly two (collection, order text) throws. A wrong
            // first-parameter type only yields null.
            if (parameters.Length == 2)
            {
                if (parameters[0] is AbstractObjectCollection)
                {
                    // The ORDER BY text is read before the security check so that the check
                    // applies to the same string that is later assigned.
                    string param = GetStringParam(parameters[1]);

                    // Check security for non-global users
                    var user = UserInfoProvider.GetUserInfo(resolver.ParamUser);
                    // A global administrator skips the regex check. Any other user, including an
                    // unresolved one, must pass SecurityHelper.OrderByRegex.
                    bool checkGlobalAdmin = (user != null) && user.UserIsGlobalAdministrator;
                    if ((checkGlobalAdmin) || SecurityHelper.OrderByRegex.IsMatch(param))
                    {
                        // An empty ORDER BY that passes the check does not return the original
                        // collection; it falls through to the null return below.
                        if (!String.IsNullOrEmpty(param))
                        {
                            AbstractObjectCollection collection = (AbstractObjectCollection)parameters[0];
                            // Cloning keeps the caller's collection unchanged, so the same source
                            // can be ordered differently in separate macro calls.
                            collection = collection.CloneCollection();
                            collection.OrderBy = param;
                            // Read-only data access is enforced on every collection this method
                            // returns.
                            collection.EnforceReadOnlyDataAccess = true;

                            // Return collection
                            return collection;
                        }
                    }
                    else
                    {
                        // A non-administrator whose text fails the regex gets an exception instead
                        // of a null result, so the failure is visible to the macro caller.
                        throw new NotSupportedException("[OrderBy]: Potentionally harmful ORDER BY statement not allowed.");
                    }
                }

                // Reached when the first parameter is not an object collection, or when the ORDER
                // BY text is empty.
                return null;
            }
            throw new NotSupportedException();
        }


        /// <summary>
        /// Applies the WHERE condition parameter on the collection. The collection is cloned.
        /// </summary>
        /// <param name="resolver">Macro resolver</param>
        /// <param name="parameters">Method parameters</param>
        public static object Where(MacroResolver resolver, params object[] parameters)
        {
            // Same shape as OrderBy: exactly two parameters are required, and a non-collection
            // first parameter gives null.
            if (parameters.Length == 2)
            {
                if (parameters[0] is AbstractObjectCollection)
                {
                    // The condition text is read once and used both for the regex check and for
                    // the clone.
                    string where = GetStringParam(parameters[1]);

                    // Check security for non-global users
                    var user = UserInfoProvider.GetUserInfo(resolver.ParamUser);
                    // Global administrators may use any WHERE text. Others are limited to text
                    // matching SecurityHelper.WhereRegex.
                    bool checkGlobalAdmin = (user != null) && user.UserIsGlobalAdministrator;
                    if (checkGlobalAdmin || SecurityHelper.WhereRegex.IsMatch(where))
                    {
                        // An empty condition returns null rather than an unfiltered copy.
                        if (!String.IsNullOrEmpty(where))
                        {
                            AbstractObjectCollection collection = (AbstractObjectCollection)parameters[0];
                            collection = collection.CloneCollection();
                            // AddWhereCondition merges the new text with the condition already set
                            // on the clone. For example, a collection already filtered once and
                            // then passed to Where again carries both conditions.
                            collection.WhereCondition = SqlHelperClass.AddWhereCondition(collection.WhereCondition, where);
                            collection.EnforceReadOnlyDataAccess = true;

                            // Return collection
                            return collection;
                        }
                    }
                    else
                    {
                        // Thrown only for non-administrators whose WHERE text fails the regex.
                        throw new NotSupportedException("[Where]: Potentionally harmful WHERE condition not allowed.");
                    }
                }

                // Reached for a non-collection first parameter or an empty WHERE text.
                return null;
            }
            throw new NotSupportedException();
        }


        /// <summary>
        /// Sets TOP N on the collection from the second parameter.
        /// </summary>
        /// <param name="parameters">Method parameters</param>
        public static object TopN(params object[] parameters)
        {
            // Exactly two parameters are accepted: the collection and the row count.
            if (parameters.Length == 2)
            {
                if (parameters[0] is AbstractObjectCollection)
                {
                    AbstractObjectCollection collection;

                    // GetIntParam converts the second parameter, so numeric text such as "5" gives
                    // a top count of 5.
                    int topN = GetIntParam(parameters[1]);
                    collection = ((AbstractObjectCollection)parameters[0]).CloneCollection();
                    // Like OrderBy and Where, TopN sets the value on a clone of the passed
                    // collection.
                    collection.TopN = topN;

                    // Unlike OrderBy, Where and Columns, this result does not get
                    // EnforceReadOnlyDataAccess set here.
                    return collection;
                }
                return null;
            }
            throw new NotSupportedException();
        }


        /// <summary>
        /// Defines required columns in the first parameter collection.
        /// </summary>
        /// <param name="resolver">Macro resolver</param>
        /// <param name="parameters">Method parameters</param>
        public static object Columns(MacroResolver resolver, params object[] parameters)
        {
            // Exactly two parameters are required; anything else throws.
            if (parameters.Length == 2)
            {
                if (parameters[0] is AbstractObjectCollection)
                {
                    AbstractObjectCollection col;

                    // The column list text is checked below before it reaches the clone.
                    string param = GetStringParam(parameters[1]);

                    // Check security for non-global users
                    var user = UserInfoProvider.GetUserInfo(resolver.ParamUser);
                    // Global administrators bypass SecurityHelper.ColumnsRegex; everyone else must
                    // match it.
                    bool checkGlobalAdmin = (user != null) && user.UserIsGlobalAdministrator;
                    // Columns is checked like OrderBy and, like TopN, changes a clone of the
                    // passed collection.
                    if ((checkGlobalAdmin) || SecurityHelper.ColumnsRegex.IsMatch(param))
                    {
                        // There is no empty-text branch here as there is in OrderBy and Where, so
                        // an accepted empty string is assigned as is.
                        col = ((AbstractObjectCollection)parameters[0]).CloneCollection();
                        col.Columns = param;
                        // As with OrderBy and Where, the returned clone is limited to read-only
                        // data access.
                        col.EnforceReadOnlyDataAccess = true;
                        return col;
                    }
                    // Raised for a non-administrator whose column text fails the regex check.
                    throw new NotSupportedException("[Columns]: Potentionally harmful columns definition not allowed.");
                }
                // A first parameter that is not an object collection gives null.
                return null;
            }
            // Thrown for any parameter count other than two.
            throw new NotSupportedException();
        }


        /// <summary>
        /// Gets ID of the object with the given object type, code name and site.
        /// </summary>
        /// <param name="parameters">Method parameters</param>
        public static object GetObjectID(params object[] parameters)
        {
            // At least two parameters are needed: the object type and the code name or GUID. A
            // single parameter throws.
            if (parameters.Length > 1)
            {
                // Get object type
                string objectType = GetStringParam(parameters[0]);

                // An empty object type skips the lookup and ends in the null return.
                if (!String.IsNullOrEmpty(objectType))
                {
                    // Get the info
                    BaseInfo obj = TranslationHelper.GetObject(objectType);

                    if (obj != null)
                    {
                        // The WHERE text starts empty and stays null when neither a GUID nor a
                        // non-empty code name is usable.
                        string where = null;
                        
                        // Try get GUID
                        Guid guid = ValidationHelper.GetGuid(parameters[1], Guid.Empty);

                        // Has Guid definition
                        if ((guid != Guid.Empty) && (obj.Generalized.GUIDColumn != "[Unknown]"))
                        {
                            where = obj.Generalized.GUIDColumn + " = '" + guid + "'";
                        }
                        else
                        {
                            // Fallback - use code name
                            string codeName = GetStringParam(parameters[1]);
                            // The code name is escaped with GetSafeQueryString and written as an
                            // N'' literal. For example, the code name abc gives the text
                            // "<CodeNameColumn> = N'abc'".
                            if (!String.IsNullOrEmpty(codeName))
                            {
                                where = obj.Generalized.CodeNameColumn + " = N'" + SqlHelperClass.GetSafeQueryString(codeName, false) + "'";
                            }
                        }

                        // Add site ID
                        if (parameters.Length > 2)
                        {
                            // Types whose site column is "[Unknown]" ignore the site and
                            // allow-global parameters.
                            if (obj.Generalized.SiteIDColumn != "[Unknown]")
                            {
                                // The site condition stays null when no site name is given and
                                // globals are not allowed.
                                string siteWhere = null;

                                // The site name is converted to a site ID, so the query compares
                                // by ID rather than by name.
                                string siteName = GetStringParam(parameters[2]);
                                // With a site name that maps to, for example, ID 5, the condition
                                // becomes "<SiteIDColumn> = 5".
                                if (!String.IsNullOrEmpty(siteName))
                                {
                                    // The site ID comes from SiteInfoProvider.GetSiteID using the
                                    // given site name.
                                    int siteId = SiteInfoProvider.GetSiteID(siteName);
                                    siteWhere = obj.Generalized.SiteIDColumn + " = " + siteId;
                                }

                                // The fourth parameter is the allow-global flag; it is only read
                                // when present.
                                if (parameters.Length > 3)
                                {
                                    // When the flag is true, global rows also match:
                                    // "<SiteIDColumn> = 5 OR <SiteIDColumn> IS NULL".
                                    if (GetBoolParam(parameters[3]))
                                    {
                                        // Allow globals
                                        siteWhere = SqlHelperClass.AddWhereCondition(siteWhere, obj.Generalized.SiteIDColumn + " IS NULL", "OR");
                                    }
                                }

                                where = SqlHelperClass.AddWhereCondition(where, siteWhere);
                            }
                        }

                        // The template object is replaced by the object found with the combined
                        // condition, or by null.
                        obj = obj.Generalized.GetObject(where);

                        // Process object get OM object
                        if (obj != null)
                        {
                            // Returns the numeric ID of the object that was found; the object
                            // itself is not returned.
                            return obj.Generalized.ObjectID;
                        }
                    }
                }
                // Covers an empty type, an unknown type and an object that was not found.
                return null;
            }
            throw new NotSupportedException();
        }


        /// <summary>
        /// Returns a copy of the document collection restricted to the given class names.
        /// </summary>
        /// <param name="parameters">Method parameters</param>
        public static object ClassNames(params object[] parameters)
        {
            // Exactly two parameters (documents and class names) are accepted; other counts throw.
            if (parameters.Length == 2)
            {
                if (parameters[0] is TreeNodeCollection)
                {
                    TreeNodeCollection col;

                    // The class names are passed through as one semicolon-separated string, as the
                    // registration describes.
                    string classNames = GetStringParam(parameters[1]);
                    // The clone returned by CloneCollection is cast back to TreeNodeCollection so
                    // its ClassNames can be set.
                    col = (TreeNodeCollection)((TreeNodeCollection)parameters[0]).CloneCollection();
                    col.ClassNames = classNames;

                    // The source document collection keeps its own class names; only the copy is
                    // restricted.
                    return col;
                }
                // A first parameter that is not a document collection gives null.
                return null;
            }
            throw new NotSupportedException();
        }


        /// <summary>
        /// Returns the cached data context object.
        /// </summary>
        /// <param name="parameters">Method parameters (cache minutes, cache item name, cache dependencies)</param>
        public static object CMSCachedContext(params object[] parameters)
        {
            // -1 marks "not given". A missing or non-numeric first parameter keeps -1 and falls
            // back to the site default below.
            int cacheMinutes = -1;
            if (parameters.Length >= 1)
            {
                // ValidationHelper.GetInteger returns -1 when the first parameter cannot be read
                // as a number.
                cacheMinutes = ValidationHelper.GetInteger(parameters[0], -1);
            }

            // The current site name is needed both for the default minutes and as part of the
            // cache key.
            string siteName = CMSContext.CurrentSiteName;
            if (cacheMinutes < 0)
            {
                // Any negative value, not only -1, is replaced by the site's configured cache
                // minutes.
                cacheMinutes = CacheHelper.CacheMinutes(siteName);
            }

            string cacheItemName = null;
            if (parameters.Length >= 2)
            {
                // With no second parameter the item name stays null, and the section is keyed only
                // by the fixed name and parts below.
                cacheItemName = ValidationHelper.GetString(parameters[1], (string)null);
            }

            string dependencies = null;
            if (parameters.Length >= 3)
            {
                // A third parameter, when present, holds dependency text. It is only used when the
                // context is loaded fresh.
                dependencies = ValidationHelper.GetString(parameters[2], (string)null);
            }

            CMSDataContext context = null;

            // The fixed name "CachedDataContext", the site name and the minutes are passed after
            // the item name as key parts. The context is therefore cached separately per site and
            // per duration.
            using (CachedSection<CMSDataContext> cs = new CachedSection<CMSDataContext>(ref context, cacheMinutes, true, cacheItemName, "CachedDataContext", siteName, cacheMinutes))
            {
                // LoadData is true only when the section has to produce the value; otherwise the
                // cached context comes back through the ref argument.
                if (cs.LoadData)
                {
                    context = CMSContext.Current;
                    // The fresh context is flagged as a cached object before it is stored.
                    context.IsCachedObject = true;

                    if (dependencies != null)
                    {
                        // The dependency is attached only when dependency text was supplied;
                        // otherwise the section keeps its own default.
                        cs.CacheDependency = CacheHelper.GetCacheDependency(dependencies);
                    }

                    // Assigning Data hands the context to the section to be stored in the cache.
                    cs.Data = context;
                }
            }

            // Returns either the context just loaded or the one restored from the cache.
            return context;
        }


        /// <summary>
        /// Returns cache dependency object from texts.
        /// </summary>
        /// <param name="parameters">
        /// A boolean parameter sets whether the default dependencies are included.
        /// Each other parameter is a string with cache dependencies.
        /// </param>
        public static object GetCacheDependency(params object[] parameters)
        {
            // The flag defaults to false. If several boolean arguments are given, the last one
            // wins because each assignment overwrites the earlier one.
            bool includeDefault = false;
            // Collects every non-boolean argument in order; each becomes one dependency string.
            List<string> strings = new List<string>();

            // Go through the parameters
            for (int i = 0; i < parameters.Length; i++)
            {
                if (parameters[i] is bool)
                {
                    // A boolean argument only sets the include-default flag; it is never added as
                    // a dependency string.
                    includeDefault = (bool)parameters[i];
                }
                else
                {
                    // A null argument becomes an empty string. For example, the arguments ("key1",
                    // true) give strings ["key1"] and includeDefault true.
                    strings.Add(ValidationHelper.GetString(parameters[i], ""));
                }
            }

            CMSCacheDependency cd;

            // If there are cachedendency strings, process them
            if (strings.Count > 0)
            {
                // The strings are handed to CacheHelper together so that they form a single
                // dependency object.
                cd = CacheHelper.GetCacheDependency(strings);
            }
            else
            {
                // With only booleans or no arguments at all, an empty dependency object is
                // returned so the flag can still be carried.
                cd = new CMSCacheDependency();
            }

            // Cache reads this flag to decide whether dependencies found during evaluation are
            // added to the explicit ones.
            cd.IncludeDefaultDependencies = includeDefault;

            // Return the cache dependency
            return cd;
        }


        /// <summary>
        /// Caches the specified expression.
        /// </summary>
        /// <param name="resolver">Resolver</param>
        /// <param name="parameters">Parameters (Item0 = Expression, Item1 = Cache minutes (optional), Item2 = Cache condition (optional), Item3 = Base cache item name (optional), Item4-n = Cache item name parts (optional for MacroExpressions – any number of parts), Item n+1 CacheDependency (optional MacroExpression).</param>
        public static object Cache(MacroResolver resolver, params object[] parameters)
        {
            // The first parameter must be an unevaluated expression; otherwise the method throws
            // rather than returning null.
            if ((parameters.Length > 0) && (parameters[0] is MacroExpression))
            {
                // The main expression is evaluated only on a cache miss, further below.
                MacroExpression expr = (MacroExpression)parameters[0];

                // Get parameters
                int cacheMinutes = GetExpressionParam(resolver, parameters, 1, CacheHelper.CacheMinutes(CMSContext.CurrentSiteName));
                // A false condition is passed to CachedSection as its use-cache argument.
                bool useCache = GetExpressionParam(resolver, parameters, 2, true);
                // An explicit base item name is optional and may be replaced below.
                string cacheItemName = GetExpressionParam(resolver, parameters, 3, (string)null);

                // Parse cache item name parts
                List<CacheItemNamePart> parts = new List<CacheItemNamePart>();
                // Every parameter from index 4 on is cast to MacroExpression and becomes a cache
                // name part, including a trailing dependency expression.
                for (int i = 4; i < parameters.Length; i++)
                {
                    // A null entry is skipped, so it adds no name part.
                    MacroExpression part = (MacroExpression)parameters[i];
                    if (part != null)
                    {
                        // Each name part is built from its expression together with the resolver.
                        CacheItemNamePart cachePart = new CacheItemNamePart(part, resolver);
                        parts.Add(cachePart);
                    }
                }

                // Filled either by the cache section through the ref argument or by evaluating the
                // expression.
                object value = null;

                // Use cache
                string full = CacheHelper.BaseCacheKey + "|" + expr.CacheItemName;
                // With no name and no parts, the expression-derived key is used, so a bare
                // Cache(expr) still gets a stable key.
                if ((parts.Count == 0) && String.IsNullOrEmpty(cacheItemName))
                {
                    cacheItemName = full;
                }
                else if (parts.Count == 1)
                {
                    // A single part is checked to see whether it is really a GetCacheDependency
                    // call rather than a name part.
                    MacroExpression cachePart = (MacroExpression)parameters[4];
                    // If that single part is a GetCacheDependency call, the derived key replaces
                    // any given name. The part list still holds that expression.
                    if ((cachePart.Type == ExpressionType.Method) && (cachePart.Name.ToLowerCSafe() == "getcachedependency"))
                    {
                        cacheItemName = full;
                    }
                }

                // CachedSection either loads the value into the ref argument or sets LoadData so
                // the code below computes it.
                using (CachedSection<object> cs = new CachedSection<object>(ref value, cacheMinutes, useCache, cacheItemName, parts.ToArray()))
                {
                    if (cs.LoadData)
                    {
                        // Get cache dependency – last part or (optional MacroExpression)
                        CMSCacheDependency cd = null;
                        // The last parameter is read as a dependency only when there are at least
                        // five parameters, meaning it sits at index 4 or later.
                        int ePart = parameters.Length - 1;
                        // Fewer parameters skip the explicit dependency, so cd stays null.
                        if (ePart > 3)
                        {
                            // The same expression may also have been used as a name part above;
                            // here its evaluated value is what matters.
                            var part = (MacroExpression)parameters[ePart];
                            if (part != null)
                            {
                                // A result that is not a CMSCacheDependency becomes null through
                                // the as cast and is treated as no explicit dependency.
                                cd = part.Evaluate(resolver) as CMSCacheDependency;
                            }
                        }

                        // Create new context for nested tracking, so it doesn't keep what the evaluation is already dependent
                        var oldContext = resolver.Context;
                        // The clone gets a cleared dependency list, so only dependencies touched
                        // during this evaluation are recorded.
                        var newContext = resolver.Context.Clone();
                        if (newContext.CacheDependencies != null)
                        {
                            // Clearing is skipped when the clone has no dependency list.
                            newContext.CacheDependencies.Clear();
                        }

                        // The clone is set on the resolver before evaluation so that nested macro
                        // calls record into it.
                        resolver.Context = newContext;

                        // If default dependencies are included, track them
                        if ((cd == null) || cd.IncludeDefaultDependencies)
                        {
                            // With no explicit dependency, or one that asks for defaults, the
                            // dependencies touched during evaluation are tracked.
                            newContext.TrackCacheDependencies = true;
                        }
                        else 
                        {
                            // An explicit dependency with IncludeDefaultDependencies false turns
                            // tracking off, so it is used alone.
                            newContext.TrackCacheDependencies = false;
                        }

                        // Evaluate expression
                        value = expr.Evaluate(resolver);

                        // Restore original context
                        resolver.Context = oldContext;
                        // Tracking decides whether the dependency is rebuilt from what evaluation
                        // touched.
                        if (newContext.TrackCacheDependencies)
                        {
                            if (cd == null)
                            {
                                // Without an explicit dependency, the cached value depends only on
                                // the tracked file dependencies and other dependencies.
                                cd = CacheHelper.GetCacheDependency(newContext.FileCacheDependencies, newContext.CacheDependencies);
                            }
                            else
                            {
                                // The tracked dependencies are listed first, then the explicit
                                // object's keys. Both are combined with the tracked file
                                // dependencies into a new object.
                                var sqlDeps = new List<string>();
                                if (newContext.CacheDependencies != null) sqlDeps.AddRange(newContext.CacheDependencies);
                                if (cd.CacheKeys != null) sqlDeps.AddRange(cd.CacheKeys);
                                cd = CacheHelper.GetCacheDependency(newContext.FileCacheDependencies, sqlDeps);
                            }
                        }
                        // The dependency is attached before the data so the entry is stored with
                        // it.
                        cs.CacheDependency = cd;
                        cs.Data = value;
                    }
                }

                // Both the cache-hit and cache-miss paths return the value held in the local
                // variable.
                return value;
            }

            throw new NotSupportedException();
        }


        /// <summary>
        /// Returns true if user is in the given role
        /// </summary>
        /// <param name="parameters">Method parameters</param>
        public static object IsInRole(params object[] parameters)
        {
            // At least two parameters are required: the user and the roles.
            if (parameters.Length < 2)
            {
                throw new NotSupportedException();
            }

            // A first parameter that is not a UserInfo gives false.
            UserInfo ui = parameters[0] as UserInfo;
            if (ui != null)
            {
                // A null role parameter becomes an empty string and takes the single-role path
                // below.
                string roles = ValidationHelper.GetString(parameters[1], "");
                // Only text containing a semicolon is split. A single name goes straight to
                // IsInRole so the global-role prefix rule applies to it as one value.
                if (roles.Contains(";"))
                {
                    // The all-roles flag is read only when exactly three parameters are given;
                    // otherwise one matching role is enough.
                    bool allRoles = parameters.Length == 3 ? ValidationHelper.GetBoolean(parameters[2], false) : false;

                    // Empty entries are dropped, so "A;;B;" checks only A and B.
                    foreach (string role in roles.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        bool result = ui.IsInRole(role, CMSContext.CurrentSiteName);
                        // In any-role mode the first role the user has returns true.
                        if (result && !allRoles)
                        {
                            return true;
                        }
                        // In all-roles mode the first role the user lacks returns false.
                        if (!result && allRoles)
                        {
                            return false;
                        }
                    }

                    // After the loop, all-roles mode means every role matched and returns true.
                    // Any-role mode means none matched and returns false. Text made only of
                    // semicolons gives the flag's value.
                    return allRoles;
                }
                // Single role: the result comes straight from the user's role check for the
                // current site.
                return ui.IsInRole(roles, CMSContext.CurrentSiteName);
            }
            return false;
        }


        /// <summary>
        /// Returns true if user is in the given group
        /// </summary>
        /// <param name="parameters">Method parameters</param>
        public static object IsInGroup(params object[] parameters)
        {
            // Exactly two parameters (user and group) are accepted; other counts throw.
            if (parameters.Length == 2)
            {
                UserInfo ui = parameters[0] as UserInfo;
                // The current user object is reused when it is the same user, avoiding a new
                // wrapper.
                CurrentUserInfo currentUser = CMSContext.CurrentUser;

                if (ui != null)
                {
                    // For another user, or when there is no current user, the given user is
                    // wrapped in a new CurrentUserInfo so the group check can run.
                    if ((currentUser == null) || (currentUser.UserID != ui.UserID))
                    {
                        currentUser = new CurrentUserInfo(ui, true);
                    }
                    // The group name is taken with ToString and checked for the current site.
                    return currentUser.IsGroupMember(parameters[1].ToString(), CMSContext.CurrentSiteName);
                }
                // A first parameter that is not a UserInfo gives false.
                return false;
            }
            throw new NotSupportedException();
        }


        /// <summary>
        /// Returns true if user has any membership
        /// </summary>
        /// <param name="parameters">Method parameters</param>
        public static object HasAnyMembership(params object[] parameters)
        {
            // Only the user parameter is required; an empty parameter list throws.
            if (parameters.Length < 1)
            {
                throw new NotSupportedException();
            }

            UserInfo ui = parameters[0] as UserInfo;
            if (ui != null)
            {
                // A null membership collection counts as no membership.
                return ((ui.Memberships != null) && (ui.Memberships.Count > 0));
            }
            return false;
        }


        /// <summary>
        /// Returns true if user has membership
        /// </summary>
        /// <param name="parameters">Method parameters</param>
        public static object HasMembership(params object[] parameters)
        {
            // At least two parameters are required: the user and the memberships.
            if (parameters.Length < 2)
            {
                throw new NotSupportedException();
            }

            UserInfo ui = parameters[0] as UserInfo;
            if (ui != null)
            {
                // A null membership parameter becomes an empty string and takes the
                // single-membership path.
                string memberships = ValidationHelper.GetString(parameters[1], "");
                // As in IsInRole, only text with a semicolon is split into several memberships.
                if (memberships.Contains(";"))
                {
                    // The all-memberships flag applies only with exactly three parameters.
                    bool allMemberships = parameters.Length == 3 ? ValidationHelper.GetBoolean(parameters[2], false) : false;

                    // Empty entries are dropped, so trailing semicolons add no checks.
                    foreach (string membership in memberships.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        bool result = ui.IsInMembership(membership, CMSContext.CurrentSiteName);
                        // In any mode the first matching membership returns true.
                        if (result && !allMemberships)
                        {
                            return true;
                        }
                        // In all mode the first missing membership returns false.
                        if (!result && allMemberships)
                        {
                            return false;
                        }
                    }

                    // Returns true when every listed membership matched in all mode, and false
                    // when none matched in any mode.
                    return allMemberships;
                }
                // A single membership name is checked directly for the current site.
                return ui.IsInMembership(memberships, CMSContext.CurrentSiteName);
            }
            // A first parameter that is not a UserInfo gives false.
            return false;
        }


        /// <summary>
        /// Evaluates the expression at the given index and converts the result to the requested
        /// type. A missing index, a null expression or a null result returns the default. For
        /// example, with three parameters, index 3 returns the default without evaluating anything.
        /// </summary>
        private static ReturnType GetExpressionParam<ReturnType>(MacroResolver resolver, object[] parameters, int index, ReturnType defaultValue)
        {
            ReturnType value = defaultValue;

            if ((parameters != null) && (parameters.Length > index))
            {
                // Each parameter is cast to MacroExpression, so this helper relies on the caller
                // passing raw expressions, as Cache does.
                MacroExpression expr = (MacroExpression)parameters[index];
                if (expr != null)
                {
                    object tempValue = expr.Evaluate(resolver);
                    if (tempValue != null)
                    {
                        // ValidationHelper.GetValue converts the evaluated object to the requested
                        // type.
                        value = ValidationHelper.GetValue<ReturnType>(tempValue);
                    }
                }
            }
            return value;
        }


        /// <summary>
        /// Applies transformation methods.
        /// </summary>
        /// <param name="resolver">Macro resolver</param>
        /// <param name="parameters">
        /// Item 1 – Collection - Collection of items to transform. If BaseInfo object, macros are resolved over the given object.
        /// Item 2 – Transformation name - Name of the transformation which is will be applied to each item independently.
        /// Item 3 – ContentBeforeTransformation - Name of the transformation which is put before content. If no such transformation found, text is considered to be the transformation itself.
        /// Item 4 – ContentAfterTransformation - Name of the transformation which is put after the content. If no such transformation found, text is considered to be the transformation itself.
        /// </param>
        public static object ApplyTransformation(MacroResolver resolver, params object[] parameters)
        {
            // A single parameter throws; at least the items and the item transformation are
            // needed.
            if (parameters.Length > 1)
            {
                // A BaseInfo that is also enumerable takes the collection path, because
                // isCollection is tested first below.
                bool isCollection = parameters[0] is IEnumerable;
                bool isBaseObject = parameters[0] is BaseInfo;

                if (isCollection || isBaseObject)
                {
                    // Strings are enumerable but are excluded, so text is never transformed
                    // character by character.
                    if (!(parameters[0] is String))
                    {
                        StringBuilder sb = new StringBuilder();

                        // Get header transformation
                        if (parameters.Length > 2)
                        {
                            // Get the transformations
                            string outerTransformation = MacroMethods.GetStringParam(parameters[2]);
                            // The header parameter may be a transformation name or raw text.
                            // GetTransformationCode returns the stored code when the name exists.
                            outerTransformation = GetTransformationCode(outerTransformation);
                            // The header is resolved before the item source data is set, so it
                            // sees the caller's data.
                            outerTransformation = resolver.ResolveMacros(outerTransformation);

                            sb.Append(outerTransformation);
                        }

                        string itemTransformation = MacroMethods.GetStringParam(parameters[1]);
                        // The item transformation is looked up once and then resolved once per
                        // item.
                        itemTransformation = GetTransformationCode(itemTransformation);

                        // Preserve the previous source and count
                        object[] previousSource = resolver.SourceData;
                        // DataItemCount and DataItemIndex are saved too, because the loop
                        // overwrites them.
                        object previousCount = resolver.GetNamedSourceData("DataItemCount");
                        object previousIndex = resolver.GetNamedSourceData("DataItemIndex");

                        // Collection of items
                        if (isCollection)
                        {
                            IEnumerable items = (IEnumerable)parameters[0];
                            // ICollection gives the count directly. Other enumerables are walked
                            // once just to count, so they are enumerated twice in total.
                            if (items is ICollection)
                            {
                                resolver.SetNamedSourceData("DataItemCount", ((ICollection)items).Count);
                            }
                            else
                            {
                                // Counting by enumeration lets DataItemCount be set before the
                                // first item is resolved.
                                int count = 0;
                                foreach (object o in items)
                                {
                                    count++;
                                }
                                resolver.SetNamedSourceData("DataItemCount", count);
                            }

                            // The index starts at zero and is set before each item is resolved.
                            int i = 0;
                            foreach (object o in items)
                            {
                                // Set the source data
                                resolver.SourceData = new object[] { o };
                                // For three items, DataItemIndex takes the values 0, 1 and 2 while
                                // DataItemCount stays 3.
                                resolver.SetNamedSourceData("DataItemIndex", i++);

                                // Each item's macros are resolved with that item as the only
                                // source data.
                                string replaced = resolver.ResolveMacros(itemTransformation);

                                sb.Append(replaced);
                            }
                        }
                        else if (isBaseObject)
                        {
                            // A single object is resolved once, and DataItemCount and
                            // DataItemIndex are not set for it.
                            resolver.SourceData = new object[] { parameters[0] };
                            string replaced = resolver.ResolveMacros(itemTransformation);
                            sb.Append(replaced);
                        }

                        // Get footer transformation
                        resolver.SourceData = previousSource;
                        resolver.SetNamedSourceData("DataItemCount", previousCount);
                        resolver.SetNamedSourceData("DataItemIndex", previousIndex);
                        {
                            // The footer parameter is optional and is only read when a fourth
                            // parameter exists.
                            if (parameters.Length > 3)
                            {
                                // Get the transformations
                                string innerTransformation = MacroMethods.GetStringParam(parameters[3]);
                                // As with the header, a known transformation name is replaced by
                                // its code; other text is used as it stands.
                                innerTransformation = GetTransformationCode(innerTransformation);
                                innerTransformation = resolver.ResolveMacros(innerTransformation);

                                sb.Append(innerTransformation);
                            }

                            // An empty result, for example from an empty collection with no header
                            // or footer, gives null rather than an empty string.
                            if (sb.Length > 0)
                            {
                                return sb.ToString();
                            }
                        }
                    }
                }

                // Also reached when the first parameter is neither enumerable nor a BaseInfo, or
                // is a string.
                return null;
            }
            throw new NotSupportedException();
        }


        /// <summary>
        /// Node as method.
        /// </summary>
        /// <param name="resolver">Macro resolver</param>
        /// <param name="parameters">Parameters (document, class name)</param>
        public static object NodeAs(MacroResolver resolver, params object[] parameters)
        {
            // Exactly two parameters (document and class name) are accepted.
            if (parameters.Length == 2)
            {
                // If the arguments are not a document and a string, the first parameter is
                // returned unchanged below.
                if ((parameters[0] is TreeNode) && (parameters[1] is string))
                {
                    string className = parameters[1] as string;
                    TreeNode document = parameters[0] as TreeNode;

                    // Check the class name
                    DataClassInfo newClassInfo = null;

                    // When the class already matches (case-insensitive), no lookup is done and the
                    // document is returned as is.
                    if ((document != null) && !document.ClassName.EqualsCSafe(className, true))
                    {
                        // An unknown class name gives null here, which also leads to returning the
                        // original document.
                        newClassInfo = DataClassInfoProvider.GetDataClass(className);
                    }

                    if (newClassInfo != null)
                    {
                        // A new node of the target class is built from the existing document and
                        // reuses its tree provider.
                        return TreeNode.New<TreeNode>(document, newClassInfo.ClassName, document.TreeProvider);
                    }

                    return document;
                }

                // A first parameter that is not a document, or a class name that is not a string,
                // passes the value through unchanged.
                return parameters[0];
            }
            throw new NotSupportedException();
        }


        /// <summary>
        /// Applies the ad-hoc transformation to collection items.
        /// </summary>
        /// <param name="resolver">Macro resolver</param>
        /// <param name="parameters">
        /// Item 1: Collection – Collection of data to transform.
        /// Item 2: TransformationText – Transformation content text.
        /// </param>
        public static object Transform(MacroResolver resolver, params object[] parameters)
        {
            if (parameters.Length == 2)
            {
                // The first parameter must be enumerable and not a string; otherwise the result is
                // null.
                if ((parameters[0] is IEnumerable) && !(parameters[0] is String))
                {
                    StringBuilder sb = new StringBuilder();

                    // Loop through the items
                    IEnumerable items = (IEnumerable)parameters[0];

                    // Source data is restored after the loop, and unlike ApplyTransformation
                    // the transformation text is resolved as given with no lookup by name.
                    object[] previousSource = resolver.SourceData;
                    // Each item becomes the sole source data while the transformation text is
                    // resolved.
                    foreach (object o in items)
                    {
                        // Set the source data
                        resolver.SourceData = new object[] { o };
                        // The transformation text is converted to a string again for each item and
                        // resolved without any name lookup.
                        string replaced = resolver.ResolveMacros(MacroMethods.GetStringParam(parameters[1]));
                        sb.Append(replaced);
                    }
                    // The caller's source data is restored after the loop so that later resolution
                    // is unaffected.
                    resolver.SourceData = previousSource;

                    // An empty collection returns an empty string, unlike ApplyTransformation,
                    // which returns null.
                    return sb.ToString();
                }

                return null;
            }
            throw new NotSupportedException();
        }

        #endregion


        #region "Ad-hoc transformations"

        /// <summary>
        /// Converts the given transformation to code
        /// </summary>
        /// <param name="transformation">Transformation name or code</param>
        private static string GetTransformationCode(string transformation)
        {
            // The value is first treated as a transformation name and looked up.
            TransformationInfo ti = TransformationInfoProvider.GetTransformation(transformation);
            
            if (ti != null)
            {
                // Only Text and Html transformation types return their code; every other stored
                // type throws.
                switch (ti.TransformationType)
                {
                    // Execute only text and html parameter transformations
                    case TransformationTypeEnum.Text:
                    case TransformationTypeEnum.Html:
                        return ti.TransformationCode;

                    default:
                        throw new NotSupportedException("[MacroMethods.ApplyTransformation]: Only text/html transformation is supported.");
                }
            }
            // When no transformation has that name, the input itself is used as the transformation
            // text. This is what lets header, item and footer arguments be inline text.
            return transformation;
        }

        #endregion
    }
}

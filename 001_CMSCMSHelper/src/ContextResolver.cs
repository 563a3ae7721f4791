using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;
using System.Web;
using System.Web.Routing;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using Lucene.Net.Documents;
using CMS;
using CMS.SettingsProvider;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.Helpers;
using CMS.LicenseProvider;
using CMS.EventLog;
using CMS.FormEngine;
using CMS.SiteProvider;
using CMS.ResourceManager;
using CMS.DocumentEngine;
using CMS.PortalEngine;

namespace CMS.CMSHelper
{
    /// <summary>
    /// Class represents resolver which replaces some macros using context data.
    /// </summary>
    public class ContextResolver : MacroResolver
    {
        #region "Variables"

        protected TreeNode mCurrentDocument = null;
        protected PageInfo mCurrentPageInfo = null;
        protected CurrentSiteInfo mCurrentSite = null;
        protected CurrentUserInfo mCurrentUser = null;
        protected string mCurrentPath = null;
        protected string[] mPathSegments = null;
        protected object mEditedObject = null;
        protected object mEditedObjectParent = null;
        protected Control mResolvingControl = null;

        private static ContextResolver mGlobalResolver = null;

        protected static Regex mLevelRegExp = null;

        private static bool mAllowContextMacros = true;
        private static bool mAllowPathMacros = true;

        #endregion


        #region "Properties"

        /// <summary>
        /// Gets the global resolver static instance.
        /// </summary>
        public static ContextResolver GlobalResolver
        {
            get
            {
                if (mGlobalResolver == null)
                {
                    ContextResolver res = new ContextResolver(false)
                    {
                        mIsGlobalResolver = true
                    };

                    // Possible default mappings
                    res.AddSourceAlias("Contact", "OnlineMarketingContext.CurrentContact");
                    res.AddSourceAlias("User", "CMSContext.CurrentUser");
                    res.AddSourceAlias("Site", "CMSContext.CurrentSite");
                    res.AddSourceAlias("Document", "CMSContext.CurrentDocument");
                    res.SetNamedSourceData("Gender", new MacroEnumContainer(typeof(UserGenderEnum)), false);

                    mGlobalResolver = res;
                }

                return mGlobalResolver;
            }
        }


        /// <summary>
        /// Level regular expression.
        /// </summary>
        public static Regex LevelRegExp
        {
            get
            {
                return mLevelRegExp ?? (mLevelRegExp = RegexHelper.GetRegex(@"{(-?\d+)}"));
            }
            set
            {
                mLevelRegExp = value;
            }
        }


        /// <summary>
        /// Indicates if the context macros should be allowed.
        /// </summary>
        public static bool AllowContextMacros
        {
            get
            {
                return mAllowContextMacros;
            }
            set
            {
                mAllowContextMacros = value;
            }
        }


        /// <summary>
        /// Indicates if the path macros like {%/parent%} should be allowed.
        /// </summary>
        public static bool AllowPathMacros
        {
            get
            {
                return mAllowPathMacros;
            }
            set
            {
                mAllowPathMacros = value;
            }
        }


        /// <summary>
        /// Gets or sets the current document to use in the resolved.
        /// </summary>
        public TreeNode CurrentDocument
        {
            get
            {
                if (mCurrentDocument == null)
                {
                    mCurrentDocument = CMSContext.CurrentDocument;

                    // Allow to use the context resolver in not document context (e.g. display module)
                    if ((mCurrentDocument == null) && (mParentResolver != null))
                    {
                        mCurrentDocument = ((ContextResolver)mParentResolver).CurrentDocument;
                    }
                }

                return mCurrentDocument;
            }
            set
            {
                mCurrentDocument = value;
            }
        }


        /// <summary>
        /// Gets or sets the current PageInfo to use in the resolver.
        /// </summary>
        public PageInfo CurrentPageInfo
        {
            get
            {
                if (mCurrentPageInfo == null)
                {
                    mCurrentPageInfo = CMSContext.CurrentPageInfo;

                    // Allow to use the context resolver in not document context (e.g. display module)
                    if ((mCurrentPageInfo == null) && (mParentResolver != null))
                    {
                        mCurrentPageInfo = ((ContextResolver)mParentResolver).CurrentPageInfo;
                    }
                }

                return mCurrentPageInfo;
            }
            set
            {
                mCurrentPageInfo = value;
            }
        }


        /// <summary>
        /// Gets or sets the current user info to use in the resolved.
        /// </summary>
        public CurrentUserInfo CurrentUser
        {
            get
            {
                if (mCurrentUser == null)
                {
                    mCurrentUser = CMSContext.CurrentUser;

                    // Allow to use the context resolver in not document context (e.g. display module)
                    if ((mCurrentUser == null) && (mParentResolver != null))
                    {
                        mCurrentUser = ((ContextResolver)mParentResolver).CurrentUser;
                    }
                }

                return mCurrentUser;
            }
            set
            {
                mCurrentUser = value;
            }
        }


        /// <summary>
        /// Gets or sets the current site info to use in the resolved.
        /// </summary>
        public CurrentSiteInfo CurrentSite
        {
            get
            {
                if (mCurrentSite == null)
                {
                    mCurrentSite = CMSContext.CurrentSite;

                    // Allow to use the context resolver in not document context (e.g. display module)
                    if ((mCurrentSite == null) && (mParentResolver != null))
                    {
                        mCurrentSite = ((ContextResolver)mParentResolver).CurrentSite;
                    }
                }

                return mCurrentSite;
            }
            set
            {
                mCurrentSite = value;
            }
        }


        /// <summary>
        /// Gets or sets the path of the actual document.
        /// </summary>
        public string CurrentPath
        {
            get
            {
                return mCurrentPath ?? (mCurrentPath = CMSContext.OriginalAliasPath ?? String.Empty);
            }
            set
            {
                mCurrentPath = value;
                mPathSegments = null;
            }
        }


        /// <summary>
        /// Gets the path segments (folders).
        /// </summary>
        private string[] PathSegments
        {
            get
            {
                if (mPathSegments == null)
                {
                    string pathTrim = CurrentPath.Trim('/');
                    mPathSegments = pathTrim.Split('/');
                }
                return mPathSegments;
            }
        }


        /// <summary>
        /// UI control currently resolving this resolver. Can be null for non UI based context such as email processing.
        /// </summary>
        public Control ResolvingControl
        {
            get
            {
                return mResolvingControl;
            }
            set
            {
                mResolvingControl = value;
            }
        }

        #endregion


     /// <summary>
     /// Constructor - Creates instance of context resolver.
     /// </summary>
     [Obsolete("Use ContextResolver.GetInstance() method instead.")]
        public ContextResolver()
        {
        }


        /// <summary>
        /// Protected constructor.
        /// </summary>
        /// <param name="dummy">Dummy parameter</param>
        protected ContextResolver(bool dummy)
            : base(true)
        {
        }


        /// <summary>
        /// Creates child context resolver
        /// </summary>
        /// <returns>Returns child context resolver</returns>
        public static ContextResolver GetInstance()
        {
            return GlobalResolver.CreateContextChild();
        }


        /// <summary>
        /// Resolves the specified path.
        /// </summary>
        /// <param name="format">Path to resolve</param>
        /// <param name="path">Actual document path</param>
        public string ResolvePath(string format, string path)
        {
            CurrentPath = path;
            return ResolvePath(format);
        }


        /// <summary>
        /// Resolves the specified path.
        /// </summary>
        /// <param name="format">Path to resolve</param>
        public string ResolvePath(string format)
        {
            return ResolvePath(format, false);
        }


        /// <summary>
        /// Resolves the specified path.
        /// </summary>
        /// <param name="format">Path to resolve</param>
        /// <param name="escapeSpecChars">Indicates whether returned value should be escaped for the LIKE SQL operator</param>
        public string ResolvePath(string format, bool escapeSpecChars)
        {
            if (String.IsNullOrEmpty(format))
            {
                return CurrentPath;
            }

            bool path = false;
            bool levelChanged = false;

            string result = format;

            // Resolve level macros
            Match m = LevelRegExp.Match(format);
            if (m.Success)
            {
                result = LevelRegExp.Replace(format, LevelMatch);
                levelChanged = true;
            }

            // Add .. pattern for the special folders
            if ((result == ".") || (result == "..") || result.StartsWithCSafe("./") || result.StartsWithCSafe("../"))
            {
                result = CurrentPath.TrimEnd('/') + '/' + result;
                path = true;
                levelChanged = true;
            }

            // Resolve relative paths
            if (levelChanged)
            {
                string pathTrim = result.Trim('/');
                string[] parts = pathTrim.Split('/');

                result = "/";
                foreach (string s in parts)
                {
                    switch (s)
                    {
                        case ".":
                            path = false;
                            break;

                        case "..":
                            result = DataHelper.GetParentPath(result);
                            path = false;
                            break;

                        default:
                            if (s != "")
                            {
                                result = result.TrimEnd('/') + '/';
                                if (path && (escapeSpecChars != false))
                                {
                                    result += DataHelper.EscapeLikeQueryPatterns(s, true, true, true);
                                }
                                else
                                {
                                    result += s;
                                }
                            }
                            break;
                    }
                }
            }

            return result;
        }


        #region "Regular expressions levels"

        /// <summary>
        /// Processes single level macro
        /// </summary>
        /// <param name="m">Match to process</param>
        private string LevelMatch(Match m)
        {
            string pathIndex = m.Groups[1].ToString();
            int level = ValidationHelper.GetInteger(pathIndex, Int32.MinValue);

            // Resolve path level if valid integer
            if (level != Int32.MinValue)
            {
                // Relative level
                if (level < 0)
                {
                    level = PathSegments.Length + level;
                }

                // Max 20 levels
                if (level > 20)
                {
                    return m.ToString();
                }

                if ((level >= 0) && (PathSegments.Length > level))
                {
                    return DataHelper.EscapeLikeQueryPatterns(PathSegments[level], true, true, true);
                }
            }
            return "";
        }

        #endregion


        #region "Overridden methods"

        /// <summary>
        /// Checks if the data sources object for the expression exists and if so, stores the mapped object into the result
        /// NOTE: Safe evaluation can be used on this method and will not be propagated further unless it's resolved as true
        /// </summary>
        /// <param name="expression">Expression to test</param>
        /// <param name="result">Found mapping data will be stored here</param>
        /// <returns>Returns true if some mapping was found for the given expression</returns>
        public override bool CheckDataSources(string expression, ref object result)
        {
            bool mapFound = base.CheckDataSources(expression, ref result);

            // Check local data sources
            if (mapFound)
            {
                return true;
            }

            // Try to resolve the expression as a context based one
            if (AllowContextMacros && !Context.DisableContextMacros)
            {
                // Determine the base name of macro (without _Context extension)
                string expressionLower = expression.ToLowerCSafe();

                IContext ctx;

                // Use module context
                if (!Context.DisableContextObjectMacros || expressionLower.EqualsCSafe("cmscontext", true))
                {
                    if (expressionLower.EndsWithCSafe("context"))
                    {
                        // Get the module context
                        ctx = ModuleEntry.GetModuleContext(expression);
                        if (ctx != null)
                        {
                            result = ctx;
                            return true;
                        }
                    }
                }

                switch (expressionLower)
                {
                    case "currentuser":
                        if (CurrentUser != null)
                        {
                            result = CurrentUser;
                            return true;
                        }
                        break;

                    case "currentsite":
                        if (CurrentSite != null)
                        {
                            result = CurrentSite;
                            return true;
                        }
                        break;

                    case "currentdocument":
                        if (!Context.DisablePageContextMacros && (CurrentDocument != null))
                        {
                            result = CurrentDocument;
                            return true;
                        }
                        break;

                    case "currentpageinfo":
                        if (!Context.DisablePageContextMacros && (CurrentPageInfo != null))
                        {
                            result = CurrentPageInfo;
                            return true;
                        }
                        break;
                }

                // Use generic context resolver
                if (!Context.DisablePageContextMacros || ((expressionLower != "currentdocument") && (expressionLower != "currentpageinfo")))
                {
                    bool mappingFound = CMSContext.Current.TryGetProperty(expressionLower, out result, Context.VirtualMode);
                    if (mappingFound)
                    {
                        return true;
                    }
                }

                // Resolve common macros
                Type resultType = null;
                bool macroFound = false;
                switch (expressionLower)
                {
                    case "editedobject":
                        result = CMSContext.EditedObject;
                        macroFound = true;
                        break;

                    case "editedobjectparent":
                        result = CMSContext.EditedObjectParent;
                        macroFound = true;
                        break;

                    case "currenttemplate":
                        resultType = typeof(PageTemplateInfo);
                        macroFound = true;

                        // Handle special case when the template is not loaded yet
                        if (CurrentPageInfo != null)
                        {
                            result = CurrentPageInfo.UsedPageTemplateInfo;
                        }
                        break;

                    case "querystring":
                        if (AllowQueryMacros)
                        {
                            result = QueryHelper.Instance;
                            macroFound = true;
                        }
                        break;

                    case "cookies":
                        if (AllowCookieMacros)
                        {
                            result = CookieHelper.Instance;
                            macroFound = true;
                        }
                        break;

                    case "custom":
                        if (AllowCustomMacros)
                        {
                            result = new CustomMacroContainer(this);
                            macroFound = true;
                        }
                        break;

                    case "path":
                        if (AllowPathMacros)
                        {
                            result = new PathMacroContainer(this);
                            macroFound = true;
                        }
                        break;

                    case "campaign":
                        result = CMSContext.Campaign;
                        resultType = typeof(string);
                        macroFound = true;
                        break;

                    case "urlreferrer":
                        result = CurrentUser.URLReferrer;
                        macroFound = true;
                        break;

                    case "viewmode":
                        result = CMSContext.ViewMode.ToString();
                        macroFound = true;
                        break;

                    case "preferredculture":
                        result = CurrentUser.PreferredCultureCode;
                        macroFound = true;
                        break;

                    case "preferreduiculture":
                        result = CurrentUser.PreferredUICultureCode;
                        macroFound = true;
                        break;

                    case "bunny":
                        result = Encoding.ASCII.GetString(Convert.FromBase64String("ICAgIC4tLiAgIC4tIC4uLiB8IC4tLSAtLS0gfCAtLS0gLi0uIHwgLi4tLiAtLS0gLS0tIC0tLi4tLSB8IC4tLi4gLS0tIC0uLS0gfCAuIC4uLiB8IC0uLS4gLS4tLiAuLiAuIC4uLiAuLi0gLiAtLi4uIC4uLSB8IC4uLS4gLS4gLi4uLiAtLS0gLi4uLiAuIHwKICA8ICB8ICAgIC8gXC8gICAgIC8gXCAgfCAgXC8gICBcICAvIFwvICB8ICBcIC0tLSAgLyBcICAgfCAgXC1cLyAgL1wgICAgIC8gXC8gICAgIC8gXCAgLyBcLyBcICAvIFwvIHwgIFwgdHQgIC8gXCAgICAgL1wjIC8gXC8gXC4vIFwgIC8gIFwgICAgICAvIFwKICB8ICAgIC9fXCBcLyBfXC8gIC9fXCBcICBcICAgIFwvICBcICAvICAgIFwgICAgICBcICAgXC8gX19cLyBcXyBcLyBfXC8gX19cICAgIC9fXF8vIF9cLyBcXyBcICBcXy9fXC8gICBcIF8vIFwvIF8gXAogfCAuLiBPb28uIC4gIC4gIC4gIC4gICAuICAuICAgIC4gLiAuLiAuICBbIFMgXSAuLiAuICAgICAuIC4uICAuICAuIC4gIC4gLi4gIC4gIC4gLiAuICAuIC4gIC4gIC4gLiAuLCAuIC4uIC4gLgo8X19fX19fX19fX19fX19fX19fX19fX19fX19fX19fX19fX19fX19fX19fX19fX19fX19fX19fX19fX19fX19fX19fXw=="));
                        macroFound = true;
                        break;

                    case "classname":
                        resultType = typeof(string);
                        macroFound = true;

                        // Handle special case when the page info is not loaded yet
                        if (CurrentPageInfo != null)
                        {
                            result = CurrentPageInfo.ClassName;
                        }
                        break;

                    case "routedata":
                    case "currentroutedata":
                        resultType = typeof(DictionaryContainer);
                        macroFound = true;

                        var routeData = CMSContext.CurrentRouteData;
                        if (routeData != null)
                        {
                            result = new DictionaryContainer(routeData.Values);
                        }
                        break;

                    case "loremipsum":
                        result = LoremIpsumGenerator.GetTextByLength(1000);
                        macroFound = true;
                        break;

                    case "databaseschema":
                        string schemaName = SqlHelperClass.GetDBSchemaOrDefault(CMSContext.CurrentSiteName);
                        result = DataHelper.GetSafeOwner(schemaName);
                        macroFound = true;
                        break;
                }

                if (macroFound)
                {
                    // In case virtual mode is enabled - if the macro didn't run or the result is null, create empty version of object
                    if ((result == null) && Context.VirtualMode)
                    {
                        result = ClassHelper.GetEmptyObject(resultType);
                    }

                    return true;
                }

                // Try simple resolvers
                if (Context.AllowSimpleContextMacros)
                {
                    if (!Context.DisablePageContextMacros && (CurrentDocument != null))
                    {
                        if (GetObjectValue(CurrentDocument, expression, ref result))
                        {
                            return true;
                        }
                    }

                    if (CurrentUser != null)
                    {
                        if (GetObjectValue(CurrentUser, expression, ref result))
                        {
                            return true;
                        }
                    }

                    if (CurrentSite != null)
                    {
                        if (GetObjectValue(CurrentSite, expression, ref result))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// Resolves the given object property values into a Result
        /// NOTE: You do not need to overwrite this method if only trying certain data sources, use CheckDataSources instead
        /// </summary>
        /// <param name="obj">Object to extract the property from</param>
        /// <param name="columnName">Column name (property name) to extract</param>
        /// <param name="result">Output result</param>
        /// <returns>Returns true if some data was extracted and is not null</returns>
        public override bool GetObjectValue(object obj, string columnName, ref object result)
        {
            bool found = base.GetObjectValue(obj, columnName, ref result);
            if (found)
            {
                return true;
            }

            // Try to resolve the expression as a context based one
            if (AllowContextMacros)
            {
                // General information.
                if (obj is IContext)
                {
                    result = ((IContext)obj).GetProperty(columnName);
                    if (result != null)
                    {
                        return true;
                    }
                }
                else if (obj is TreeNode)
                {
                    TreeNode node = (TreeNode)obj;

                    if (node.DocumentContent[columnName] != null)
                    {
                        result = node.DocumentContent[columnName];
                        return true;
                    }
                }
                else if (obj is PageInfo)
                {
                    PageInfo pi = (PageInfo)obj;

                    if (pi.EditableItems[columnName] != null)
                    {
                        result = pi.EditableItems[columnName];
                        return true;
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// Tries to resolve the path macros by returning the path as string
        /// </summary>
        /// <param name="expression">Expression to be resolved (path)</param>
        /// <param name="result">Output of the expression resolving</param>
        /// <param name="match">Finish variable - if true is returned, no further processing is done</param>
        public override void ResolvePathMacro(string expression, ref object result, out bool match)
        {
            base.ResolvePathMacro(expression, ref result, out match);

            // Try asking resolver to get object
            if (!match && AllowPathMacros)
            {
                result = ResolvePath(expression);
                match = true;
            }
        }


        /// <summary>
        /// Retrieves DateTime object form the given expression. For the current culture, the DateOnly and TimeOnly formats are supported
        /// NOTE: If not overriden, current user's language is considered for the formatting
        ///       When overriden use the input "value" or "culture" to get the DateTime value for the specified culture
        ///       The output needs to be DateTime or IFormattable object.
        /// </summary>
        /// <param name="expression">Macro expression</param>
        /// <param name="value">DateTime value to extract</param>
        /// <param name="culture">Culture to use for the DateTime value, if null current culture is used</param>
        /// <returns>Returns DateTime value for the current culture</returns>
        public override object GetDateTimeValue(string expression, DateTime value, string culture)
        {
            value = CMSContext.GetDateTimeForControl(ResolvingControl, value);

            return base.GetDateTimeValue(expression, value, culture);
        }

        #endregion


        /// <summary>
        /// Clones the resolver
        /// </summary>
        /// <returns>Returns new instance of the resolver</returns>
        public ContextResolver Clone()
        {
            return new ContextResolver(false)
            {
                mCurrentDocument = mCurrentDocument,
                mCurrentPageInfo = mCurrentPageInfo,
                mCurrentSite = mCurrentSite,
                mCurrentUser = mCurrentUser,
                mSourceData = mSourceData,
                mSourceTables = mSourceTables,
                mSourceParameters = mSourceParameters
            };
        }


        /// <summary>
        /// Returns instance of the context resolver
        /// </summary>
        /// <returns>Returns new instance of the context resolver</returns>
        public virtual ContextResolver CreateContextChild()
        {
            return new ContextResolver(false) { mParentResolver = this };
        }


        /// <summary>
        /// Returns instance of the resolver
        /// </summary>
        public override MacroResolver CreateChild()
        {
            return CreateContextChild();
        }


        /// <summary>
        /// Applies the parameter to a given object - parameter contains all pipes.
        /// </summary>
        /// <param name="result">Result to apply the parameter to</param>
        /// <param name="name">Parameter name (e.g. with "n_" prefix for negation parameters)</param>
        /// <param name="value">Parameter value</param>
        /// <param name="encode">Determines whether to encode and</param>
        protected override object ApplyParameter(object result, string name, string value, ref bool encode)
        {
            result = base.ApplyParameter(result, name, value, ref encode);

            switch (name.ToLowerCSafe())
            {
                // Convert to the given date format
                case "tosearchdatetime":
                    DateTime date = ValidationHelper.GetDateTime(result, ValidationHelper.GetDateTime(value, DateTime.MinValue, paramCulture), paramCulture);
                    result = DateTools.DateToString(date, DateResolution.SECOND);
                    break;
                // Returns document URL based on the Node Alias path
                case "geturl":
                    result = DocumentEngine.TreePathUtils.GetUrl(value);
                    break;

                // Applies Portal Engine transformation
                case "applytransformation":
                    result = CMSMacroMethods.ApplyTransformation(this, result, value);
                    break;
                    
                // Transforms the result
                case "transform":
                    result = CMSMacroMethods.Transform(this, result, value);
                    break;
            }

            return result;
        }


        /// <summary>
        /// Checks if current user has authorization per specific object and specific action.
        /// </summary>
        /// <param name="obj">Object to check</param>
        /// <param name="userName">Name of the user to check security for</param>
        public override bool CheckMacroSecurity(BaseInfo obj, string userName)
        {
            UserInfo ui = null;

            if (!String.IsNullOrEmpty(userName))
            {
                ui = UserInfoProvider.GetUserInfo(userName);
            }

            if ((ui == null) && !String.IsNullOrEmpty(UserName))
            {
                ui = UserInfoProvider.GetUserInfo(UserName);
            }

            if (ui == null)
            {
                ui = UserInfoProvider.GetUserInfo("public");
            }

            return ((CurrentSite != null) && UserInfoProvider.IsAuthorizedPerObject(obj, PermissionsEnum.Read, CurrentSite.SiteName, ui));
        }


        /// <summary>
        /// Returns true if the given name is registered as valid namespace.
        /// </summary>
        /// <param name="name">Name to check</param>
        public override bool IsNamespace(string name)
        {
            bool found = base.IsNamespace(name);
            if (!found && (name != null))
            {
                switch (name.ToLowerCSafe())
                {
                    case "countries":
                        return true;
                }
            }

            return found;
        }


        /// <summary>
        /// Gets the namespace instance.
        /// </summary>
        /// <param name="name">Namespace instance name</param>
        public override object GetNamespaceInstance(string name)
        {
            object inst = base.GetNamespaceInstance(name);
            if ((inst == null) && (name != null))
            {
                switch (name.ToLowerCSafe())
                {
                    case "countries":
                        return new CountriesNamespace();
                }
            }

            return inst;
        }
    }
}

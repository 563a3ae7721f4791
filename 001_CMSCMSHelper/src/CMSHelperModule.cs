using System.Collections.Generic;

using CMS.DataEngine;
using CMS.SettingsProvider;
using CMS.PortalEngine;
using CMS.DocumentEngine;
using CMS.GlobalHelper;
using CMS.SiteProvider;

namespace CMS.CMSHelper
{
    /// <summary>
    /// Contains declaration of CMSHelper module.
    /// </summary>
    public class CMSHelperModule : ModuleEntry
    {
        #region "Constructor"

        /// <summary>
        /// Constructor.
        /// </summary>
        public CMSHelperModule(ModuleInfo info)
            : base(info)
        {
        }

        #endregion


        #region "Registration methods"

        /// <summary>
        /// Registers the module contexts
        /// </summary>
        protected override void RegisterContexts()
        {
            // The base registration runs first, so contexts declared by ModuleEntry exist before
            // this module adds its own.
            base.RegisterContexts();

            // Other modules look up the shared context by the string "CMSContext", so changing
            // this key breaks every lookup that uses that name.
            RegisterContext("CMSContext", CMSContext.ContextObject);
        }


        /// <summary>
        /// Registers the module commands
        /// </summary>
        protected override void RegisterCommands()
        {
            // The base commands are registered before the module's own commands.
            base.RegisterCommands();

            // Site context
            this.RegisterCommand("ResolveMacros", ResolveMacros);
            // The registered names are the keys callers pass at run time and must stay exactly as
            // written, including the lowercase "touchkeys" below.
            this.RegisterCommand("ResolveMacrosWithParameters", ResolveMacrosWithParameters);
            this.RegisterCommand("GetCurrentUser", GetCurrentUser);
            this.RegisterCommand("GetCurrentDocument", GetCurrentDocument);
            this.RegisterCommand("GetCurrentSiteName", GetCurrentSiteName);
            this.RegisterCommand("GetCurrentSiteId", GetCurrentSiteId);
            this.RegisterCommand("GetCampaign", GetCampaign);
            // This command and "IsLiveSite" return the same result. Both names stay registered
            // because callers may use either one.
            this.RegisterCommand("ViewModeIsLiveSite", ViewModeIsLiveSite);

            this.RegisterCommand("IsLiveSite", IsLiveSite);

            this.RegisterCommand("ClearHashtables", ClearHashtables);
            this.RegisterCommand("SystemVersionNumber", SystemVersionNumber);
            this.RegisterCommand("GetFileCacheDependency", GetFileCacheDependency);
            this.RegisterCommand("touchkeys", TouchKeys);
            this.RegisterCommand("LocalizeString", LocalizeString);
            this.RegisterCommand("CopyDirectory", CopyDirectory);
            this.RegisterCommand("SendUserPassword", SendUserPassword);
        }


        /// <summary>
        /// Records the session of each request while online users are tracked (CMSUseSessionManagement).
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            CMSApplicationModule.AcquireRequestState += UpdateCurrentSession;
        }


        private static void UpdateCurrentSession(object sender, System.EventArgs e)
        {
            var session = System.Web.HttpContext.Current.Session;
            CurrentUserInfo user;
            if ((session != null) && SessionManager.OnlineUsersEnabled && ((user = CMSContext.CurrentUser) != null))
            {
                // No user is hidden from the online users here (CMS_User has no such flag)
                SessionManager.UpdateCurrentSession(session.SessionID, user.IsPublic() ? 0 : user.UserID, CMSContext.CurrentSiteID, CMSContext.CurrentSiteName, false, System.TimeSpan.FromMinutes(session.Timeout));
            }
        }


        /// <summary>
        /// Copies the directory.
        /// </summary>
        /// <param name="parameters">Method parameters</param>
        private static object CopyDirectory(object[] parameters)
        {
            // Parameters are read by position with no checks. A shorter array throws
            // IndexOutOfRangeException and a non-string value throws InvalidCastException. Index 0
            // is the source path and index 1 is the target path.
            string fromPath = (string)parameters[0];
            string toPath = (string)parameters[1];

            FileHelper.CopyDirectory(fromPath, toPath);
            // The command signature requires an object result, so a command with nothing to return
            // yields null.
            return null;
        }


        /// <summary>
        /// Localizes string.
        /// </summary>
        /// <param name="parameters">Method parameters</param>
        private static string LocalizeString(object[] parameters)
        {
            // A single string is expected at index 0, and the localized form of it is returned.
            string srtToLocalize = (string)parameters[0];
            return ResHelper.LocalizeString(srtToLocalize);
        }


        /// <summary>
        /// Returns a file cache dependency.
        /// </summary>
        /// <param name="parameters">Method parameters</param>
        private static CMSCacheDependency GetFileCacheDependency(object[] parameters)
        {
            // Index 0 holds the file path that the dependency is created for.
            return CacheHelper.GetFileCacheDependency((string)parameters[0]);
        }


        /// <summary>
        /// Touch keys.
        /// </summary>
        /// <param name="parameters">Method parameters</param>
        private static object TouchKeys(object[] parameters)
        {
            // Expects a List<string> at index 0 and two bools at indexes 1 and 2, in that order. A
            // boxed value unboxes only to its exact type, so passing an int or a string here
            // throws.
            CacheHelper.TouchKeys((List<string>)parameters[0], (bool)parameters[1], (bool)parameters[2]);
            return null;
        }


        /// <summary>
        /// Resolves macros in the given string
        /// </summary>
        /// <param name="parameters">Method parameters</param>
        private static string ResolveMacros(object[] parameters)
        {
            // Macros are resolved with the resolver of the current context, so the result depends
            // on the request that calls it.
            return CMSContext.CurrentResolver.ResolveMacros((string)parameters[0]);
        }


        /// <summary>
        /// Resolves macros in the given string
        /// </summary>
        /// <param name="parameters">Method parameters</param>
        private static string ResolveMacrosWithParameters(object[] parameters)
        {
            // Expects the source string, a two-dimensional string array and a bool, in that order.
            return CMSContext.CurrentResolver.ResolveMacros((string)parameters[0], (string[,])parameters[1], (bool)parameters[2]);
        }


        /// <summary>
        /// Gets info object representing current user.
        /// </summary>
        /// <param name="parameters">Method parameters</param>
        private static CurrentUserInfo GetCurrentUser(object[] parameters)
        {
            // No parameters are read. The array may be empty or null for the context getters
            // below.
            return CMSContext.CurrentUser;
        }


        /// <summary>
        /// Gets info object representing current document.
        /// </summary>
        /// <param name="parameters">Method parameters</param>
        private static TreeNode GetCurrentDocument(object[] parameters)
        {
            return CMSContext.CurrentDocument;
        }


        /// <summary>
        /// Gets the current site name.
        /// </summary>
        /// <param name="parameters">Method parameters</param>
        private static string GetCurrentSiteName(object[] parameters)
        {
            return CMSContext.CurrentSiteName;
        }


        /// <summary>
        /// Gets the current site ID.
        /// </summary>
        /// <param name="parameters">Method parameters</param>
        private static object GetCurrentSiteId(object[] parameters)
        {
            // The site ID comes back boxed as an object, so callers must unbox it to its exact
            // type.
            return CMSContext.CurrentSiteID;
        }


        /// <summary>
        /// Gets campaign code name.
        /// </summary>
        /// <param name="parameters">Method parameters</param>
        private static object GetCampaign(object[] parameters)
        {
            return CMSContext.Campaign;
        }


        /// <summary>
        /// Indicates if current view mode is LiveSite.
        /// </summary>
        /// <param name="parameters">Method parameters</param>
        private static object ViewModeIsLiveSite(object[] parameters)
        {
            // Returns a boxed bool that is true only when the view mode is LiveSite.
            return (CMSContext.ViewMode == ViewModeEnum.LiveSite);
        }


        /// <summary>
        /// Indicates if current view mode is LiveSite.
        /// </summary>
        /// <param name="parameters">Method parameters</param>
        private static object IsLiveSite(object[] parameters)
        {
            return (CMSContext.ViewMode == ViewModeEnum.LiveSite);
        }


        /// <summary>
        /// Clears the hashtables.
        /// </summary>
        /// <param name="parameters">Method parameters</param>
        private static object ClearHashtables(object[] parameters)
        {
            // Index 0 must be a boxed bool, which is passed through as the only argument.
            CMSObjectHelper.ClearHashtables((bool)parameters[0]);
            return null;
        }


        /// <summary>
        /// Returns the system version number.
        /// </summary>
        /// <param name="parameters">Method parameters</param>
        private static string SystemVersionNumber(object[] parameters)
        {
            return CMSContext.SYSTEM_VERSION_NUMBER;
        }


        /// <summary>
        /// Sends a password to the user
        /// </summary>
        /// <param name="parameters">Method parameters</param>
        private static object SendUserPassword(object[] parameters)
        {
            // Index 7 must already hold a boxed bool on entry, or this cast throws. Its value is
            // replaced by the out argument.
            bool passwordSet = (bool)parameters[7];

            // Index 0 is the user, indexes 1 to 5 are strings and index 6 is the macro resolver,
            // all passed in this order.
            AuthenticationHelper.SendPassword((UserInfo)parameters[0], (string)parameters[1], (string)parameters[2], (string)parameters[3],
                                 (string)parameters[4], (string)parameters[5], (MacroResolver)parameters[6], out passwordSet);

            // The out result is written back into the caller's array because the command returns
            // null. For example, a caller passes an object[8] with [7] = false and reads [7] after
            // the call to learn whether the password was set.
            parameters[7] = passwordSet;
            return null;
        }

        #endregion
    }
}

using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Collections;

using CMS.SettingsProvider;
using CMS.GlobalHelper;
using CMS.IO;
using CMS.Base;
using CMS.SiteProvider;

namespace CMS.VirtualPathHelper
{
    /// <summary>
    /// Helper class to manage virtual path objects.
    /// </summary>
    public static class VirtualPathHelper
    {
        #region "Constants"

        /// <summary>
        /// Version GUID prefix
        /// </summary>
        public const string VERSION_GUID_PREFIX = "=vg=";

        #endregion

        #region "Variables"

        private static IVirtualPathProvider mProviderObject = null;
        private static string mProviderAssemblyName = null;

        /// <summary>
        /// Lock object.
        /// </summary>
        private static Object lockObject = new Object();

        /// <summary>
        /// Indicates if the virtual path provider has been initialized
        /// </summary>
        private static bool mVirtualPathProviderInitilaized = false;

        /// <summary>
        /// Indicates if the virtual path objects has been registered.
        /// </summary>
        private static bool mVirtualPathProviderRegistered = false;

        /// <summary>
        /// Virtual paths.
        /// </summary>
        private static List<VirtualPathSettings> mVirtualPaths = new List<VirtualPathSettings>();

        /// <summary>
        /// Indicates if the start has been logged
        /// </summary>
        private static bool mStartLogged = false;

        /// <summary>
        /// Indicates if the virtual files should be logged
        /// </summary>
        private static bool? mLogVirtualFiles = null;

        /// <summary>
        /// Log file for the virtual objects
        /// </summary>
        private static string mLogFile = null;

        /// <summary>
        /// Current indentation within the log
        /// </summary>
        private static int mCurrentLogIndent = 0;

        /// <summary>
        /// Last folder logged
        /// </summary>
        private static string mLastLoggedFolder = "";

        /// <summary>
        /// Last path logged
        /// </summary>
        private static string mLastLoggedPath = "";

        /// <summary>
        /// Last log type
        /// </summary>
        private static bool mLastLogLoadControl = false;

        /// <summary>
        /// Start time of last folder
        /// </summary>
        private static DateTime mFolderStartTime = DateTime.MinValue;

        /// <summary>
        /// Hashtable of loaded controls
        /// </summary>
        private static StringSafeDictionary<bool> mLoadedControls = new StringSafeDictionary<bool>();
        #endregion

        #region "Properties"

        private static string ProviderAssemblyName
        {
            get
            {
                if (mProviderAssemblyName == null)
                {
                    if (SettingsHelper.AppSettings["CMSVirtualPathProviderAssembly"] != null)
                    {
                        mProviderAssemblyName = SettingsHelper.AppSettings["CMSVirtualPathProviderAssembly"];
                    }
                    else
                    {
                        mProviderAssemblyName = "CMS.VirtualPathProvider";
                    }
                }
                return mProviderAssemblyName;
            }
        }


        /// <summary>
        /// Virtual path provider object.
        /// </summary>
        public static IVirtualPathProvider ProviderObject
        {
            get
            {
                if (mProviderObject == null)
                {
                    // The provider class is expected to be DbPathProvider inside the configured
                    // assembly namespace; a failed load throws instead of caching null.
                    string virtualPathProviderClass = ProviderAssemblyName + ".DbPathProvider";
                    mProviderObject = ClassHelper.GetClass<IVirtualPathProvider>(ProviderAssemblyName,
                                                                                    virtualPathProviderClass);
                    if (mProviderObject == null)
                    {
                        throw new ApplicationException("The class " + virtualPathProviderClass +
                                                           " couldn't be loaded.");
                    }
                }
                return mProviderObject;
            }
        }


        /// <summary>
        /// Indicates if the virtual files should be logged
        /// </summary>
        public static bool LogVirtualFiles
        {
            get
            {
                if (mLogVirtualFiles == null)
                {
                    // Without the app setting the default follows the global
                    // log-everything-to-file flag; the result is cached until set explicitly.
                    mLogVirtualFiles = ValidationHelper.GetBoolean(SettingsHelper.AppSettings["CMSLogVirtualFiles"], DebugHelper.LogEverythingToFile);
                }

                return mLogVirtualFiles.Value;
            }
            set
            {
                mLogVirtualFiles = value;
            }
        }


        /// <summary>
        /// Log file for the virtual objects
        /// </summary>
        public static string LogFile
        {
            get
            {
                // Without an HTTP context the path stays null and is worked out again on a later
                // call.
                if ((mLogFile == null) && (HttpContext.Current != null) && (HttpContext.Current.Server != null))
                {
                    // Get the path
                    mLogFile = SettingsKeyProvider.WebApplicationPhysicalPath + "\\App_Data\\logVirtualFiles.log";
                    DirectoryHelper.EnsureDiskPath(mLogFile, SettingsKeyProvider.WebApplicationPhysicalPath);
                }

                return mLogFile;
            }
        }


        /// <summary>
        /// Indicates if the virtual objects should use the deployment paths.
        /// </summary>
        public static bool DeploymentMode
        {
            get
            {
                return SettingsKeyProvider.GetBoolValue("CMSDeploymentMode");
            }

            set
            {
                SettingsKeyProvider.SetValue("CMSDeploymentMode", value);
            }
        }


        /// <summary>
        /// Indicates if virtual objects are allowed.
        /// </summary>
        public static bool VirtualObjectsAllowed
        {
            get
            {
                return (SettingsKeyProvider.UsingVirtualPathProvider || DeploymentMode);
            }
        }

        #endregion

        #region "Methods"

        /// <summary>
        /// Removes directives definition from a code.
        /// </summary>
        /// <param name="code">Code string</param>
        /// <param name="defaultDirectives">List of directives</param>
        public static string RemoveDirectives(string code, string[] defaultDirectives)
        {
            string line = null;
            StringBuilder sb = new StringBuilder();

            StringReader sr = StringReader.New(code);
            while ((line = sr.ReadLine()) != null)
            {
                bool remove = false;

                // Check if the line contains any known directive
                foreach (string directive in defaultDirectives)
                {
                    // The line is lowercased but the directive is not, so directives must be
                    // passed in lowercase and match the whole line exactly, including whitespace.
                    if (line.ToLowerCSafe() == directive)
                    {
                        remove = true;
                        break;
                    }
                }

                if (!remove)
                {
                    sb.AppendLine(line);
                }
            }

            // Remove the last empty rows
            return sb.ToString().TrimEnd('\r', '\n');
        }


        /// <summary>
        /// Gets the path to a virtual file by it's code name
        /// </summary>
        /// <param name="codeName">Code name of the file</param>
        /// <param name="extension">File extension</param>
        /// <param name="directory">Directory for the virtual file</param>
        /// <param name="prefix">Path prefix</param>
        /// <param name="versionGuid">Version GUID</param>
        public static string GetVirtualFileRelativePath(string codeName, string extension, string directory, string prefix, string versionGuid)
        {
            if (String.IsNullOrEmpty(codeName))
            {
                // No code name means no file, so callers get null instead of a path ending in the
                // directory alone.
                return null;
            }

            string extendedPrefix = versionGuid;

            // Append the prefix
            if (!String.IsNullOrEmpty(extendedPrefix))
            {
                extendedPrefix = VERSION_GUID_PREFIX + extendedPrefix + "/";
            }

            if (!String.IsNullOrEmpty(prefix))
            {
                extendedPrefix += prefix + "/";
            }

            // For directory "~/t", prefix "p", code name "n", extension ".ascx" and version "g",
            // this yields "~/t/=vg=g/p/n.ascx" before the application path replaces "~".
            string result = directory + "/" + extendedPrefix + codeName + extension;
            if (result.StartsWithCSafe("~/"))
            {
                // Only "~"-rooted results are made absolute; the trailing slash of the application
                // path is trimmed so a root application gives "/t/..." rather than "//t/...".
                return URLHelper.ApplicationPath.TrimEnd('/') + result.TrimStart(new[] {'~'});
            }
            return result;
        }


        /// <summary>
        /// Gets the name of the virtual object by the url.
        /// </summary>
        /// <param name="url">Requested URL</param>
        /// <param name="directory">Root physical directory ("~/virtual")</param>
        /// <param name="prefixes">List of pre prefixes for the virtual file name</param>
        public static string GetVirtualObjectName(string url, string directory, ref List<string> prefixes)
        {
            if (HttpContext.Current != null)
            {
                string path = HttpContext.Current.Request.MapPath(url);
                string dir = HttpContext.Current.Request.MapPath(directory);

                // Assumes the mapped URL lies under the mapped directory; the extra character
                // skips the separator after it, and a shorter path makes Remove throw.
                string name = path.Remove(0, dir.Length + 1).Replace('/', '\\');

                // Clear the version GUID from the name
                if (name.StartsWithCSafe(VERSION_GUID_PREFIX))
                {
                    // Drops the whole version segment, so "=vg=abc\name.ascx" becomes "name.ascx"
                    // before the prefixes are collected.
                    name = URLHelper.RemoveFirstPart(name, "\\");
                }

                // Remove ignored parts
                string[] parts = name.Split('\\');
                // Every segment but the last is a prefix, with leading dots stripped; prefixes are
                // appended to the caller's list, which must not be null.
                for (int i = 0; i < parts.Length - 1; i++)
                {
                    prefixes.Add(parts[i].TrimStart('.'));
                }
                // For "rss\.news.ascx" the prefix is "rss" and the name becomes "news.ascx", then
                // "news" once the extension is removed.
                name = parts[parts.Length - 1].TrimStart('.');

                // Remove the extension
                name = Path.GetFileNameWithoutExtension(name);

                return name;
            }
            return String.Empty;
        }


        /// <summary>
        /// Registers the virtual path provider.
        /// </summary>
        public static void RegisterVirtualPathProvider()
        {
            // Checked once without the lock for speed and again inside it, so Register runs at
            // most once even when requests race.
            if (mVirtualPathProviderRegistered)
            {
                return;
            }

            try
            {
                lock (lockObject)
                {
                    if (mVirtualPathProviderRegistered)
                    {
                        return;
                    }
                    else
                    {
                        // The flag is set only after Register succeeds, so a failed registration
                        // is retried on the next call.
                        ProviderObject.Register();
                        mVirtualPathProviderRegistered = true;
                    }
                }
            }
            catch
            {
                // An exception may occure when the virtual path provider has not been supplied in the current context (installers, etc.) 
            }            
        }


        /// <summary>
        /// Initializes the virtual path provider.
        /// </summary>
        /// <param name="page">Execution page (for control loading and initialization)</param>
        public static void Init(Page page)
        {
            try
            {
                // Load control - causes init of virtual path provider
                page.LoadControl("~/CMSVirtualProvider/load.ascx");
            }
            catch
            {
                // An exception may occure when the virtual path provider has not been supplied in the current context (installers, etc.) 
            }
        }


        /// <summary>
        /// Ensures that the virtual path provider has been initialized
        /// </summary>
        /// <param name="page">Execution page (for control loading and initialization)</param>
        public static void EnsureInit(Page page)
        {
            if (mVirtualPathProviderInitilaized)
            {
                return;
            }

            lock (lockObject)
            {
                if (mVirtualPathProviderInitilaized)
                {
                    return;
                }
                else
                {
                    // Unlike registration, the flag is set even when Init swallows a failure, so
                    // initialization is attempted only once per application.
                    Init(page);
                    mVirtualPathProviderInitilaized = true;
                }
            }
        }


        /// <summary>
        /// Logs the file load request.
        /// </summary>
        /// <param name="virtualPath">Virtual path</param>
        /// <param name="vd">Virtual directory</param>
        public static void LogToFile(string virtualPath, VirtualDirectoryEnum vd)
        {
            if (LogVirtualFiles)
            {
                lock (lockObject)
                {
                    DateTime now = DateTime.Now;

                    HandleFolderLog(virtualPath, vd, true);

                    // A missing key reads as false here, so each path gets one LoadControl line
                    // for the lifetime of the application.
                    if (!mLoadedControls[virtualPath])
                    {
                        string str = String.Format("{0}[{1}] LoadControl(\"{2}\")\r\n", GetIndent(mCurrentLogIndent), now.ToString("M/d/yyyy HH:mm:ss.fff", CultureHelper.EnglishCulture.DateTimeFormat), virtualPath);
                        File.AppendAllText(LogFile, str);
                        mLoadedControls[virtualPath] = true;
                        mLastLogLoadControl = true;
                    }
                }
            }
        }


        /// <summary>
        /// Logs the virtual path access.
        /// </summary>
        /// <param name="virtualPath">Virtual object path</param>
        /// <param name="vd">Virtual directory</param>
        public static void LogVirtualToFile(string virtualPath, VirtualDirectoryEnum vd)
        {
            if (LogVirtualFiles)
            {
                lock (lockObject)
                {
                    DateTime now = DateTime.Now;

                    // Only this method moves the last logged folder; LoadControl entries leave it
                    // unchanged so the following access in the same folder is not treated as a
                    // folder change.
                    mLastLoggedFolder = HandleFolderLog(virtualPath, vd, false);

                    string str = String.Format("{0}[{1}] {2}\r\n", GetIndent(mCurrentLogIndent), now.ToString("M/d/yyyy HH:mm:ss.fff", CultureHelper.EnglishCulture.DateTimeFormat), virtualPath);
                    File.AppendAllText(LogFile, str);
                    mLastLoggedPath = virtualPath;
                    mLastLogLoadControl = false;
                }
            }
        }


        private static string HandleFolderLog(string virtualPath, VirtualDirectoryEnum vd, bool isLoadControl)
        {
            if (!mStartLogged)
            {
                File.AppendAllText(LogFile, "[----- Application start -----]\r\n");
                mStartLogged = true;
            }

            string curFolder = virtualPath;
            int indentSize = 2;

            DateTime now = DateTime.Now;

            // Get operation folder
            int index = curFolder.LastIndexOf('/');
            if (index >= 0)
            {
                curFolder = curFolder.Substring(0, index);
            }

            // Check if same folder was not already handled
            if (curFolder != mLastLoggedFolder)
            {
                // Must be different folder, but if it's preceded bu "LoadControl" call for the same request it was already handled
                if (!isLoadControl || !mLastLogLoadControl)
                {
                    // Print time for last folder operation if folder changed
                    DateTime start = mFolderStartTime;
                    // The minimum value marks that no folder has been timed yet, so no elapsed
                    // time is printed for the first folder.
                    if (start != DateTime.MinValue)
                    {
                        // Print the results for the folder change indent
                        TimeSpan span = now - start;
                        // Elapsed seconds for the previous folder, printed with three decimals,
                        // e.g. 0.250 for a quarter second.
                        string time = String.Format("{0}[{1:F3}]\r\n", GetIndent(mCurrentLogIndent), span.TotalSeconds);
                        File.AppendAllText(LogFile, time);
                    }

                    mFolderStartTime = now;

                    // Check indentation
                    if (vd == VirtualDirectoryEnum.Physical)
                    {
                        // Increase indentation
                        if (mLastLoggedPath.EndsWith("x", StringComparison.InvariantCultureIgnoreCase) && virtualPath.EndsWith("x", StringComparison.InvariantCultureIgnoreCase))
                        {
                            mCurrentLogIndent += indentSize;
                        }
                        // Decrease indentation
                        else if (mCurrentLogIndent >= indentSize)
                        {
                            mCurrentLogIndent -= indentSize;
                        }
                    }
                }
            }

            return curFolder;
        }


        /// <summary>
        /// Returns the given number of spaces
        /// </summary>
        /// <param name="indentCount">Number of identation spaces</param>
        private static string GetIndent(int indentCount)
        {
            string result = null;

            // Zero or negative counts give null, which String.Format writes as an empty string.
            if (indentCount > 0)
            {
                result = String.Empty.PadRight(indentCount, ' ');
            }

            return result;
        }


        /// <summary>
        /// Registers the given virtual path within the system.
        /// </summary>
        /// <param name="path">Path to register</param>
        /// <param name="provideFolderContent">Indicates if the virtual folder content should be provided from disk</param>
        public static void RegisterVirtualPath(string path, bool provideFolderContent)
        {
            VirtualPathSettings settings = new VirtualPathSettings()
            {
                Path = path,
                ProvideFolderContent = provideFolderContent
            };

            mVirtualPaths.Add(settings);
        }


        /// <summary>
        /// Returns virtual path setting for the given path.
        /// </summary>
        public static VirtualPathSettings GetVirtualPathSettings(string path)
        {
            // Go through the registered paths
            foreach (VirtualPathSettings vp in mVirtualPaths)
            {
                // The first registered path whose prefix matches, ignoring case, wins, so
                // registration order decides overlaps.
                if (path.StartsWithCSafe(vp.Path, true))
                {
                    // The /app_ folders are excluded from processing as this is standard ASP.NET application folders
                    if (path.IndexOfCSafe("/app_", true) >= 0)
                    {
                        return null;
                    }
                    else
                    {
                        return vp;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns true if the given path is a registered virtual path.
        /// </summary>
        public static bool PathIsVirtual(string path)
        {
            return (GetVirtualPathSettings(path) != null);
        }

        #endregion
    }
}

using System;
using System.Text;
using System.Web;

using CMS.Base;
using CMS.IO;
using CMS.SiteProvider;
using CMS.Helpers;
using CMS.GlobalHelper;
using CMS.Membership;
using CMS.EventLog;
using CMS.DataEngine;
using CMS.LicenseProvider;
using CMS.Search;

namespace CMS.WebAnalytics
{
    /// <summary>
    /// Provides activity logging
    /// The procedure uses log files stored in a text format in the log files directory. This is done for a speed of the logging as we expect a very big amount of logs to be produced.
    /// A scheduled task reads the finished log files, processes the activities and deletes the files.
    /// This way activities are read in order they were saved.
    ///
    /// Activities can also be kept in memory storage or logged immediately to the database, based on the application settings.
    /// </summary>
    public class ActivityLogProvider
    {
        /// <summary>
        /// Item separator
        /// </summary>
        public const string ITEM_SEPARATOR = "\t\a";

        /// <summary>
        /// Poll answer separator
        /// </summary>
        public const char POLL_ANSWER_SEPARATOR = '|';


        #region "Variables"

        /// <summary>
        /// Caches the licensing result per domain. Null means the domain has not been checked yet.
        /// </summary>
        private static CMSStaticObject<SafeDictionary<string, bool?>> mDomains = new CMSStaticObject<SafeDictionary<string, bool?>>();

        /// <summary>
        /// Locking target for synchronization.
        /// </summary>
        private static object mLockingTarget = new object();

        /// <summary>
        /// Activity log directory.
        /// </summary>
        private static string mLogDirectory = null;

        /// <summary>
        /// Read once from app settings. Changes to the setting need an application restart to take
        /// effect.
        /// </summary>
        private static bool? mLogImmediately = null;

        private static bool? mUseMemoryStorage = null;
        private static MemoryStorage mMemStorage = null;
        private static object msLocker = new object();

        #endregion


        #region "Properties"

        /// <summary>
        /// Determines if should store logs in memory or only on disk.
        /// </summary>
        private static bool UseMemoryStorage
        {
            get
            {
                if (mUseMemoryStorage == null)
                {
                    mUseMemoryStorage = ValidationHelper.GetBoolean(SettingsHelper.AppSettings["CMSActivityUseMemoryStorage"], false);
                }
                return (bool)mUseMemoryStorage;
            }
        }


        /// <summary>
        /// Gets the Memory storage
        /// </summary>
        private static MemoryStorage MemStorage
        {
            get
            {
                if (mMemStorage == null)
                {
                    lock (msLocker)
                    {
                        if (mMemStorage == null)
                        {
                            // The storage is created once with double-checked locking on msLocker.
                            // It uses the log directory current at that moment.
                            mMemStorage = new MemoryStorage("OMACT", LogDirectory);
                        }
                    }
                }
                return mMemStorage;
            }
        }


        /// <summary>
        /// Domains cache
        /// </summary>
        private static SafeDictionary<string, bool?> Domains
        {
            get
            {
                return mDomains;
            }
            set
            {
                mDomains.Value = value;
            }
        }


        /// <summary>
        /// Activity log directory
        /// </summary>
        public static string LogDirectory
        {
            get
            {
                // The default path under App_Data is created on first access if it is missing.
                if (String.IsNullOrEmpty(mLogDirectory))
                {
                    mLogDirectory = Path.Combine(SystemContext.WebApplicationPhysicalPath, @"App_Data\CMSModules\OnlineMarketing");
                    if (!Directory.Exists(mLogDirectory))
                    {
                        Directory.CreateDirectory(mLogDirectory);
                    }
                }

                return mLogDirectory;
            }
            set
            {
                // The directory is created only when a non-empty path is set. Setting null or
                // empty makes the getter fall back to the default path.
                if (mLogDirectory != value)
                {
                    mLogDirectory = value;

                    if (!String.IsNullOrEmpty(mLogDirectory) && !Directory.Exists(mLogDirectory))
                    {
                        Directory.CreateDirectory(mLogDirectory);
                    }
                }
            }
        }


        /// <summary>
        ///  Indicates if activities should be logged immediatelly to DB instead into file.
        /// </summary>
        private static bool LogImmediatelyToDB
        {
            get
            {
                if (mLogImmediately == null)
                {
                    mLogImmediately = ValidationHelper.GetBoolean(SettingsHelper.AppSettings["CMSLogActivityImmediatelyToDB"], false);
                }

                return (bool)mLogImmediately;
            }
        }


        /// <summary>
        /// Locking target for synchronization.
        /// </summary>
        internal static object LockingTarget
        {
            get
            {
                return mLockingTarget;
            }
        }
        #endregion


        #region "Public methods"

        /// <summary>
        /// Logs the activity according to the current context.
        /// </summary>
        /// <param name="data">Activity data</param>
        public static void LogActivity(ActivityData data)
        {
            // Log only for predefined domains
            string domain = RequestContext.CurrentDomain;

            // Domain licensing is checked before the crawler test, and either one stops logging
            // silently.
            if (!IsDomainAllowed(domain) || SearchCrawler.IsCrawlerRequest())
            {
                return;
            }

            // Activities without a known contact are dropped.
            if (data.ContactID <= 0)
            {
                return;
            }

            // Fills in the IP from the request only when the caller left it null and the site has
            // IP logging enabled.
            if ((data.IP == null) && ActivitySettingsHelper.IPLoggingEnabled(data.SiteID))
            {
                data.IP = RequestContext.UserHostAddress;
            }

            if (!String.IsNullOrEmpty(data.TitleData) && String.IsNullOrEmpty(data.Title))
            {
                // Resource key "om.acttitle.<type>" in the default UI culture is used as a format
                // string, with TitleData as its argument {0}.
                data.Title = String.Format(ResHelper.GetString("om.acttitle." + data.Type, CultureHelper.DefaultUICultureCode, true), data.TitleData);
            }

            try
            {
                using (var h = ActivityEvents.ActivityLogged.StartEvent(data))
                {
                    // Handlers of ActivityLogged can cancel storage. FinishEvent still runs either
                    // way.
                    if (h.CanContinue())
                    {
                        LogActivityToStorage(data);
                    }

                    h.FinishEvent();
                }
            }
            catch (Exception ex)
            {
                // Logging failures are recorded and swallowed, so they never reach the request
                // that triggered them.
                EventLogProvider.LogException("OnlineMarketing", "LogActivity", ex);
            }
        }


        /// <summary>
        /// Gets the user's friendly name according to the user Id.
        /// </summary>
        /// <param name="userId">User Id</param>
        public static string GetFriendlyUserName(int userId)
        {
            if (userId <= 0)
            {
                return null;
            }

            UserInfo ui = UserInfoProvider.GetUserInfo(userId);

            return GetFriendlyUserName(ui);
        }


        /// <summary>
        /// Gets the user's friendly name according to the user info.
        /// </summary>
        /// <param name="ui">UserInfo</param>
        public static string GetFriendlyUserName(UserInfo ui)
        {
            if (ui == null)
            {
                return null;
            }

            return GetFriendlyUserName(ui.FirstName, null, ui.LastName, ui.Email, ui.UserName);
        }


        /// <summary>
        /// Gets the user's friendly name according to the base info.
        /// </summary>
        /// <param name="ui">Base info</param>
        public static string GetFriendlyUserName(BaseInfo ui)
        {
            if (ui == null)
            {
                return null;
            }

            string first = ui.GetStringValue("FirstName", null);
            string last = ui.GetStringValue("LastName", null);
            string Email = ui.GetStringValue("Email", null);
            string userName = ui.GetStringValue("UserName", null);

            return GetFriendlyUserName(first, null, last, Email, userName);
        }


        /// <summary>
        /// Gets the user's friendly name according to the given name parts.
        /// </summary>
        public static string GetFriendlyUserName(string first, string middle, string last, string emailAddress, string userName)
        {
            string result = first;
            if (!String.IsNullOrEmpty(middle))
            {
                if (!String.IsNullOrEmpty(result))
                {
                    result += " ";
                }
                result += middle;
            }
            if (!String.IsNullOrEmpty(last))
            {
                if (!String.IsNullOrEmpty(result))
                {
                    result += " ";
                }
                result += last;
            }
            if (!String.IsNullOrEmpty(emailAddress))
            {
                if (!String.IsNullOrEmpty(result))
                {
                    result += " ";
                }
                result += "(" + emailAddress + ")";
            }

            if (String.IsNullOrEmpty(result))
            {
                result = userName;
            }

            return result;
        }

        #endregion


        #region "Private methods"

        private static bool IsDomainAllowed(string domain)
        {
            // A licence lookup runs at most once per domain. A false result is cached as well, so
            // licence changes need the cache to be cleared.
            bool? enabled = Domains[domain];
            if (enabled == null)
            {
                // Check if officially activated or trial
                enabled = LicenseHelper.CheckFeature(domain, FeatureEnum.OnlineMarketing);
                if (!enabled.Value)
                {
                    // A trial licence for the feature also enables logging.
                    enabled = LicenseHelper.CheckFeature(domain, FeatureEnum.OnlineMarketingTrial);
                }

                Domains[domain] = enabled;
            }

            return enabled.Value;
        }


        private static void LogActivityToStorage(ActivityData data)
        {
            // Immediate mode writes the record and its update in one step, then touches the
            // contact's cache keys so cached data reloads.
            if (LogImmediatelyToDB)
            {
                // Log activity directly 
                int activityId = ActivityLogHelper.ProcessActivityLogRecord(data);

                // Process the activity update directly
                ActivityLogHelper.ProcessActivityUpdateMerged(activityId, activityId);

                // Clear also contact dependencies
                var cacheKeys = ActivityLogHelper.GetActivityDependencyCacheKeys(new[]
                {
                    data.ContactID
                });
                CacheHelper.TouchKeys(cacheKeys);
            }
            else
            {
                if (LogDirectory != null)
                {
                    AnalyticsDebug.LogActivityOperation(data);

                    string type = data.Type.ToLowerCSafe();

                    // Construct the log file name
                    string time = data.LogTime.ToString("yyMMdd_HHmm");
                    string file;
                    // Add the machine name if the log files are stored on an external storage
                    if (StorageHelper.IsExternalStorage(LogDirectory))
                    {
                        file = String.Format("{0}_{1}_{2}.log", type, time, SystemContext.MachineName);
                    }
                    else
                    {
                        // One file per activity type and minute. The processor waits until the
                        // minute has passed before treating the file as finished.
                        file = String.Format("{0}_{1}.log", type, time);
                    }

                    // Create the string for logging
                    string logString = data.GetLogString();
                    if (UseMemoryStorage)
                    {
                        // Append to the storage
                        MemStorage.AppendAllText(logString, file, data.LogTime);
                    }
                    else
                    {
                        // get full path to log file
                        string filePath = DirectoryHelper.CombinePath(LogDirectory, file);

                        // Shares its lock with the processor's rename step, so an append never
                        // interleaves with the copy and delete.
                        lock (LockingTarget)
                        {
                            File.AppendAllText(filePath, logString, System.Text.Encoding.UTF8);
                        }
                    }
                }
            }
        }
        #endregion
    }
}

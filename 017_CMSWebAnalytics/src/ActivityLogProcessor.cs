using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Globalization;

using CMS.SiteProvider;
using CMS.IO;
using CMS.Scheduler;
using CMS.EventLog;
using CMS.Helpers;
using CMS.GlobalHelper;
using CMS.Membership;
using CMS.DataEngine;
using CMS.LicenseProvider;
using CMS.DocumentEngine;
using CMS.Base;
using CMS.Core;

namespace CMS.WebAnalytics
{
    /// <summary>
    /// Processes the log files from the log directory, processes the data and deletes the processed files
    /// </summary>
    public class ActivityLogProcessor : ITask
    {
        #region "Variables"

        /// <summary>
        /// Cached pattern for four digits, created once by TimeRegex and reused across runs.
        /// </summary>
        private static Regex mTimeRegex;

        #endregion


        #region "Properties"

        private static Regex TimeRegex
        {
            get
            {
                if (mTimeRegex == null)
                {
                    // Matches a bare "HHmm" segment, so RemoveMachineName can tell the time part
                    // of a name from a trailing machine name.
                    mTimeRegex = RegexHelper.GetRegex("^\\d\\d\\d\\d$");
                }
                return mTimeRegex;
            }
        }

        #endregion


        #region "Public methods"

        /// <summary>
        /// Executes all ready log files
        /// </summary>
        /// <param name="task">Task</param>
        /// <returns>Returns an error message or NULL if succesful</returns>
        public string Execute(TaskInfo task)
        {
            // Any exception is logged and its message returned as the task result; null means
            // success.
            try
            {
                // Nothing is processed unless the online marketing module is loaded.
                if (ModuleEntryManager.IsModuleLoaded("CMS.OnlineMarketing"))
                {
                    ProcessFinishedLogs();
                }
            }
            catch (Exception ex)
            {
                EventLogProvider.LogException("WebAnalytics", "ActivityLogProcessor", ex);
                return ex.Message;
            }

            return null;
        }


        /// <summary>
        /// Processes all the log files in the log directory that can be processed
        /// </summary>
        public void ProcessFinishedLogs()
        {
            if ((ActivityLogProvider.LogDirectory != null) && Directory.Exists(ActivityLogProvider.LogDirectory))
            {
                DirectoryInfo logDir = DirectoryInfo.New(ActivityLogProvider.LogDirectory);

                // Process all log files
                foreach (FileInfo logFile in logDir.GetFiles("*.log"))
                {
                    string logFileName = logFile.Name;

                    // Change file name to processing if corresponding to current time (currently saving logs)
                    DateTime logCreationTime = GetCreationTimeFromFileName(logFileName);
                    // A file named for the current minute may still be receiving appends.
                    // Comparing at minute precision matches the resolution of the "yyMMdd_HHmm"
                    // name.
                    if (logCreationTime.ToString("yyMMddHHmm").Equals(DateTime.Now.ToString("yyMMddHHmm")))
                    {
                        string oldFilePath = logFile.FullName;
                        // For example "pagevisit_240101_1230.log" becomes
                        // "pagevisit_240101_1230p.log". A new write in the same minute then starts
                        // a fresh file instead of appending to the one being processed.
                        logFileName = logFileName.Replace(logFile.Extension, "p" + logFile.Extension);

                        // Move log to processing state
                        lock (ActivityLogProvider.LockingTarget)
                        {
                            // The copy, attribute reset and delete run under the same lock that
                            // writers hold while appending, so no append can land between the copy
                            // and the delete. File.Copy throws if a "p" file of that name already
                            // exists.
                            File.Copy(oldFilePath, DirectoryHelper.CombinePath(ActivityLogProvider.LogDirectory, logFileName));
                            File.SetAttributes(oldFilePath, FileAttributes.Normal);
                            File.Delete(oldFilePath);
                        }
                    }

                    // Process log file
                    ProcessLog(logFileName);
                }
            }
        }


        /// <summary>
        /// Processes a log file
        /// </summary>
        /// <param name="fileName">Log file name</param>
        public void ProcessLog(string fileName)
        {
            // ProcessFinishedLogs passes the renamed "p" file name, not the original name.
            string fullFilename = DirectoryHelper.CombinePath(ActivityLogProvider.LogDirectory, fileName);

            // Names of 16 characters or fewer cannot hold the "_yyMMdd_HHmm" suffix and are
            // skipped, and so are never deleted.
            if (File.Exists(fullFilename) && (fileName.Length > 16))
            {
                // Check if log came from multiple web farm servers - get position of second "_" from the end (NOT first as eventname may contain underscore)
                int lastUnderscore2 = fileName.LastIndexOfCSafe('_');

                // Get position of first "_" from the end
                int lastUnderscore1 = fileName.LastIndexOfCSafe('_', lastUnderscore2 - 1, lastUnderscore2 - 1);

                // Check if file has underscores at appropriate positions
                if ((lastUnderscore2 > 0) && (lastUnderscore1 > 0))
                {
                    // Read the file
                    List<string> content = new List<string>();
                    // The whole file is read into memory before any record is stored.
                    StreamReader sr = File.OpenText(fullFilename);
                    string line;
                    while ((line = sr.ReadLine()) != null) 
                    {
                        content.Add(line);
                    }
                    sr.Close();
                    sr.Dispose();

                    // Process unique records
                    try
                    {
                        // Load activities
                        ActivityLogHelper.ProcessActivityLogRecords(content);
                    }
                    catch (Exception ex)
                    {
                        // A processing failure is only logged. The file is still deleted below, so
                        // records from a failed file are not retried.
                        EventLogProvider.LogException("Activity", "ProcessActivityLogProcessor", ex);
                    }

                    // Delete the original file
                    File.SetAttributes(fullFilename, FileAttributes.Normal);
                    // The delete runs without LockingTarget, so it relies on the "p" rename to
                    // keep writers off this file.
                    File.Delete(fullFilename);
                }
            }
        }


        /// <summary>
        /// Gets the file creation time from the file name
        /// </summary>
        /// <param name="fileName">Log file name</param>
        private DateTime GetCreationTimeFromFileName(string fileName)
        {
            // The name is lowercased here. A trailing machine segment is removed so that the last
            // two underscores border the date and time.
            fileName = RemoveMachineName(fileName);

            // Check if file has underscores at appropriate positions
            int lastUnderscore1 = fileName.LastIndexOfCSafe('_');
            // Finds the underscore before the date, for example in "type_yyMMdd_HHmm.log".
            int lastUnderscore2 = fileName.LastIndexOfCSafe('_', lastUnderscore1 - 1, lastUnderscore1 - 1);
            if ((lastUnderscore1 > 0) && (lastUnderscore2 > 0))
            {
                // Get time part of the file name without extension
                string time = fileName.Substring(lastUnderscore2 + 1, 11);

                // Return the file creation time from the file name
                return new DateTime(
                    CultureInfo.InvariantCulture.Calendar.ToFourDigitYear(ValidationHelper.GetInteger(time.Substring(0, 2), 0)),
                    ValidationHelper.GetInteger(time.Substring(2, 2), 0),
                    ValidationHelper.GetInteger(time.Substring(4, 2), 0),
                    ValidationHelper.GetInteger(time.Substring(7, 2), 0),
                    ValidationHelper.GetInteger(time.Substring(9, 2), 0),
                    0);
            }

            // This is returned when no date part is found. It never matches the current minute, so
            // the file is processed without renaming.
            return DateTimeHelper.ZERO_TIME;
        }


        /// <summary>
        /// Remove machine name from file name if exists
        /// </summary>
        /// <param name="fileName">Log file name</param>
        private string RemoveMachineName(string fileName)
        {
            fileName = fileName.ToLowerCSafe();

            // Remove machine name
            int lastUnderscore2 = fileName.LastIndexOfCSafe('_') + 1;
            // Takes the text after the last underscore, which is either "HHmm" plus the extension
            // or a machine name.
            string machineName = fileName.Substring(lastUnderscore2);

            // Remove extension
            machineName = machineName.Replace(".log", String.Empty);

            // Check if time regex match
            if (!TimeRegex.IsMatch(machineName))
            {
                // This removes every occurrence of "_" plus the segment, not only the trailing
                // one.
                fileName = fileName.Replace("_" + machineName, String.Empty);
            }

            return fileName;
        }
        #endregion
    }
}

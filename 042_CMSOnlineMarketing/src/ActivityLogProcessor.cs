using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

using CMS.Base;
using CMS.DataEngine;
using CMS.EventLog;
using CMS.GlobalHelper;
using CMS.Helpers;
using CMS.IO;
using CMS.Scheduler;
using CMS.WebAnalytics;

using ActivityLogger = CMS.WebAnalytics.ActivityLogProvider;

namespace CMS.OnlineMarketing
{
    /// <summary>
    /// Activity log processor.
    /// </summary>
    [Obsolete]
    public class ActivityLogProcessor : ITask
    {
        #region "Variables"

        private static readonly object readLock = new object();
        /// <summary>
        /// Compiled lazily on first use by TimeRegex and reused afterwards; it matches exactly four
        /// digits, the HHmm part of a log file name.
        /// </summary>
        private static Regex mTimeRegex;

        #endregion


        #region "Properties"

        private static Regex TimeRegex
        {
            get
            {
                return mTimeRegex ?? (mTimeRegex = RegexHelper.GetRegex("^\\d\\d\\d\\d$"));
            }
        }

        #endregion


        #region "Public methods"

        /// <summary>
        /// Processes all finished log files. Returns any error messages.
        /// </summary>
        /// <param name="task">Task info object</param>
        public string Execute(TaskInfo task)
        {
            try
            {
                ProcessFinishedLogs();
            }
            catch (Exception ex)
            {
                EventLogProvider.LogException("WebAnalytics", "ActivityLogProcessor", ex, 0, null, true);

                return ex.Message;
            }

            return null;
        }


        /// <summary>
        /// Processes all finished log files.
        /// </summary>
        public void ProcessFinishedLogs()
        {
            // For all files in log directory
            DirectoryInfo directory = DirectoryInfo.New(ActivityLogger.LogDirectory);
            foreach (FileInfo file in directory.GetFiles("*.log"))
            {
                string fileName = file.Name;

                // Get time from file name
                DateTime dtFile = GetCreationTimeFromFileName(fileName);

                // Prepare file name for processing
                if (dtFile.ToString("yyMMddHHmm").Equals(DateTime.Now.ToString("yyMMddHHmm")))
                {
                    string fromPath = file.FullName;

                    // A file stamped with the current minute may still be written to, so it is
                    // moved to a name with "p" before the extension and processed from that copy.
                    fileName = fileName.Replace(file.Extension, "p" + file.Extension);

                    // Copy and delete happen under one lock so that another caller of this method
                    // never sees the log half renamed.
                    lock (readLock)
                    {
                        File.Copy(fromPath, DirectoryHelper.CombinePath(new[] { ActivityLogger.LogDirectory, fileName }));

                        // Remove old file
                        File.SetAttributes(fromPath, FileAttributes.Normal);
                        File.Delete(fromPath);
                    }
                }

                // Process files
                ProcessLog(fileName);
            }
        }


        /// <summary>
        /// Processes latest finished log.
        /// </summary>
        /// <param name="fileName">File name</param>
        public void ProcessLog(string fileName)
        {
            string fileToProcess = DirectoryHelper.CombinePath(new[] { ActivityLogger.LogDirectory, fileName });

            // Names of 16 characters or fewer cannot hold the two underscores and the yyMMdd_HHmm
            // stamp, so they are skipped and left on disk.
            if (File.Exists(fileToProcess) && fileName.Length > 16)
            {
                // File exists and its name is long enough to contain the time stamp
                int lastIndex = fileName.LastIndexOfCSafe('_');
                int secondToLastIndex = fileName.LastIndexOfCSafe('_', lastIndex - 1, lastIndex - 1);

                if ((lastIndex > 0) && (secondToLastIndex > 0))
                {
                    // Process the file
                    var records = new List<string>();

                    // All lines are read into memory and the reader is closed before processing,
                    // so the file is free to be deleted afterwards.
                    StreamReader sr = File.OpenText(fileToProcess);
                    string line;

                    // Read log records
                    while ((line = sr.ReadLine()) != null)
                    {
                        records.Add(line);
                    }
                    sr.Close();
                    sr.Dispose();

                    // Process activity log records
                    try
                    {
                        // A failure here is only logged; the file is still deleted below, so its
                        // records are not processed again.
                        ActivityLogHelper.ProcessActivityLogRecords(records);
                    }
                    catch (Exception ex)
                    {
                        EventLogProvider.LogException("Activity", "ProcessActivityLogProcessor", ex, 0, null, true);
                    }

                    // Remove processed log file
                    File.SetAttributes(fileToProcess, FileAttributes.Normal);
                    File.Delete(fileToProcess);
                }
            }
        }


        /// <summary>
        /// Returns time stamp from the filename.
        /// </summary>
        /// <param name="fileName">File name</param>
        private DateTime GetCreationTimeFromFileName(string fileName)
        {
            // The machine name, if any, is taken out first so the last two underscores surround
            // the time stamp.
            fileName = RemoveMachineName(fileName);

            // Get positions of the last two underscores in the filename
            int lastIndex = fileName.LastIndexOfCSafe('_');
            int secondToLastIndex = fileName.LastIndexOfCSafe('_', lastIndex - 1, lastIndex - 1);

            // Get date from the filename
            if ((lastIndex > 0) && (secondToLastIndex > 0))
            {
                // Get year, month, day, hour and minute from the log file name
                string dateString = fileName.Substring(secondToLastIndex + 1, 11);

                var dt = new DateTime(
                    CultureInfo.InvariantCulture.Calendar.ToFourDigitYear(ValidationHelper.GetInteger(dateString.Substring(0, 2), 0)),
                    ValidationHelper.GetInteger(dateString.Substring(2, 2), 0),
                    ValidationHelper.GetInteger(dateString.Substring(4, 2), 0),
                    ValidationHelper.GetInteger(dateString.Substring(7, 2), 0),
                    ValidationHelper.GetInteger(dateString.Substring(9, 2), 0),
                    0);

                return dt;
            }

            // Names without two underscores give ZERO_TIME, which never matches the current
            // minute, so such files are not renamed.
            return DateTimeHelper.ZERO_TIME;
        }


        /// <summary>
        /// Removes the machine name from the given file name.
        /// </summary>
        /// <param name="fileName">File name of the particular log file</param>
        private string RemoveMachineName(string fileName)
        {
            fileName = fileName.ToLowerCSafe();
            int indexOfUnderScore = fileName.LastIndexOfCSafe('_') + 1;
            string timeInFileName = fileName.Substring(indexOfUnderScore);

            timeInFileName = timeInFileName.Replace(".log", string.Empty);

            // A last segment of exactly four digits is the time; anything else is a machine name
            // after the time and is removed together with its underscore.
            if (!TimeRegex.IsMatch(timeInFileName))
            {
                fileName = fileName.Replace("_" + timeInFileName, string.Empty);
            }

            return fileName;
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CMS.WebAnalytics
{
    /// <summary>
    /// Keeps texts appended to the files of a directory in memory and writes a file's text to the
    /// disk once a text of a later minute is appended, so that the disk is written once per file
    /// and minute.
    /// </summary>
    public class MemoryStorage
    {
        private readonly string mPrefix;
        private readonly string mDirectory;
        private readonly Dictionary<string, StringBuilder> mTexts = new Dictionary<string, StringBuilder>();
        private readonly Dictionary<string, DateTime> mTimes = new Dictionary<string, DateTime>();
        private readonly object mLock = new object();


        /// <summary>
        /// Storage whose texts are kept under the prefix and written to the directory.
        /// </summary>
        public MemoryStorage(string prefix, string directory)
        {
            mPrefix = prefix;
            mDirectory = directory;
        }


        /// <summary>
        /// Appends the text to the file (a name within the directory) in memory, and writes the files
        /// whose texts are of a minute before the logTime's.
        /// </summary>
        public void AppendAllText(string text, string fileName, DateTime logTime)
        {
            string key = mPrefix + "|" + fileName;
            DateTime minute = logTime.AddTicks(-(logTime.Ticks % TimeSpan.TicksPerMinute));
            lock (mLock)
            {
                StringBuilder sb;
                if (!mTexts.TryGetValue(key, out sb))
                {
                    mTexts[key] = sb = new StringBuilder();
                }
                sb.Append(text);
                mTimes[key] = minute;

                foreach (string done in mTimes.Where(t => t.Value < minute).Select(t => t.Key).ToList())
                {
                    string path = System.IO.Path.Combine(mDirectory, done.Substring(mPrefix.Length + 1));
                    lock (ActivityLogProvider.LockingTarget)
                    {
                        System.IO.File.AppendAllText(path, mTexts[done].ToString(), Encoding.UTF8);
                    }
                    mTexts.Remove(done);
                    mTimes.Remove(done);
                }
            }
        }
    }
}

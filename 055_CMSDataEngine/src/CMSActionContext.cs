using System;

namespace CMS.DataEngine
{
    /// <summary>
    /// Settings of the actions done inside a using block on the current thread; nested blocks inherit
    /// the settings they don't set, and disposing restores the outer ones.
    /// </summary>
    public class CMSActionContext : IDisposable
    {
        [ThreadStatic]
        private static CMSActionContext mCurrent;

        private readonly CMSActionContext mParent;
        private bool? mLogEvents;
        private bool mDisposed;


        /// <summary>
        /// Starts a block of actions.
        /// </summary>
        public CMSActionContext()
        {
            mParent = mCurrent;
            mCurrent = this;
        }


        /// <summary>
        /// Whether the actions write event log entries (inherited when not set).
        /// </summary>
        public bool LogEvents
        {
            get
            {
                return mLogEvents ?? (mParent == null || mParent.LogEvents);
            }
            set
            {
                mLogEvents = value;
            }
        }


        /// <summary>
        /// Whether the actions on the current thread write event log entries (true outside any block).
        /// </summary>
        public static bool CurrentLogEvents
        {
            get
            {
                return (mCurrent == null) || mCurrent.LogEvents;
            }
        }


        /// <summary>
        /// Ends the block, restoring the outer settings.
        /// </summary>
        public void Dispose()
        {
            if (!mDisposed)
            {
                mDisposed = true;
                mCurrent = mParent;
            }
        }
    }
}

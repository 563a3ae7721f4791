using System;
using System.Web;

using CMS.Base;
using CMS.CMSHelper;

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
        private bool? mAllowAsyncActions;
        private bool? mUseCache;
        private IUserInfo mUser;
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
        /// Starts a block of actions done on behalf of the user.
        /// </summary>
        public CMSActionContext(IUserInfo user)
            : this()
        {
            mUser = user;
        }


        /// <summary>
        /// User the actions are done for (inherited when not set).
        /// </summary>
        public IUserInfo User
        {
            get
            {
                return mUser ?? ((mParent != null) ? mParent.User : null);
            }
            set
            {
                mUser = value;
            }
        }


        /// <summary>
        /// Whether the actions may run in the background (inherited when not set).
        /// </summary>
        public bool AllowAsyncActions
        {
            get
            {
                return mAllowAsyncActions ?? (mParent == null || mParent.AllowAsyncActions);
            }
            set
            {
                mAllowAsyncActions = value;
            }
        }


        /// <summary>
        /// Whether the actions may cache their results (inherited when not set).
        /// </summary>
        public bool UseCache
        {
            get
            {
                return mUseCache ?? (mParent == null || mParent.UseCache);
            }
            set
            {
                mUseCache = value;
            }
        }


        /// <summary>
        /// User of the actions on the current thread: the one a block sets, else the request's user (null outside a request).
        /// </summary>
        public static IUserInfo CurrentUser
        {
            get
            {
                IUserInfo user = (mCurrent != null) ? mCurrent.User : null;
                return user ?? ((HttpContext.Current != null) ? CMSContext.CurrentUser : null);
            }
        }


        /// <summary>
        /// Whether the actions on the current thread may run in the background (true outside any block).
        /// </summary>
        public static bool CurrentAllowAsyncActions
        {
            get
            {
                return (mCurrent == null) || mCurrent.AllowAsyncActions;
            }
        }


        /// <summary>
        /// Whether the actions on the current thread may cache their results (true outside any block).
        /// </summary>
        public static bool CurrentUseCache
        {
            get
            {
                return (mCurrent == null) || mCurrent.UseCache;
            }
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
        /// Whether the actions log web farm tasks for the other servers (inherited when not set).
        /// </summary>
        public bool LogWebFarmTasks
        {
            get
            {
                return mLogWebFarmTasks ?? (mParent == null || mParent.LogWebFarmTasks);
            }
            set
            {
                mLogWebFarmTasks = value;
            }
        }

        private bool? mLogWebFarmTasks;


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

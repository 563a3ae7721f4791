using System;

using CMS.DataEngine;

namespace CMS.DocumentEngine
{
    /// <summary>
    /// Settings of the document actions done inside a using block on the current thread (besides
    /// those of CMSActionContext); nested blocks inherit the settings they don't set, and
    /// disposing restores the outer ones.
    /// </summary>
    public class DocumentActionContext : CMSActionContext, IDisposable
    {
        [ThreadStatic]
        private static DocumentActionContext mCurrent;

        private readonly DocumentActionContext mParent;
        private bool? mSendNotifications;
        private bool? mEnableBlogPostTrackbacks;


        /// <summary>
        /// Starts a block of document actions.
        /// </summary>
        public DocumentActionContext()
        {
            mParent = mCurrent;
            mCurrent = this;
        }


        /// <summary>
        /// The innermost block of the current thread, null outside any block.
        /// </summary>
        public static DocumentActionContext Current
        {
            get
            {
                return mCurrent;
            }
        }


        /// <summary>
        /// Whether the actions send notifications (inherited when not set, true outside any block).
        /// </summary>
        public bool SendNotifications
        {
            get { return mSendNotifications ?? (mParent == null || mParent.SendNotifications); }
            set { mSendNotifications = value; }
        }


        /// <summary>
        /// Whether saving a blog post sends its trackbacks (inherited when not set, true outside any block).
        /// </summary>
        public bool EnableBlogPostTrackbacks
        {
            get { return mEnableBlogPostTrackbacks ?? (mParent == null || mParent.EnableBlogPostTrackbacks); }
            set { mEnableBlogPostTrackbacks = value; }
        }


        /// <summary>
        /// Ends the block, restoring the outer settings.
        /// </summary>
        public new void Dispose()
        {
            if (mCurrent == this)
            {
                mCurrent = mParent;
            }
            base.Dispose();
        }
    }
}

using System;

namespace CMS.DataEngine
{
    /// <summary>
    /// Object container to obtain date of last modification
    /// </summary>
    public class ObjectContainer
    {
        #region "Variables"

        /// <summary>
        /// Set by the constructor and the Value setter, never read in this class.
        /// </summary>
        protected object mValue = null;
        protected DateTime mLastModified;
        protected object mKey = null;

        #endregion

        #region "Properties"

        /// <summary>
        /// Last modified time
        /// </summary>
        public DateTime LastModified
        {
            get
            {
                return mLastModified;
            }
        }


        /// <summary>
        /// Value
        /// </summary>
        public object Value
        {
            get
            {
                return mValue;
            }
            set
            {
                mValue = value;
                // Every assignment refreshes the stamp, even when the same value is stored again.
                mLastModified = DateTime.Now;
            }
        }

        #endregion


        #region "Constructors"

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="key">Key for which object is stored</param>
        /// <param name="value">Value to store</param>
        public ObjectContainer(object key, object value)
        {
            mKey = key;
            mValue = value;
            // The stamp uses local time, so LastModified shifts with daylight saving changes and
            // is not comparable with UTC values.
            mLastModified = DateTime.Now;
        }

        #endregion
    }
}

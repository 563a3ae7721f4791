using System;

namespace CMS.Base
{
    /// <summary>
    /// Value created on first read by its initializer.
    /// </summary>
    public class CMSLazy<T> : AbstractCMSLazy
    {
        private readonly Func<T> mInitializer;
        private readonly T mDefaultValue;
        private T mValue;
        private bool mInitialized;


        /// <summary>
        /// Value, created on first read. Reads the default value while it cannot be initialized.
        /// </summary>
        public T Value
        {
            get
            {
                if (!mInitialized)
                {
                    if (!CanInitialize())
                    {
                        return mDefaultValue;
                    }

                    mValue = (mInitializer != null) ? mInitializer() : mDefaultValue;
                    mInitialized = true;
                }
                return mValue;
            }
            set
            {
                mValue = value;
                mInitialized = true;
            }
        }


        /// <summary>
        /// Creates a lazy value with no initializer, holding the type's default.
        /// </summary>
        public CMSLazy()
        {
        }


        /// <summary>
        /// Creates a lazy value.
        /// </summary>
        /// <param name="initializer">Creates the value</param>
        /// <param name="defaultValue">Value read while the value cannot be initialized</param>
        public CMSLazy(Func<T> initializer, T defaultValue)
        {
            mInitializer = initializer;
            mDefaultValue = defaultValue;
        }


        /// <summary>
        /// Returns true if the value can be initialized now.
        /// </summary>
        protected virtual bool CanInitialize()
        {
            return true;
        }


        /// <summary>
        /// Resets the value, the next read initializes it again.
        /// </summary>
        public override void Reset()
        {
            mValue = default(T);
            mInitialized = false;
        }
    }
}

using System;

namespace CMS.Base
{
    /// <summary>
    /// Storage for <see cref="RequestSettings"/> only when the request settings settings are being used.
    /// </summary>
    [Obsolete("Class was not intended for public use and will be removed in the next version.")]
    public class RequestSettingsOnDemand
    {
        /// <summary>
        /// Actual value of the Request settings object.
        /// </summary>
        private RequestSettings mValue;

        /// <summary>
        /// Gets or sets the value of <see cref="RequestSettings"/> object.
        /// </summary>
        /// <remarks>
        /// Returns default per-request settings if not initialized by just retrieving this property. Useful in quick check such as if(settingsOnDemand.Value.EnableXXX)
        /// </remarks>
        public RequestSettings Value
        {
            get
            {
                // Falls back to the current debug request settings on first read; setting null
                // makes the next read fall back again.
                if (mValue == null)
                {
                    // If not initialized by setter, use default values in case getter is used and settings object itself was not created
                    // Not to mess the wrong settings anywhere, this object will be stored in ContextInfo only when Value setter is used.                    
                    mValue = DebugContext.CurrentRequestSettings;
                }
                return mValue;
            }
            set
            {
                mValue = value;
            }
        }
    }
}

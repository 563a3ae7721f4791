using CMS.CMSHelper;

namespace CMS.Localization
{
    /// <summary>
    /// Cultures of the current request.
    /// </summary>
    public static class LocalizationContext
    {
        /// <summary>
        /// Preferred content culture of the request (CMSContext's).
        /// </summary>
        public static string PreferredCultureCode
        {
            get
            {
                return CMSContext.PreferredCultureCode;
            }
        }
    }
}

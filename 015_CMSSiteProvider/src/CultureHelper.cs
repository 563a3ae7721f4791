using System;

using CMS.GlobalHelper;
using CMS.SettingsProvider;

namespace CMS.SiteProvider
{
    /// <summary>
    /// Cultures of the content and of the user interface: the ones the visitor chose (kept in
    /// cookies) and the default one of a site.
    /// </summary>
    public static class CultureHelper
    {
        private const string PREFERRED_CULTURE_COOKIE = "CMSPreferredCulture";
        private const string PREFERRED_UI_CULTURE_COOKIE = "CMSPreferredUICulture";
        private const string DEFAULT_CULTURE = "en-US";


        /// <summary>
        /// The English (en-US) culture, for culture-independent formats.
        /// </summary>
        public static System.Globalization.CultureInfo EnglishCulture { get; } = new System.Globalization.CultureInfo("en-US");


        /// <summary>
        /// Culture of the user interface when none is chosen.
        /// </summary>
        public static string DefaultUICultureCode
        {
            get
            {
                return DEFAULT_CULTURE;
            }
        }


        /// <summary>
        /// Content culture the visitor chose, "" when none.
        /// </summary>
        public static string GetPreferredCulture()
        {
            return ValidationHelper.GetString(CookieHelper.GetValue(PREFERRED_CULTURE_COOKIE), "");
        }


        /// <summary>
        /// User interface culture the visitor chose, "" when none.
        /// </summary>
        public static string GetPreferredUICulture()
        {
            return ValidationHelper.GetString(CookieHelper.GetValue(PREFERRED_UI_CULTURE_COOKIE), "");
        }


        /// <summary>
        /// Keeps the content culture the visitor chose (for a year).
        /// </summary>
        public static void SetPreferredCulture(string cultureCode)
        {
            CookieHelper.SetValue(PREFERRED_CULTURE_COOKIE, cultureCode, DateTime.Now.AddYears(1));
        }


        /// <summary>
        /// Keeps the user interface culture the visitor chose (for a year).
        /// </summary>
        public static void SetPreferredUICulture(string cultureCode)
        {
            CookieHelper.SetValue(PREFERRED_UI_CULTURE_COOKIE, cultureCode, DateTime.Now.AddYears(1));
        }


        /// <summary>
        /// Default content culture of the site (setting CMSDefaultCultureCode), en-US when not set.
        /// </summary>
        public static string GetDefaultCulture(string siteName)
        {
            string culture = SettingsKeyProvider.GetStringValue(siteName + ".CMSDefaultCultureCode");
            return (culture != "") ? culture : DEFAULT_CULTURE;
        }


        /// <summary>
        /// True for a culture written right to left.
        /// </summary>
        public static bool IsCultureRTL(string cultureCode)
        {
            try
            {
                return !string.IsNullOrEmpty(cultureCode) && new System.Globalization.CultureInfo(cultureCode).TextInfo.IsRightToLeft;
            }
            catch (System.Globalization.CultureNotFoundException)
            {
                return false;
            }
        }


        /// <summary>
        /// True if the preferred UI culture is written right to left.
        /// </summary>
        public static bool IsUICultureRTL()
        {
            return IsCultureRTL(GetPreferredUICulture());
        }
    }
}

using CMS.GlobalHelper;
using CMS.SettingsProvider;

namespace CMS.DataEngine
{
    /// <summary>
    /// Values of the settings keys (SettingsKeyInfo): a key is "KeyName" (global) or
    /// "SiteName.KeyName" (the site's value, or the global one when the site has none), read as
    /// SettingsKeyProvider reads them.
    /// </summary>
    public static class SettingsKeyInfoProvider
    {
        /// <summary>
        /// Value of the key; a key without a value takes the web.config app setting of its name, null when neither has one.
        /// </summary>
        public static string GetValue(string key)
        {
            return SettingsKeyProvider.GetValue(key) ?? SettingsHelper.AppSettings[key];
        }


        /// <summary>
        /// Value of the key as an integer, 0 when it has none.
        /// </summary>
        public static int GetIntValue(string key)
        {
            return SettingsKeyProvider.GetIntValue(key);
        }


        /// <summary>
        /// Value of the key as a boolean, false when it has none.
        /// </summary>
        public static bool GetBoolValue(string key)
        {
            return SettingsKeyProvider.GetBoolValue(key);
        }


        /// <summary>
        /// The web.config app setting appSettingName when it is set, otherwise the value of the key,
        /// otherwise defaultValue.
        /// </summary>
        public static bool GetBoolValue(string key, string appSettingName, bool defaultValue)
        {
            string value = SettingsHelper.AppSettings[appSettingName];
            if (value == null)
            {
                value = SettingsKeyProvider.GetValue(key);
            }
            return ValidationHelper.GetBoolean(value, defaultValue);
        }
    }
}

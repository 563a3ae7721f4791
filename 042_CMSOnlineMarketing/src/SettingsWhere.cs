/*
 * Base for rules that each read one site setting and turn it into a SQL condition, or into null
 * when the rule does not apply.
 */
using CMS.DataEngine;
using CMS.SiteProvider;

namespace CMS.OnlineMarketing
{
    internal abstract class SettingsWhere
    {
        private readonly string siteName;
        protected readonly int intValue;
        protected readonly bool boolValue;
        protected readonly string stringValue;
        protected abstract string RuleSettingName { get; }


        public abstract string GetWhere();


        /// <summary>
        /// The constructor calls the abstract RuleSettingName before any subclass constructor runs,
        /// so overrides must not rely on subclass fields. The setting key is
        /// siteName.RuleSettingName.
        /// </summary>
        protected SettingsWhere(int siteId)
        {
            siteName = SiteInfoProvider.GetSiteName(siteId);

            intValue = SettingsKeyInfoProvider.GetIntValue(siteName + "." + RuleSettingName);
            boolValue = SettingsKeyInfoProvider.GetBoolValue(siteName + "." + RuleSettingName);
            stringValue = SettingsKeyInfoProvider.GetValue(siteName + "." + RuleSettingName);
        }
    }
}

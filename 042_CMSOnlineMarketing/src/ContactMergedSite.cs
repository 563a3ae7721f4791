/*
 * Rule that, when its boolean setting is on, keeps contacts that have been merged into another
 * contact.
 */
using CMS.SiteProvider;

namespace CMS.OnlineMarketing
{
    internal class ContactMergedSite : SettingsWhere
    {
        internal const string SETTINGS_KEY = "CMSContactMergedSite";

        public ContactMergedSite(int siteId)
            : base(siteId)
        {
        }


        protected override string RuleSettingName
        {
            get { return SETTINGS_KEY; }
        }


        public override string GetWhere()
        {
            // A false setting returns null, so merge state is not filtered.
            if (boolValue)
            {
                return "ContactMergedWithContactID IS NOT NULL";
            }
            return null;
        }
    }
}

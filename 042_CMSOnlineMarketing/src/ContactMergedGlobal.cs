/*
 * Rule that, when its boolean setting is on, keeps contacts that have a global contact ID set.
 */
namespace CMS.OnlineMarketing
{
    internal class ContactMergedGlobal : SettingsWhere
    {
        internal const string SETTINGS_KEY = "CMSContactMergedGlobal";

        public ContactMergedGlobal(int siteId)
            : base(siteId)
        {
        }


        protected override string RuleSettingName
        {
            get { return SETTINGS_KEY; }
        }


        public override string GetWhere()
        {
            // A false setting returns null and adds no condition.
            if (boolValue)
            {
                return "ContactGlobalContactID IS NOT NULL";
            }
            return null;
        }
    }
}

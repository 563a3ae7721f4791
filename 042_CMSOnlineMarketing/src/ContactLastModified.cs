/*
 * Rule that keeps contacts last modified at least the configured number of days ago.
 */
namespace CMS.OnlineMarketing
{
    internal class ContactLastModified : SettingsWhere
    {
        internal const string SETTINGS_KEY = "CMSContactLastModified";


        public ContactLastModified(int siteId)
            : base(siteId)
        {
        }


        protected override string RuleSettingName
        {
            get { return SETTINGS_KEY; }
        }


        public override string GetWhere()
        {
            // Only positive day counts produce a condition; for example, 14 gives DATEADD(day,
            // -14, CURRENT_TIMESTAMP), and anything else returns null.
            if (intValue > 0)
            {
                return "ContactLastModified <=  DATEADD(day, -" + intValue + ", CURRENT_TIMESTAMP)";
            }
            return null;
        }
    }
}

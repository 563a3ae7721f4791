/*
 * Rule that selects contacts by how long ago their activity happened, counting in days from the
 * site setting.
 */
namespace CMS.OnlineMarketing
{
    internal class LastActivityOlderThan : SettingsWhere
    {
        internal const string SETTINGS_KEY = "CMSLastActivityOlderThan";

        public LastActivityOlderThan(int siteId)
            : base(siteId)
        {
        }


        protected override string RuleSettingName
        {
            get { return SETTINGS_KEY; }
        }


        public override string GetWhere()
        {
            // Matches contacts whose newest activity is at least N days old, plus contacts with no
            // activity at all that were created more than N days ago; zero or less returns null.
            if (intValue > 0)
            {
                return "ContactID IN (SELECT ActivityActiveContactID FROM OM_Activity GROUP BY ActivityActiveContactID " +
                    "HAVING MAX(ActivityCreated) <= DATEADD(day, -" + intValue + ", CURRENT_TIMESTAMP)) OR " +
                    "(ContactCreated < DATEADD(day, -" + intValue + ", CURRENT_TIMESTAMP) AND" +
                    " NOT EXISTS (SELECT TOP 1 ActivityActiveContactID FROM OM_Activity WHERE ActivityActiveContactID = ContactID))";
            }
            return null;
        }
    }
}

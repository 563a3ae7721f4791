/*
 * Rule that filters contacts by whether they are anonymous, based on an integer setting.
 */
namespace CMS.OnlineMarketing
{
    internal class ContactIsAnonymous : SettingsWhere
    {
        internal const string SETTINGS_KEY = "CMSContactIsAnonymous";

        public ContactIsAnonymous(int siteId)
            : base(siteId)
        {
        }


        protected override string RuleSettingName
        {
            get { return SETTINGS_KEY; }
        }


        public override string GetWhere()
        {
            // A value of 1 keeps only anonymous contacts and 2 only non-anonymous ones; any other
            // value returns null and filters nothing.
            if (intValue == 1)
            {
                return  "ContactIsAnonymous = 1";
            }
            if (intValue == 2)
            {
                return  "ContactIsAnonymous = 0";
            }
            return null;
        }
    }
}

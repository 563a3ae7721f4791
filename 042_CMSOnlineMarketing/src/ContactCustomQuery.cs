/*
 * Rule that uses the site's custom query setting as SQL condition text.
 */
namespace CMS.OnlineMarketing
{
    internal class ContactCustomQuery : SettingsWhere
    {
        internal const string SETTINGS_KEY = "CMSContactCustomQuery";

        public ContactCustomQuery(int siteId) : base(siteId)
        {
        }


        protected override string RuleSettingName
        {
            get { return SETTINGS_KEY; }
        }


        public override string GetWhere()
        {
            // The string is returned exactly as stored, with no checks or changes.
            return stringValue;
        }
    }
}

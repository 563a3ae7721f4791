/*
 * Runs online marketing code inside a fresh host for each fact, so no data carries over between
 * facts. Contacts are inserted with NewContact, and internal types are created and called by
 * reflection through Internal. Each helper returns one string that its fact compares whole.
 */
using System;
using System.Data;
using System.Linq;

using CMS.Activities;
using CMS.ContactManagement;
using CMS.IDataConnectionLibrary;
using CMS.OnlineMarketing;
using CMS.SettingsProvider;
using CMS.SiteProvider;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// Online marketing (042): the rules selecting contacts (WhereAssembler), the AB test statistics
    /// generator, the evaluation of a contact group's dynamic condition and the status name of the grids.
    /// </summary>
    public class OnlineMarketingTests
    {
        /// <summary>
        /// Column values come as name, value pairs, for example ContactCreated with a time and then
        /// ContactIsAnonymous with true, so an even count is expected.
        /// </summary>
        private static ContactInfo NewContact(string lastName, int siteId, params object[] columnValues)
        {
            var contact = new ContactInfo { ContactSiteID = siteId };
            contact.SetValue("ContactLastName", lastName);
            for (int i = 0; i < columnValues.Length; i += 2)
            {
                contact.SetValue((string)columnValues[i], columnValues[i + 1]);
            }
            contact.Insert();
            return contact;
        }


        /// <summary>
        /// Loads the type by full name from the CMS assembly, constructs a new instance with the
        /// given arguments, and invokes the named public method on it.
        /// </summary>
        private static object Internal(string typeName, object[] arguments, string method, params object[] methodArguments)
        {
            Type type = Type.GetType("CMS.OnlineMarketing." + typeName + ", CMS");
            return type.GetMethod(method).Invoke(Activator.CreateInstance(type, arguments), methodArguments);
        }


        private static string SelectContacts()
        {
            // With no rule settings stored yet, the condition is null, which appears as null in
            // the result.
            string none = (string)Internal("WhereAssembler", new object[] { 1 }, "GetWhereCondition") ?? "null";

            // Each contact other than A differs from it in one respect: not merged, created one
            // day ago, on global site 0, not anonymous, or with a recent activity.
            var old = DateTime.Now.AddDays(-20);
            NewContact("A", 1, "ContactCreated", old, "ContactIsAnonymous", true, "ContactMergedWithContactID", 9);
            NewContact("NotMerged", 1, "ContactCreated", old, "ContactIsAnonymous", true);
            NewContact("New", 1, "ContactCreated", DateTime.Now.AddDays(-1), "ContactIsAnonymous", true, "ContactMergedWithContactID", 9);
            NewContact("Global", 0, "ContactCreated", old, "ContactIsAnonymous", true, "ContactMergedWithContactID", 9);
            NewContact("Known", 1, "ContactCreated", old, "ContactIsAnonymous", false, "ContactMergedWithContactID", 9);
            var active = NewContact("Active", 1, "ContactCreated", old, "ContactIsAnonymous", true, "ContactMergedWithContactID", 9);
            new ActivityInfo { ActivityType = "pagevisit", ActivityActiveContactID = active.ContactID, ActivityOriginalContactID = active.ContactID, ActivitySiteID = 1, ActivityCreated = DateTime.Now }.Insert();
            // Each rule is stored as a site-1 setting by splitting the text at the equals sign.
            // The result shows that the 20-day-old contacts pass the age rule and the one-day-old
            // contact fails it.
            foreach (var rule in new[] { "CMSContactCreatedBefore=10", "CMSContactIsAnonymous=1", "CMSContactMergedSite=True", "CMSLastActivityOlderThan=5" })
            {
                SettingsKeyProvider.SetValue(new SettingsKeyInfo { KeyName = rule.Split('=')[0], KeyValue = rule.Split('=')[1], SiteID = 1 });
            }

            string where = (string)Internal("WhereAssembler", new object[] { 1 }, "GetWhereCondition");
            // The condition built from the now active rules is applied to all contacts, and only A
            // is expected to match.
            return none + " " + string.Join(",", ContactInfo.Provider.Get().Where(where).Select(c => c.GetStringValue("ContactLastName", "")));
        }


        [Fact]
        public void WhereAssemblerSelectsTheContactsOfAllActiveRules()
        {
            Assert.Equal("null A", SiteHost.Create().Eval(SelectContacts));
        }


        private static string Statistics()
        {
            // Groups the day hits by statistics code and object name, giving the day count and the
            // lowest and highest hits of each group.
            var ds = SqlHelperClass.ExecuteQuery("SELECT S.StatisticsCode, COUNT(*) AS Days, MIN(H.HitsCount) AS Low, MAX(H.HitsCount) AS High FROM Analytics_DayHits H JOIN Analytics_Statistics S ON S.StatisticsID = H.HitsStatisticsID"
                + " GROUP BY S.StatisticsCode, S.StatisticsObjectName ORDER BY S.StatisticsCode, S.StatisticsObjectName", null, QueryTypeEnum.SQLQuery);
            var rows = ds.Tables[0].Rows.Cast<DataRow>().ToList();
            // For each variant's first-visit statistic, reports its code, its day count, and
            // whether every daily hit count lay between 28 and 44.
            var visits = rows.Where(r => r["StatisticsCode"].ToString().StartsWith("abvisitfirst")).Select(r => r["StatisticsCode"] + " " + r["Days"] + " " + (Convert.ToInt32(r["Low"]) >= 28 && Convert.ToInt32(r["High"]) <= 44));
            return string.Join(", ", visits) + "; " + rows.Count + " statistics, " + rows.Sum(r => Convert.ToInt32(r["Days"])) + " day hits, " + ConversionInfoProviderCount();
        }


        private static string ConversionInfoProviderCount()
        {
            return CMS.WebAnalytics.ConversionInfoProvider.GetConversions().OnSite(1).Count() + " conversions";
        }


        private static string GenerateTwice()
        {
            var test = new ABTestInfo { ABTestName = "Home", ABTestSiteID = 1 };
            ABTestInfoProvider.SetABTestInfo(test);
            foreach (string name in new[] { "A", "B" })
            {
                new ABVariantInfo { ABVariantTestID = test.ABTestID, ABVariantName = name, ABVariantPath = "/Home-" + name }.Insert();
            }

            // From 10:00 on one day to 10:00 two days later spans three calendar days, which
            // matches the 3 days expected per statistic.
            var from = new DateTime(2024, 3, 1, 10, 0, 0);
            string result = "";
            // Generating twice over the same range must give the same summary both times: 22
            // statistics with 3 days each make 66 day hits, so the rerun replaces the statistics
            // instead of adding to them.
            for (int run = 0; run < 2; run++)
            {
                Internal("ABTestDataGenerator", new object[] { SiteInfoProvider.GetSiteInfo(1) }, "Generate", from, from.AddDays(2));
                result += Statistics() + " | ";
            }
            return result;
        }


        [Fact]
        public void ABTestDataGeneratorWritesDailyStatisticsPerVariantAndARerunReplacesThem()
        {
            const string run = "abvisitfirst;Home;A 3 True, abvisitfirst;Home;B 3 True; 22 statistics, 66 day hits, 3 conversions | ";
            Assert.Equal(run + run, SiteHost.Create().Eval(GenerateTwice));
        }


        private static string EvaluateGroup()
        {
            var group = new ContactGroupInfo { ContactGroupName = "Smiths", ContactGroupSiteID = 1, ContactGroupDynamicCondition = "{%Contact.ContactLastName == \"Smith\"%}" };
            group.Insert();
            var smith = NewContact("Smith", 1);
            // The second Smith contact is merged into the first.
            var merged = NewContact("Smith", 1, "ContactMergedWithContactID", smith.ContactID);
            Func<string> members = () => string.Join(",", new[] { smith, merged }.Select(c => ContactGroupMemberInfoProvider.GetMembers(group.ContactGroupID, c.ContactID).Count()));

            // The first contact is evaluated twice and the merged contact once; the member counts
            // that follow are 1 and 0, so a repeat adds no second membership and the merged
            // contact is skipped.
            foreach (var contact in new[] { smith, smith, merged })
            {
                DynamicConditionEvaluator.EvaluateCondition(contact, group, null);
            }
            string added = members();

            // After the name changes, evaluating again removes the contact from the group, giving
            // 0,0.
            smith.SetValue("ContactLastName", "Jones");
            smith.Update();
            DynamicConditionEvaluator.EvaluateCondition(smith, group, null);
            return added + " " + members();
        }


        [Fact]
        public void EvaluateConditionAddsOrRemovesAContactAndSkipsMergedOnes()
        {
            Assert.Equal("1,0 0,0", SiteHost.Create().Eval(EvaluateGroup));
        }


        private static string StatusNames()
        {
            // The display name contains markup, so the grid's HTML encoding shows in the result.
            var status = new ContactStatusInfo { ContactStatusDisplayName = "<b>Hot</b>" };
            status.SetValue("ContactStatusName", "hot");
            status.Insert();
            object id = status.GetValue("ContactStatusID");
            // An ID with no status, 99, gives null, and a column other than the status name gives
            // null.
            return CMControlsHelper.UniGridOnExternalDataBound(null, "#ContactStatusName", id) + "|" + (CMControlsHelper.UniGridOnExternalDataBound(null, "#contactstatusname", 99) ?? "null")
                + "|" + (CMControlsHelper.UniGridOnExternalDataBound(null, "#other", id) ?? "null");
        }


        [Fact]
        public void GridGivesTheEncodedStatusNameOrNull()
        {
            Assert.Equal("&lt;b&gt;Hot&lt;/b&gt;|null|null", SiteHost.Create().Eval(StatusNames));
        }
    }
}

/*
 * Combines the nine settings-based contact rules of one site into a single SQL condition, and adds
 * a site restriction only when at least one rule yields a condition.
 */
using System.Collections.Generic;

using CMS.DataEngine;
using CMS.SiteProvider;

namespace CMS.OnlineMarketing
{
    internal class WhereAssembler
    {
        private readonly List<SettingsWhere> list;
        private readonly int siteId;
        /// <summary>
        /// Set by GetWhereCondition before AppendSiteWhere reads it.
        /// </summary>
        private string where;


        public WhereAssembler(int siteId)
        {
            // Each rule reads its setting here, so an instance reflects settings as of
            // construction; conditions are combined in this list order.
            list = new List<SettingsWhere>
            {
                new ContactCreatedBefore(siteId),
                new ContactIsAnonymous(siteId),
                new ContactLastLogon(siteId),
                new ContactLastModified(siteId),
                new ContactMergedGlobal(siteId),
                new ContactMergedSite(siteId),
                new ContactMergedWhen(siteId),
                new LastActivityOlderThan(siteId),
                new ContactCustomQuery(siteId),
            };
            this.siteId = siteId;
        }


        public string GetWhereCondition()
        {
            where = GetSettingsWhere();
            // When no rule applies, null is returned instead of a site-only condition.
            if (!string.IsNullOrEmpty(where))
            {
                return AppendSiteWhere();
            }
            return null;
        }


        private string GetSettingsWhere()
        {
            string result = null;
            foreach (SettingsWhere item in list)
            {
                result = SqlHelper.AddWhereCondition(result, item.GetWhere());
            }
            return result;
        }


        private string AppendSiteWhere()
        {
            // A positive ID restricts the result to that site's contacts; zero or less selects
            // contacts with no site.
            if (siteId > 0)
            {
                return SqlHelper.AddWhereCondition(where, "ContactSiteID = " + siteId);
            }
            return SqlHelper.AddWhereCondition(where, "ContactSiteID IS NULL"); ;
        }
    }
}

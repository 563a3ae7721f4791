using System.Data;

using CMS.DataEngine;

namespace CMS.SettingsProvider
{
    /// <summary>
    /// Calls into modules that may not be loaded: each runs the module's command through
    /// ModuleEntry.ProcessModuleCommand and gives an empty result when the module or command is missing.
    /// </summary>
    public static class ModuleCommands
    {
        /// <summary>
        /// Module name of the community module.
        /// </summary>
        public const string COMMUNITY = "CMS.Community";

        /// <summary>
        /// Module name of the e-commerce module.
        /// </summary>
        public const string ECOMMERCE = "CMS.Ecommerce";

        /// <summary>
        /// Module name of the online marketing module.
        /// </summary>
        public const string ONLINEMARKETING = "CMS.OnlineMarketing";


        /// <summary>
        /// Friendship relations of the user (command "GetUserFriendshipRelations"), null without the community module.
        /// </summary>
        /// <param name="userId">User ID</param>
        /// <param name="where">Where condition</param>
        /// <param name="topN">Number of rows, 0 for all</param>
        /// <param name="columns">Columns, null for all</param>
        public static DataSet CommunityGetUserFriendshipRelations(int userId, string where, int topN, string columns)
        {
            return ModuleEntry.ProcessModuleCommand(COMMUNITY, "GetUserFriendshipRelations", new object[] { userId, where, topN, columns }) as DataSet;
        }


        /// <summary>
        /// Group memberships of the user (command "GetUserGroups"), null without the community module.
        /// </summary>
        /// <param name="userId">User ID</param>
        /// <param name="columns">Columns, null for all</param>
        public static DataSet CommunityGetUserGroups(int userId, string columns)
        {
            return ModuleEntry.ProcessModuleCommand(COMMUNITY, "GetUserGroups", new object[] { userId, columns }) as DataSet;
        }


        /// <summary>
        /// The group of the code name on the site (command "GetGroupInfoByName"), null without the community module.
        /// </summary>
        /// <param name="groupName">Group code name</param>
        /// <param name="siteName">Site name</param>
        public static BaseInfo CommunityGetGroupInfoByName(string groupName, string siteName)
        {
            return ModuleEntry.ProcessModuleCommand(COMMUNITY, "GetGroupInfoByName", new object[] { groupName, siteName }) as BaseInfo;
        }


        /// <summary>
        /// Main currency of the site (command "GetMainCurrency"), null without the e-commerce module.
        /// </summary>
        /// <param name="siteId">Site ID</param>
        public static BaseInfo ECommerceGetMainCurrency(int siteId)
        {
            return ModuleEntry.ProcessModuleCommand(ECOMMERCE, "GetMainCurrency", new object[] { siteId }) as BaseInfo;
        }


        /// <summary>
        /// ID of the current visitor's contact (command "GetCurrentContactID"), 0 without the online marketing module.
        /// </summary>
        /// <summary>
        /// Sets the contact's number of bounced mails (command "SetContactBounces"); nothing without the online marketing module.
        /// </summary>
        public static void OnlineMarketingSetContactBounces(int contactId, int bounces)
        {
            ModuleEntry.ProcessModuleCommand(ONLINEMARKETING, "SetContactBounces", new object[] { contactId, bounces });
        }


        /// <summary>
        /// The contact's columns (command "GetContactForNewsletters"), null without the online marketing module.
        /// </summary>
        public static DataSet OnlineMarketingGetContactForNewsletters(int contactId, string columns)
        {
            return ModuleEntry.ProcessModuleCommand(ONLINEMARKETING, "GetContactForNewsletters", new object[] { contactId, columns }) as DataSet;
        }


        /// <summary>
        /// ContactIDs of the contact group's members above lastMemberId, top N (above 0), without the blocked
        /// ones when bounce monitoring is on (command "GetContactGroupMemberIDs"), null without the online marketing module.
        /// </summary>
        public static DataSet OnlineMarketingGetContactGroupMemberIDs(int contactGroupId, int topN, int lastMemberId, bool monitoringEnabled, int bounceLimit, int newsletterId)
        {
            return ModuleEntry.ProcessModuleCommand(ONLINEMARKETING, "GetContactGroupMemberIDs", new object[] { contactGroupId, topN, lastMemberId, monitoringEnabled, bounceLimit, newsletterId }) as DataSet;
        }


        public static int OnlineMarketingGetCurrentContactID()
        {
            object result = ModuleEntry.ProcessModuleCommand(ONLINEMARKETING, "GetCurrentContactID", new object[0]);
            return (result is int) ? (int)result : 0;
        }
    

        /// <summary>
        /// SiteID of the A/B test (command "GetABTestSiteID"), null without the online marketing module.
        /// </summary>
        public static object OnlineMarketingGetABTestSiteID(int abTestId)
        {
            return ModuleEntry.ProcessModuleCommand(ONLINEMARKETING, "GetABTestSiteID", new object[] { abTestId });
        }


        /// <summary>
        /// SiteID of the A/B test of the variant (command "GetABTestVariantSiteID"), null without the online marketing module.
        /// </summary>
        public static object OnlineMarketingGetABTestVariantSiteID(int variantId)
        {
            return ModuleEntry.ProcessModuleCommand(ONLINEMARKETING, "GetABTestVariantSiteID", new object[] { variantId });
        }
}
}

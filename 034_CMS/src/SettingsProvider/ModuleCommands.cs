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
        /// Module name of the media library module.
        /// </summary>
        public const string MEDIALIBRARY = "CMS.MediaLibrary";

        /// <summary>
        /// Module name of the forums module.
        /// </summary>
        public const string FORUMS = "CMS.Forums";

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
        /// Clears what the e-commerce module keeps after recalculating values (command "RecalculateValuesCleanup"),
        /// the flags as "T"/"F" strings of the web farm task; nothing without the e-commerce module.
        /// </summary>
        public static void ECommerceRecalculateValuesCleanup(object[] parameters)
        {
            ModuleEntry.ProcessModuleCommand(ECOMMERCE, "RecalculateValuesCleanup", parameters);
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
        /// Logs the exception into the event log (command "LogException" of the event log module).
        /// </summary>
        /// <param name="source">Event source</param>
        /// <param name="eventCode">Event code</param>
        /// <param name="ex">Exception</param>
        public static void EventLogLogException(string source, string eventCode, System.Exception ex)
        {
            CMS.EventLog.EventLogProvider.LogException(source, eventCode, ex);
        }

        /// <summary>
        /// Saves the media file to the library's folder (command "SaveFileToDisk"); nothing without the module.
        /// </summary>
        public static void MediaLibrarySaveFileToDisk(string siteName, string libraryName, string folderPath, string fileName, string fileExtension, System.Guid fileGuid, byte[] fileData, bool synchronization, bool finalFile)
        {
            ModuleEntry.ProcessModuleCommand(MEDIALIBRARY, "SaveFileToDisk", new object[] { siteName, libraryName, folderPath, fileName, fileExtension, fileGuid, fileData, synchronization, finalFile });
        }

        /// <summary>
        /// Deletes the media file (command "DeleteMediaFile"); nothing without the module.
        /// </summary>
        public static void MediaLibraryDeleteMediaFile(int siteId, int fileId, string fileName, bool onlyFile, bool synchronization)
        {
            ModuleEntry.ProcessModuleCommand(MEDIALIBRARY, "DeleteMediaFile", new object[] { siteId, fileId, fileName, onlyFile, synchronization });
        }

        /// <summary>
        /// Copies the media file within the library (command "CopyMediaFile"); nothing without the module.
        /// </summary>
        public static void MediaLibraryCopyMediaFile(string libraryName, int siteId, string sourcePath, string targetPath, bool synchronization)
        {
            ModuleEntry.ProcessModuleCommand(MEDIALIBRARY, "CopyMediaFile", new object[] { libraryName, siteId, sourcePath, targetPath, synchronization });
        }

        /// <summary>
        /// Moves the media file within the library (command "MoveMediaFile"); nothing without the module.
        /// </summary>
        public static void MoveMediaFile(string libraryName, int siteId, int fileId, string fileName, string targetPath, bool synchronization)
        {
            ModuleEntry.ProcessModuleCommand(MEDIALIBRARY, "MoveMediaFile", new object[] { libraryName, siteId, fileId, fileName, targetPath, synchronization });
        }

        /// <summary>
        /// Deletes the preview of the media file (command "DeleteMediaFilePreview"); nothing without the module.
        /// </summary>
        public static void MediaLibraryDeleteMediaFilePreview(string siteName, int fileId, string fileName, bool synchronization)
        {
            ModuleEntry.ProcessModuleCommand(MEDIALIBRARY, "DeleteMediaFilePreview", new object[] { siteName, fileId, fileName, synchronization });
        }

        /// <summary>
        /// Creates the folder in the library (command "CreateFolder"); nothing without the module.
        /// </summary>
        public static void MediaLibraryCreateFolder(string libraryName, int siteId, string folderPath, bool synchronization, bool checkPermissions)
        {
            ModuleEntry.ProcessModuleCommand(MEDIALIBRARY, "CreateFolder", new object[] { libraryName, siteId, folderPath, synchronization, checkPermissions });
        }

        /// <summary>
        /// Renames the folder of the library (command "RenameFolder"); nothing without the module.
        /// </summary>
        public static void MediaLibraryRenameFolder(string libraryName, int siteId, string folderPath, string newName, bool synchronization, bool checkPermissions)
        {
            ModuleEntry.ProcessModuleCommand(MEDIALIBRARY, "RenameFolder", new object[] { libraryName, siteId, folderPath, newName, synchronization, checkPermissions });
        }

        /// <summary>
        /// Copies the folder within the library (command "CopyFolder"); nothing without the module.
        /// </summary>
        public static void MediaLibraryCopyFolder(string libraryName, int siteId, string sourcePath, string targetPath, bool synchronization, bool checkPermissions)
        {
            ModuleEntry.ProcessModuleCommand(MEDIALIBRARY, "CopyFolder", new object[] { libraryName, siteId, sourcePath, targetPath, synchronization, checkPermissions });
        }

        /// <summary>
        /// Moves the folder within the library (command "MoveFolder"); nothing without the module.
        /// </summary>
        public static void MediaLibraryMoveFolder(string libraryName, int siteId, string sourcePath, string targetPath, bool synchronization, bool checkPermissions)
        {
            ModuleEntry.ProcessModuleCommand(MEDIALIBRARY, "MoveFolder", new object[] { libraryName, siteId, sourcePath, targetPath, synchronization, checkPermissions });
        }

        /// <summary>
        /// Deletes the folder of the library (command "DeleteFolder"); nothing without the module.
        /// </summary>
        public static void MediaLibraryDeleteFolder(string libraryName, int siteId, string folderPath, bool synchronization, bool checkPermissions)
        {
            ModuleEntry.ProcessModuleCommand(MEDIALIBRARY, "DeleteFolder", new object[] { libraryName, siteId, folderPath, synchronization, checkPermissions });
        }

        /// <summary>
        /// Deletes the library's root folder of the site (command "DeleteLibraryFolder"); nothing without the module.
        /// </summary>
        public static void MediaLibraryDeleteFolder(string siteName, string folderPath, bool synchronization, bool checkPermissions)
        {
            ModuleEntry.ProcessModuleCommand(MEDIALIBRARY, "DeleteLibraryFolder", new object[] { siteName, folderPath, synchronization, checkPermissions });
        }

        /// <summary>
        /// Saves the forum attachment file (command "SaveFileToDisk"); nothing without the module.
        /// </summary>
        public static void ForumsSaveFileToDisk(string siteName, string attachmentGuid, string fileName, string fileExtension, byte[] fileData, bool synchronization)
        {
            ModuleEntry.ProcessModuleCommand(FORUMS, "SaveFileToDisk", new object[] { siteName, attachmentGuid, fileName, fileExtension, fileData, synchronization });
        }

        /// <summary>
        /// Deletes the forum attachment file (command "DeleteAttachmentFile"); nothing without the module.
        /// </summary>
        public static void ForumsDeleteAttachmentFile(string siteName, string fileName, bool deleteDirectory, bool synchronization)
        {
            ModuleEntry.ProcessModuleCommand(FORUMS, "DeleteAttachmentFile", new object[] { siteName, fileName, deleteDirectory, synchronization });
        }

        /// <summary>
        /// Cleans up after the recalculation of the e-commerce values (command "RecalculateValuesCleanup"); nothing without the module.
        /// </summary>
        public static void ECommerceRecalculateValuesCleanup(string[] parameters)
        {
            ModuleEntry.ProcessModuleCommand(ECOMMERCE, "RecalculateValuesCleanup", new object[] { parameters });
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

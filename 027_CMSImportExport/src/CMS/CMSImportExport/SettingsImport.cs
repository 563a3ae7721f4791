/*
 * Removes outdated settings data from import data whose settings report a version lower than 9.0.
 * Init subscribes a handler that runs after import data is fetched. For settings key requests it
 * deletes rows whose key names are in the obsolete list. Outside selection-only mode it also sets
 * editing control paths equal to "0" to null. It then deletes obsolete categories from the
 * settings category table in the same dataset.
 */
using System.Data;
using System.Collections.Generic;

using CMS.Base;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.Helpers;

namespace CMS.CMSImportExport
{
    /// <summary>
    /// Handles settings keys import with modfications based on API and target version
    /// </summary>
    internal static class SettingsImport
    {
        /// <summary>
        /// Exact key names; rows whose KeyName matches any entry are deleted from the settings key
        /// table.
        /// </summary>
        private static readonly IEnumerable<string> ObsoleteSettingKeys = new[]
        {
            "CMSFileImportFolder",

            "CMSAllowWireframing",
            "CMSDisplayWireframeIcon",
            // MetaWeblogAPI
            "CMSMetaWeblogGenerateSummary",
            "CMSMetaWeblogSummaryLength",
            "CMSMetaWeblogDeleteAttachments",
            "CMSEnableBlogPostTrackbacks",
            "CMSBlogsUseExternalService",
            // Web farms
            "CMSWebFarmUpdaterClass",
            "CMSWebFarmUpdateWithinRequest",
            "CMSWebFarmUseDBUpdater",
            "CMSWebFarmDeleteGeneratedServers",
            "CMSWebFarmEnabled",
            "CMSWebFarmGenerateServers",
            "CMSWebFarmApplicationPhysicalPath",
            // RecognizedContacts
            "CMSRecognizeByIP",
            "CMSRecognizeByUserAgent",
            "CMSRememberContactsPermanently",
        };

        /// <summary>
        /// Exact category names; matching rows are deleted from the settings category table.
        /// </summary>
        private static readonly IEnumerable<string> ObsoleteSettingKeyCategories = new[]
        {
            // MetaWeblogAPI
            "CMS.MetaWeblogAPI.General",
            "CMS.MetaWeblogAPI",
        };


        /// <summary>
        /// Registers the handler that changes the given dataset before the data are passed to selection and data import
        /// </summary>
        public static void Init()
        {
            ImportExportEvents.GetImportData.After += GetImportData_After;
        }


        private static void GetImportData_After(object sender, ImportGetDataEventArgs e)
        {
            // dt is reused: the second GetDataTable call replaces it with the category table, so
            // settings key edits must finish first.
            DataTable dt = null;
            var objectType = e.ObjectType;

            if (objectType.EqualsCSafe("cms.settingskey") && e.Settings.IsLowerVersion("9.0"))
            {
                // When the dataset lacks a settings key table, key cleanup is skipped but category
                // cleanup below still runs.
                if (ImportExportHelper.GetDataTable(e.Data, objectType, ref dt))
                {
                    // Remove obsolete setting keys
                    DataHelper.DeleteRows(dt, SqlHelper.GetWhereCondition("KeyName", ObsoleteSettingKeys, false, false));

                    // Clear placeholder editing control paths
                    if (!e.SelectionOnly)
                    {
                        // Runs only for a full import; selection-only loads keep the "0" values.
                        DataHelper.ChangeValuesToNull(dt, "KeyEditingControlPath", SqlHelper.GetWhereCondition("KeyEditingControlPath", new[] { "0" }, false, false));
                    }
                }

                // Remove obsolete setting key categories
                if (ImportExportHelper.GetDataTable(e.Data, "cms.settingscategory", ref dt))
                {
                    DataHelper.DeleteRows(dt, SqlHelper.GetWhereCondition("CategoryName", ObsoleteSettingKeyCategories, false, false));
                }
            }
        }
    }
}

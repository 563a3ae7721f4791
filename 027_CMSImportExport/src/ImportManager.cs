using System;
using System.Threading;

using CMS.CMSHelper;
using CMS.DataEngine;
using CMS.SiteProvider;
using CMS.Staging;
using CMS.Synchronization;
using CMS.SettingsProvider;
using CMS.EventLog;

namespace CMS.ImportExport
{
    /// <summary>
    /// Import Manager - manages asynchronous import process
    /// </summary>
    public class ImportManager
    {
        #region "Variables"

        /// <summary>
        /// Import settings
        /// </summary>
        private SiteImportSettings mSettings = null;

        /// <summary>
        /// When true, the global connection is set to null after the background run ends, whether
        /// it succeeded or failed.
        /// </summary>
        private bool mDisableGlobalConnectionOnFinish = false;

        #endregion


        #region "Properties"

        /// <summary>
        /// Gets or sets whether the global connection is reset when the process finishes
        /// </summary>
        public bool DisableGlobalConnectionOnFinish
        {
            get
            {
                return mDisableGlobalConnectionOnFinish;
            }
            set
            {
                mDisableGlobalConnectionOnFinish = value;
            }
        }


        /// <summary>
        /// Gets or sets import settings
        /// </summary>
        public SiteImportSettings Settings
        {
            get
            {
                return mSettings;
            }
            set
            {
                mSettings = value;
            }
        }

        #endregion


        #region "Constructor"

        /// <summary>
        /// Default constructor
        /// </summary>
        public ImportManager()
        {
        }


        /// <summary>
        /// Constructor with import settings
        /// </summary>
        public ImportManager(SiteImportSettings settings)
        {
            Settings = settings;
        }

        #endregion


        #region "Thread functions"

        /// <summary>
        /// Import site function ran asynchronously
        /// </summary>
        public void RunAsync()
        {
            try
            {
                // Import site
                ImportProvider.ImportSite(Settings);

                // Update only settings - no need to start the web site.
                if (!Settings.ImportOnlySettings)
                {
                    // Start the site
                    SiteInfoProvider.RunSite(Settings.NewSiteName);
                }

                // Log warning on global level showing to proceed more operations on user permissions
                if (Settings.PermissionWarningMessages.Count > 0)
                {
                    Settings.LogGlobalImportState(LogStatusEnum.Warning, Settings.GetWarningMessages());
                }
            }
            catch (RunningSiteException ex)
            {
                // Log error
                Settings.LogGlobalImportState(LogStatusEnum.Error, ex.Message);

                // Log warning on global level showing to proceed more operations on user permissions
                if (Settings.PermissionWarningMessages.Count > 0)
                {
                    Settings.LogGlobalImportState(LogStatusEnum.Warning, Settings.GetWarningMessages());
                }
            }
            catch (Exception ex)
            {
                // Log error
                Settings.LogGlobalImportState(LogStatusEnum.Error, ex.Message);
            }
            finally
            {
                if (DisableGlobalConnectionOnFinish)
                {
                    // Reset connection after all import operations
                    ConnectionHelper.GlobalConnection = null;
                }
            }
        }


        /// <summary>
        /// Import documents function ran asynchronously
        /// </summary>
        public void SetDocumentsAsync()
        {
            try
            {
                // Import documents
                ImportProvider.SetDocuments(Settings);
            }
            catch (Exception ex)
            {
                // Log error
                Settings.LogPartialImportState(LogStatusEnum.Error, ex.Message);
            }
            finally
            {
                if (DisableGlobalConnectionOnFinish)
                {
                    // Reset connection after all import operations
                    ConnectionHelper.GlobalConnection = null;
                }
            }
        }
        #endregion
    }
}

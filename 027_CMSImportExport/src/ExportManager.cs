using System;

namespace CMS.ImportExport
{
    /// <summary>
    /// Handles export operations.
    /// </summary>
    public class ExportManager
    {
        #region "Public properties"

        /// <summary>
        /// Settings of export request.
        /// </summary>
        public SiteExportSettings Settings { get; set; }
        #endregion


        #region "Constructors"

        /// <summary>
        /// Constructor of ExportManager.
        /// </summary>
        public ExportManager()
        {
        }


        /// <summary>
        /// Constructor of ExportManager.
        /// </summary>
        /// <param name="settings">Export settings</param>
        public ExportManager(SiteExportSettings settings)
        {
            // If settings is null, RunAsync fails, because the catch block also calls a method on
            // Settings.
            Settings = settings;
        }

        #endregion


        #region "Public methods"

        /// <summary>
        /// Starts the export by calling the ExportProvider.ExportSite method in the same thread.
        /// </summary>
        public void RunAsync()
        {
            // Despite its name, this method runs the export on the calling thread. Any exception
            // the provider throws is logged as an error against the same settings object and is
            // not rethrown, so callers see failure only in the log.
            try
            {
                // The null and false values are passed to the provider as they stand. Their
                // meaning is defined by ExportProvider.ExportSite.
                ExportProvider.ExportSite(Settings, null, false);
            }
            catch (Exception ex)
            {                
                // Log exception
                Settings.LogExportState(LogStatusEnum.Error, ex.Message);
            }
        }

        #endregion
    }
}

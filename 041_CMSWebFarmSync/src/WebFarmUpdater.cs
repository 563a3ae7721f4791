using System;
using System.Collections.Generic;
using System.Security.Principal;

using CMS.DataEngine;

namespace CMS.WebFarmSync
{
    /// <summary>
    /// Obsolete - use CMS.SettingsProvider.WebFarmUpdater
    /// </summary>
    [Obsolete("This class is deprecated. Use CMS.SettingsProvider.WebFarmUpdater instead")]
    public class WebFarmUpdater
    {
        /// <summary>
        /// Every call is forwarded to this one instance, so Urls set here are the ones the later
        /// Run or RunAsync call uses.
        /// </summary>
        private WebFarmUpdaterAsync updater = new WebFarmUpdaterAsync();


        #region "Properties"

        /// <summary>
        /// Gets or sets the list of synchronized URLs
        /// </summary>
        public List<string> Urls
        {
            get
            {
                return updater.Urls;
            }
            set
            {
                // The list is handed over as given, not copied, so later changes to it also reach
                // the inner updater.
                updater.Urls = value;
            }
        }

        #endregion


        #region "Public methods"

        /// <summary>
        /// Runs the synchronization - async.
        /// </summary>
        public void RunAsync(WindowsIdentity wi)
        {
            // The identity is passed through unchanged.
            updater.RunAsync(wi);
        }


        /// <summary>
        /// Runs the synchronization.
        /// </summary>
        public void Run()
        {
            updater.Run();
        }

        #endregion
    }
}

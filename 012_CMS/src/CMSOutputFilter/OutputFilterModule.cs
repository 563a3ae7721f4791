using System;
using System.Web;

using CMS.GlobalHelper;
using CMS.OutputFilter;

namespace CMS.CMSOutputFilter
{
    using OutputFilter = CMS.OutputFilter.OutputFilter;

    /// <summary>
    /// OutputFilter module. Applies the output filter to the response.
    /// </summary>
    public class OutputFilterModule : IHttpModule
    {
        #region "IHttpModule Members"

        /// <summary>
        /// Initializes the module.
        /// </summary>
        /// <param name="app">Wrapper for the System.Web.HttpApplication object</param>
        public void Init(HttpApplication app)
        {
            // Restoring and saving form state runs at AuthenticateRequest, before authorization
            // can send an expired user to the login page and lose the post.
            app.ReleaseRequestState += app_ReleaseRequestState;
            app.AuthenticateRequest += app_AuthenticateRequest;
        }


        /// <summary>
        /// Authenticates the request.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void app_AuthenticateRequest(object sender, EventArgs e)
        {
            // Async postbacks are skipped, since replaying or saving a partial update would not
            // rebuild the full page.
            if (FormStateHelper.PreservePostbackValuesOnLogin && !RequestHelper.IsAsyncPostback())
            {
                // Restore the form state
                FormStateHelper.RestoreFormState();

                // Save the current state if it's login attempt
                FormStateHelper.SaveFormState();
            }
        }


        /// <summary>
        /// Applies the output filter during the release of the request state.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void app_ReleaseRequestState(object sender, EventArgs e)
        {
            // Check custom filtering
            bool applyFilter = OutputFilter.ApplyOutputFilter;

            // Check GZIP
            bool useGZip = RequestHelper.UseGZip;

            // Check logging
            bool logToFile = OutputHelper.LogCurrentOutputToFile;
            bool logToDebug = OutputHelper.DebugCurrentRequest;

            bool isVirtualInitialized = VirtualContext.IsInitialized;

            // The filter is attached whenever any mode is needed, including when the virtual
            // context is initialized, even if all its own flags are false.
            if (applyFilter || logToFile || logToDebug || useGZip || isVirtualInitialized)
            {
                // Apply filter
                OutputFilter outputFilter = OutputFilter.EnsureOutputFilter();

                // Set modes
                outputFilter.ApplyFilter = applyFilter;
                outputFilter.UseGZip = useGZip;
                outputFilter.LogToFile = logToFile;
                outputFilter.LogToDebug = logToDebug;

                // Set the output filter to the current stream
                HttpResponse response = HttpContext.Current.Response;
                // The filter is assigned only when not already attached, so the same filter is not
                // set twice on the stream.
                if (response.Filter != outputFilter)
                {
                    response.Filter = outputFilter;
                }
            }
        }


        /// <summary>
        /// Dispose method.
        /// </summary>
        void IHttpModule.Dispose()
        {
        }

        #endregion
    }
}

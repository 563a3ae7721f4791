// Stand-in for the 51Degrees device detection library (FiftyOne.Foundation): the browser
// capabilities provider through which the detected values reach Request.Browser.
using System;
using System.Collections;
using System.Web;
using System.Web.Configuration;

namespace FiftyOne.Foundation.Mobile.Detection
{
    /// <summary>
    /// Browser capabilities of a request: those of the provider it replaces, with the detected device
    /// properties added (as strings, keys ignoring case).
    /// </summary>
    internal class DetectionCapabilitiesProvider : HttpCapabilitiesProvider
    {
        /// <summary>
        /// Capability set on every request this provider served.
        /// </summary>
        internal const string MARKER = "FiftyOneDetected";

        private readonly HttpCapabilitiesProvider mPrevious;
        private readonly Provider mProvider;


        internal DetectionCapabilitiesProvider(HttpCapabilitiesProvider previous, Provider provider)
        {
            mPrevious = previous;
            mProvider = provider;
        }


        public override HttpBrowserCapabilities GetBrowserCapabilities(HttpRequest request)
        {
            HttpBrowserCapabilities caps = null;
            if (mPrevious != null)
            {
                try
                {
                    caps = mPrevious.GetBrowserCapabilities(request);
                }
                catch (Exception)
                {
                    // The default capabilities are not essential: the detected ones follow
                }
            }

            var capabilities = new Hashtable(StringComparer.OrdinalIgnoreCase);
            if ((caps != null) && (caps.Capabilities != null))
            {
                foreach (DictionaryEntry entry in caps.Capabilities)
                {
                    capabilities[entry.Key] = entry.Value;
                }
            }

            foreach (var value in mProvider.Detect(request.UserAgent))
            {
                capabilities[value.Key] = value.Value;
            }
            capabilities[MARKER] = "True";

            var result = caps ?? new HttpBrowserCapabilities();
            result.Capabilities = capabilities;
            return result;
        }
    }
}

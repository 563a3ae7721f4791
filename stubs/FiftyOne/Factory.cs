// Stand-in for the 51Degrees device detection library (FiftyOne.Foundation, namespace
// FiftyOne.Foundation.Mobile.Detection), which no package registry serves. Only the members that
// CurrentDeviceInfo (001) calls: Factory.ActiveProvider, Provider.Properties, Property.Name/IsPremium.
// Like the library, it feeds the detected values to Request.Browser, through a browser capabilities
// provider it installs (HttpCapabilitiesBase.BrowserCapabilitiesProvider).
using System.Web;
using System.Web.Configuration;

namespace FiftyOne.Foundation.Mobile.Detection
{
    /// <summary>
    /// Entry point of the detection: the active provider.
    /// </summary>
    public static class Factory
    {
        private static readonly object mLock = new object();
        private static Provider mActiveProvider;


        /// <summary>
        /// The provider of the device properties. On first use it installs the browser capabilities
        /// provider, so Request.Browser[propertyName] gives the detected values; a request whose browser
        /// capabilities were read before that gets them detected again.
        /// </summary>
        public static Provider ActiveProvider
        {
            get
            {
                if (mActiveProvider == null)
                {
                    lock (mLock)
                    {
                        if (mActiveProvider == null)
                        {
                            var provider = new Provider();
                            HttpCapabilitiesBase.BrowserCapabilitiesProvider = new DetectionCapabilitiesProvider(HttpCapabilitiesBase.BrowserCapabilitiesProvider, provider);
                            mActiveProvider = provider;
                        }
                    }
                }

                var context = HttpContext.Current;
                if ((context != null) && (context.Request.Browser[DetectionCapabilitiesProvider.MARKER] == null))
                {
                    context.Request.Browser = HttpCapabilitiesBase.BrowserCapabilitiesProvider.GetBrowserCapabilities(context.Request);
                }

                return mActiveProvider;
            }
        }
    }
}

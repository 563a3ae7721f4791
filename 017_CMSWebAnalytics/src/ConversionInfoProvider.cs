using CMS.DataEngine;

namespace CMS.WebAnalytics
{
    /// <summary>
    /// Reads and writes the conversions.
    /// </summary>
    public class ConversionInfoProvider : AbstractInfoProvider<ConversionInfo, ConversionInfoProvider>
    {
        /// <summary>
        /// Query for the conversions.
        /// </summary>
        public static ObjectQuery<ConversionInfo> GetConversions()
        {
            return ProviderObject.GetObjectQuery();
        }


        /// <summary>
        /// Saves the conversion (inserts it when it has no ID yet).
        /// </summary>
        public static void SetConversionInfo(ConversionInfo conversion)
        {
            ProviderObject.SetInfo(conversion);
        }
    }
}

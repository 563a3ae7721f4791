using CMS.DataEngine;

namespace CMS.OnlineMarketing
{
    /// <summary>
    /// Reads and writes the objects of the type ABVariantInfo.
    /// </summary>
    public class ABVariantInfoProvider : AbstractInfoProvider<ABVariantInfo, ABVariantInfoProvider>
    {
        /// <summary>
        /// Query for the variants of the AB tests.
        /// </summary>
        public static ObjectQuery<ABVariantInfo> GetVariants()
        {
            return ProviderObject.GetObjectQuery();
        }
    }
}

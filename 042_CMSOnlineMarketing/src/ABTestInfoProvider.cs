using CMS.DataEngine;

namespace CMS.OnlineMarketing
{
    /// <summary>
    /// Reads and writes the objects of the type ABTestInfo.
    /// </summary>
    public class ABTestInfoProvider : AbstractInfoProvider<ABTestInfo, ABTestInfoProvider>
    {
        /// <summary>
        /// Query for the AB tests.
        /// </summary>
        public static ObjectQuery<ABTestInfo> GetABTests()
        {
            return ProviderObject.GetObjectQuery();
        }


        /// <summary>
        /// Saves the test (inserts it when it has no ID yet); the cached tests are read again.
        /// </summary>
        public static void SetABTestInfo(ABTestInfo test)
        {
            ProviderObject.SetInfo(test);
            ABCachedObjects.Clear();
        }
    }
}

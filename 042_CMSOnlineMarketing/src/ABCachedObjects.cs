using System.Collections.Generic;
using System.Linq;

using CMS.Base;

namespace CMS.OnlineMarketing
{
    /// <summary>
    /// The AB tests and their variants, read once and kept until a test is saved.
    /// </summary>
    public static class ABCachedObjects
    {
        private static readonly CMSStatic<List<ABTestInfo>> mTests = new CMSStatic<List<ABTestInfo>>(() => ABTestInfoProvider.GetABTests().ToList());
        private static readonly CMSStatic<List<ABVariantInfo>> mVariants = new CMSStatic<List<ABVariantInfo>>(() => ABVariantInfoProvider.GetVariants().ToList());


        /// <summary>
        /// All AB tests.
        /// </summary>
        public static IEnumerable<ABTestInfo> GetTests()
        {
            return mTests.Value;
        }


        /// <summary>
        /// The variants of the test.
        /// </summary>
        public static IEnumerable<ABVariantInfo> GetVariants(ABTestInfo test)
        {
            return mVariants.Value.Where(v => v.ABVariantTestID == test.ABTestID);
        }


        /// <summary>
        /// Drops the kept tests and variants, so they are read again.
        /// </summary>
        public static void Clear()
        {
            mTests.Value = null;
            mVariants.Value = null;
        }
    }
}

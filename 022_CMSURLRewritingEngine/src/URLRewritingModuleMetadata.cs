using CMS.Core;

namespace CMS.URLRewritingEngine
{
    /// <summary>
    /// Represents the URL rewriting module.
    /// </summary>
    public class URLRewritingModuleMetadata : ModuleMetadata
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="URLRewritingModuleMetadata"/> class.
        /// </summary>
        public URLRewritingModuleMetadata()
            : base("CMS.URLRewritingEngine")
        {
        }
    }
}

namespace CMS.GalvoLix
{
    /// <summary>
    /// This class contains strings for the generated files.
    /// </summary>
    public class KFFiles
    {
        /// <summary>
        /// Each field holds the generated text of one output file; empty means not generated yet.
        /// </summary>
        public string InfoClass = "";
        public string InfoClassProvider = "";
        public string ListingPageAspx = "";
        public string ListingPageCs = "";
        public string ListingPageUnigrid = "";
        public string EditingFormAspx = "";
        public string EditingFormCs = "";
    }
}

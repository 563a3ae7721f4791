namespace CMS.TranslationServices
{
    /// <summary>
    /// Object types related to Translation Services module
    /// </summary>
    public static class TranslationServicesObjectType
    {
        /// <summary>
        /// Translation service
        /// </summary>
        public const string TRANSLATIONSERVICE = "cms.translationservice";


        /// <summary>
        /// Translation submission
        /// </summary>
        public const string TRANSLATIONSUBMISSION = "cms.translationsubmission";


        /// <summary>
        /// Translation submission item
        /// </summary>
        public const string TRANSLATIONSUBMISSIONITEM = "cms.translationsubmissionitem";
    }
}

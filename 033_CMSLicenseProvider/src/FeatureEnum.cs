namespace CMS.LicenseProvider
{
    /// <summary>
    /// Features enumeration
    /// </summary>
    public enum FeatureEnum
    {
        /// <summary>
        /// Custom document types
        /// </summary>
        CustomDocumentTypes,

        /// <summary>
        /// Access rights handling
        /// </summary>
        DocumentLevelPermissions,

        /// <summary>
        /// Custom permissions
        /// </summary>
        CustomizableGlobalPermissions,

        /// <summary>
        /// Import from files
        /// </summary>
        FileImport,

        /// <summary>
        /// Image gallery document module
        /// </summary>
        ImageGallery,

        /// <summary>
        /// BizForms module
        /// </summary>
        BizForms,

        /// <summary>
        /// Workflow versioning
        /// </summary>
        WorkflowVersioning,

        /// <summary>
        /// Forums
        /// </summary>
        Forums,

        /// <summary>
        /// Newsletters
        /// </summary>
        Newsletters,

        /// <summary>
        /// Multilingual
        /// </summary>
        Multilingual,

        /// <summary>
        /// Staging
        /// </summary>
        Staging,

        /// <summary>
        /// eCommerce
        /// </summary>
        Ecommerce,

        /// <summary>
        /// Web farm support
        /// </summary>
        Webfarm,

        /// <summary>
        /// Windows Authentication support
        /// </summary>
        WindowsAuthentication
    }
}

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
        WindowsAuthentication,

        /// <summary>
        /// Blogs
        /// </summary>
        Blogs,

        /// <summary>
        /// Documents
        /// </summary>
        Documents,

        /// <summary>
        /// Editors
        /// </summary>
        Editors,

        /// <summary>
        /// Global administrators
        /// </summary>
        GlobalAdmininistrators,

        /// <summary>
        /// Polls
        /// </summary>
        Polls,

        /// <summary>
        /// Site members
        /// </summary>
        SiteMembers,

        /// <summary>
        /// Newsletter subscribers
        /// </summary>
        Subscribers,

        /// <summary>
        /// Project management
        /// </summary>
        ProjectManagement,

        /// <summary>
        /// Project management for developers
        /// </summary>
        ProjectManagementForDevelopers,

        /// <summary>
        /// Online marketing
        /// </summary>
        OnlineMarketing,

        /// <summary>
        /// Online marketing trial
        /// </summary>
        OnlineMarketingTrial,

        /// <summary>
        /// Community
        /// </summary>
        Community,

        /// <summary>
        /// Community groups
        /// </summary>
        Groups,

        /// <summary>
        /// Messages
        /// </summary>
        Messages,

        /// <summary>
        /// MV testing
        /// </summary>
        MVTesting,

        /// <summary>
        /// A/B testing
        /// </summary>
        ABTesting,

        /// <summary>
        /// Workflow
        /// </summary>
        Workflow,

        /// <summary>
        /// Versions
        /// </summary>
        Versions,

        /// <summary>
        /// Security
        /// </summary>
        Security,

        /// <summary>
        /// Multiple domains
        /// </summary>
        MultipleDomains,

        /// <summary>
        /// Multiple web sites
        /// </summary>
        MultipleWebSites,

        /// <summary>
        /// A/B testing, the same feature as ABTesting
        /// </summary>
        AbTesting = ABTesting,

        /// <summary>
        /// E-commerce, the same feature as Ecommerce
        /// </summary>
        ECommerce = Ecommerce,

        /// <summary>
        /// Web farm, the same feature as Webfarm
        /// </summary>
        WebFarm = Webfarm,

        /// <summary>
        /// Web farm, the same feature as Webfarm
        /// </summary>
        WebFarms = Webfarm,

        /// <summary>
        /// Workflow, the same feature as Workflow
        /// </summary>
        Workflows = Workflow
    }
}

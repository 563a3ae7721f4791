namespace CMS.PortalEngine
{
    /// <summary>
    /// Portal object type constants.
    /// </summary>
    public static class PortalObjectType
    {
        // Page templates & containers

        /// <summary>
        /// Page template.
        /// </summary>
        public const string PAGETEMPLATE = "cms.pagetemplate";

        /// <summary>
        /// Page template category.
        /// </summary>
        public const string PAGETEMPLATECATEGORY = "cms.pagetemplatecategory";

        /// <summary>
        /// Page template list.
        /// </summary>
        public const string PAGETEMPLATELIST = "cms.pagetemplatelist";

        /// <summary>
        /// Web part container.
        /// </summary>
        public const string WEBPARTCONTAINER = "cms.webpartcontainer";

        /// <summary>
        /// Web part container assigned to site.
        /// </summary>
        public const string WEBPARTCONTAINERSITE = "cms.webpartcontainersite";

        // Web parts & layouts

        /// <summary>
        /// Web part.
        /// </summary>
        public const string WEBPART = "cms.webpart";

        /// <summary>
        /// Web part category.
        /// </summary>
        public const string WEBPARTCATEGORY = "cms.webpartcategory";

        /// <summary>
        /// Web part list.
        /// </summary>
        public const string WEBPARTLIST = "cms.webpartlist";

        /// <summary>
        /// Web part layout.
        /// </summary>
        public const string WEBPARTLAYOUT = "cms.webpartlayout";

        // Widgets

        /// <summary>
        /// Widget.
        /// </summary>
        public const string WIDGET = "cms.widget";

        /// <summary>
        /// Widget category.
        /// </summary>
        public const string WIDGETCATEGORY = "cms.widgetcategory";

        /// <summary>
        /// Widget list.
        /// </summary>
        public const string WIDGETLIST = "cms.widgetlist";

        /// <summary>
        /// Widget role.
        /// </summary>
        public const string WIDGETROLE = "cms.widgetrole";


        /// <summary>
        /// User.
        /// </summary>
        public const string USER = "cms.user";
        
        /// <summary>
        /// Group.
        /// </summary>
        public const string GROUP = "cms.group";

        /// <summary>
        /// Page template scope.
        /// </summary>
        public const string PAGETEMPLATESCOPE = "cms.pagetemplatescope";

        /// <summary>
        /// Report.
        /// </summary>
        public const string REPORT = "reporting.report";

        /// <summary>
        /// Report category.
        /// </summary>
        public const string REPORTCATEGORY = "reporting.reportcategory";

        /// <summary>
        /// Page layout.
        /// </summary>
        public const string PAGELAYOUT = "cms.layout";

        /// <summary>
        /// Device profile.
        /// </summary>
        public const string DEVICEPROFILE = "cms.deviceprofile";

        /// <summary>
        /// Device profile layout.
        /// </summary>
        public const string DEVICEPROFILELAYOUT = "cms.deviceprofilelayout";

        /// <summary>
        /// Device.
        /// </summary>
        public const string DEVICE = "cms.device";

        /// <summary>
        /// Page template device layout.
        /// </summary>
        public const string TEMPLATEDEVICELAYOUT = "cms.templatedevicelayout";

        /// <summary>
        /// CMS transformation.
        /// </summary>
        public const string TRANSFORMATION = "cms.transformation";

        /// <summary>
        /// Page template assigned to site.
        /// </summary>
        public const string PAGETEMPLATESITE = "cms.pagetemplatesite";
    }
}

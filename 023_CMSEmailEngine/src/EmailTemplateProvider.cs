using CMS.DataEngine;
using CMS.SiteProvider;

namespace CMS.EmailEngine
{
    /// <summary>
    /// E-mail templates.
    /// </summary>
    public class EmailTemplateProvider : AbstractInfoProvider<EmailTemplateInfo, EmailTemplateProvider>
    {
        /// <summary>
        /// The template of the name: the site's one, else the global one; null when neither exists.
        /// </summary>
        /// <param name="templateName">Template code name</param>
        /// <param name="siteName">Site name, null for the global template</param>
        public static EmailTemplateInfo GetEmailTemplate(string templateName, string siteName)
        {
            int siteId = SiteInfoProvider.GetSiteID(siteName);
            EmailTemplateInfo template = (siteId > 0) ? ProviderObject.GetInfoByCodeName(templateName, siteId, false) : null;
            return template ?? ProviderObject.GetObjectQuery().WhereEquals("EmailTemplateName", templateName).WhereEquals("EmailTemplateSiteID", null).TopN(1);
        }


        /// <summary>
        /// Inserts or updates the template.
        /// </summary>
        public static void SetEmailTemplate(EmailTemplateInfo template)
        {
            ProviderObject.SetInfo(template);
        }
    }
}

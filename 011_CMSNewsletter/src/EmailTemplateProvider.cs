using System.Web;

using CMS.DataEngine;
using CMS.GlobalHelper;

namespace CMS.Newsletter
{
    /// <summary>
    /// Newsletter e-mail templates.
    /// </summary>
    public class EmailTemplateProvider : AbstractInfoProvider<EmailTemplate, EmailTemplateProvider>
    {
        /// <summary>
        /// The template with the ID, or null.
        /// </summary>
        public static EmailTemplate GetEmailTemplate(int templateId)
        {
            return ProviderObject.GetInfoById(templateId);
        }


        /// <summary>
        /// The template of the site with the code name, or null.
        /// </summary>
        public static EmailTemplate GetEmailTemplate(string templateName, int siteId)
        {
            return ProviderObject.GetInfoByCodeName(templateName, siteId, true);
        }


        /// <summary>
        /// Inserts or updates the template.
        /// </summary>
        public static void SetEmailTemplate(EmailTemplate template)
        {
            ProviderObject.SetInfo(template);
        }


        /// <summary>
        /// URL of the page that serves the style sheet of the template.
        /// </summary>
        public static string GetStylesheetUrl(string templateName)
        {
            return URLHelper.ResolveUrl("~/CMSModules/Newsletters/CMSPages/GetCSS.aspx?newslettertemplatename=" + HttpUtility.UrlEncode(templateName));
        }
    }
}

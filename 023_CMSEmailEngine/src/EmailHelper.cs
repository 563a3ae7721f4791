using CMS.SiteProvider;

namespace CMS.EmailEngine
{
    /// <summary>
    /// Helpers for the e-mails made from templates.
    /// </summary>
    public static class EmailHelper
    {
        /// <summary>
        /// Sender of the template, or the default sender when the template has none.
        /// </summary>
        /// <param name="template">E-mail template</param>
        /// <param name="defaultSender">Default sender</param>
        public static string GetSender(EmailTemplateInfo template, string defaultSender)
        {
            return ((template != null) && !string.IsNullOrEmpty(template.TemplateFrom)) ? template.TemplateFrom : defaultSender;
        }


        /// <summary>
        /// Attaches the meta files of the object that the message body shows as inline images and
        /// points the body at them.
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="objectId">Object ID</param>
        /// <param name="objectType">Object type</param>
        /// <param name="category">Meta file group name</param>
        public static void ResolveMetaFileImages(EmailMessage message, int objectId, string objectType, string category)
        {
            MetaFileInfoProvider.ResolveMetaFileImages(message, objectId, objectType, category);
        }
    }
}

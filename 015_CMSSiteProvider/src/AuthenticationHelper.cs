using CMS.DataEngine;
using CMS.EmailEngine;
using CMS.SettingsProvider;

namespace CMS.SiteProvider
{
    /// <summary>
    /// Password policy of the sites.
    /// </summary>
    public static class AuthenticationHelper
    {
        /// <summary>
        /// True when the user of the request is signed in (not the public user).
        /// </summary>
        public static bool IsAuthenticated()
        {
            return !CMS.CMSHelper.CMSContext.CurrentUser.IsPublic();
        }


        private static readonly System.Collections.Generic.HashSet<int> mKickedUsers = new System.Collections.Generic.HashSet<int>();


        /// <summary>
        /// Marks the user as kicked out.
        /// </summary>
        public static void AddUserToKicked(int userId)
        {
            lock (mKickedUsers)
            {
                mKickedUsers.Add(userId);
            }
        }


        /// <summary>
        /// Removes the kicked-out mark of the user.
        /// </summary>
        public static void RemoveUserFromKicked(int userId)
        {
            lock (mKickedUsers)
            {
                mKickedUsers.Remove(userId);
            }
        }


        /// <summary>
        /// Whether passwords expire on the site (setting CMSPolicyEnablePasswordExpiration) and
        /// after how many days (CMSPolicyPasswordExpirationPeriod, above 0); days is 0 when they don't.
        /// </summary>
        public static bool IsPasswordExpirationEnabled(string siteName, out int days)
        {
            days = 0;
            if (!SettingsKeyProvider.GetBoolValue(siteName + ".CMSPolicyEnablePasswordExpiration"))
            {
                return false;
            }
            days = SettingsKeyProvider.GetIntValue(siteName + ".CMSPolicyPasswordExpirationPeriod");
            if (days <= 0)
            {
                days = 0;
                return false;
            }
            return true;
        }


        /// <summary>
        /// Mails the password to the user by the e-mail template of the site (macros {%UserName%},
        /// {%Password%} and those of the resolver); sent is true once the mail is handed over. Nothing is
        /// sent without a template or a recipient.
        /// </summary>
        /// <param name="user">User</param>
        /// <param name="password">Password to send</param>
        /// <param name="email">Recipient, empty for the user's e-mail</param>
        /// <param name="templateName">E-mail template name</param>
        /// <param name="siteName">Site name</param>
        /// <param name="sender">Sender, empty for the template's (else the setting CMSNoreplyEmailAddress)</param>
        /// <param name="resolver">Resolver of the template, null for a new one</param>
        /// <param name="sent">True when the mail was sent</param>
        public static void SendPassword(UserInfo user, string password, string email, string templateName, string siteName, string sender, MacroResolver resolver, out bool sent)
        {
            sent = false;
            EmailTemplateInfo template = EmailTemplateProvider.GetEmailTemplate(templateName, siteName);
            email = string.IsNullOrEmpty(email) ? user.Email : email;
            if ((template == null) || string.IsNullOrEmpty(email))
            {
                return;
            }
            resolver = (resolver ?? new MacroResolver()).CreateChild();
            resolver.SetNamedSourceData("UserName", user.UserName);
            resolver.SetNamedSourceData("Password", password);

            EmailMessage message = new EmailMessage();
            message.EmailFormat = EmailFormatEnum.Both;
            message.From = string.IsNullOrEmpty(sender) ? EmailHelper.GetSender(template, SettingsKeyProvider.GetStringValue(siteName + ".CMSNoreplyEmailAddress")) : sender;
            message.Recipients = email;
            message.CcRecipients = template.TemplateCc;
            message.BccRecipients = template.TemplateBcc;
            message.Subject = resolver.ResolveMacros(template.TemplateSubject);
            message.Body = resolver.ResolveMacros(template.TemplateText);
            message.PlainTextBody = resolver.ResolveMacros(template.TemplatePlainText);
            EmailSender.SendEmail(siteName, message, true);
            sent = true;
        }
    }
}

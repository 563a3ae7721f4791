using System;
using System.Data;

using CMS.DataEngine;

namespace CMS.EmailEngine
{
    /// <summary>
    /// E-mail template (table CMS_EmailTemplate, class cms.emailtemplate), global or of a site.
    /// </summary>
    [Serializable]
    public class EmailTemplateInfo : AbstractInfo<EmailTemplateInfo>
    {
        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(EmailTemplateProvider), EmailObjectType.EMAILTEMPLATE, "cms.emailtemplate", "EmailTemplateID", "EmailTemplateLastModified", "EmailTemplateGUID", "EmailTemplateName", "EmailTemplateDisplayName", null, "EmailTemplateSiteID", null, null);


        /// <summary>
        /// Creates an empty template.
        /// </summary>
        public EmailTemplateInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the template from a row of CMS_EmailTemplate.
        /// </summary>
        public EmailTemplateInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// Template ID.
        /// </summary>
        public virtual int TemplateID
        {
            get { return GetIntegerValue("EmailTemplateID", 0); }
            set { SetValue("EmailTemplateID", value); }
        }

        /// <summary>
        /// Code name.
        /// </summary>
        public virtual string TemplateName
        {
            get { return GetStringValue("EmailTemplateName", ""); }
            set { SetValue("EmailTemplateName", value); }
        }

        /// <summary>
        /// Site ID, 0 for a global template.
        /// </summary>
        public virtual int TemplateSiteID
        {
            get { return GetIntegerValue("EmailTemplateSiteID", 0); }
            set { SetValue("EmailTemplateSiteID", (value > 0) ? (object)value : null); }
        }

        /// <summary>
        /// Sender.
        /// </summary>
        public virtual string TemplateFrom
        {
            get { return GetStringValue("EmailTemplateFrom", ""); }
            set { SetValue("EmailTemplateFrom", value); }
        }

        /// <summary>
        /// Carbon copy recipients.
        /// </summary>
        public virtual string TemplateCc
        {
            get { return GetStringValue("EmailTemplateCc", ""); }
            set { SetValue("EmailTemplateCc", value); }
        }

        /// <summary>
        /// Blind carbon copy recipients.
        /// </summary>
        public virtual string TemplateBcc
        {
            get { return GetStringValue("EmailTemplateBcc", ""); }
            set { SetValue("EmailTemplateBcc", value); }
        }

        /// <summary>
        /// Subject (with macros).
        /// </summary>
        public virtual string TemplateSubject
        {
            get { return GetStringValue("EmailTemplateSubject", ""); }
            set { SetValue("EmailTemplateSubject", value); }
        }

        /// <summary>
        /// HTML text (with macros).
        /// </summary>
        public virtual string TemplateText
        {
            get { return GetStringValue("EmailTemplateText", ""); }
            set { SetValue("EmailTemplateText", value); }
        }

        /// <summary>
        /// Plain text (with macros).
        /// </summary>
        public virtual string TemplatePlainText
        {
            get { return GetStringValue("EmailTemplatePlainText", ""); }
            set { SetValue("EmailTemplatePlainText", value); }
        }
    }
}

using System;
using System.Data;

using CMS.DataEngine;

namespace CMS.Newsletter
{
    /// <summary>
    /// Newsletter e-mail template (table Newsletter_EmailTemplate, class newsletter.emailtemplate).
    /// </summary>
    [Serializable]
    public class EmailTemplate : AbstractInfo<EmailTemplate>
    {
        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(EmailTemplateProvider), "newsletter.emailtemplate", "newsletter.emailtemplate", "TemplateID", "TemplateLastModified", "TemplateGUID", "TemplateName", "TemplateDisplayName", null, "TemplateSiteID", null, null);


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public EmailTemplate()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the object from a row of its table.
        /// </summary>
        public EmailTemplate(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// Creates a copy of the data.
        /// </summary>
        public EmailTemplate(IDataClass sourceData)
            : base(TYPEINFO, sourceData, false)
        {
        }


        /// <summary>
        /// Copy of the template.
        /// </summary>
        public EmailTemplate Clone()
        {
            return new EmailTemplate(DataClass);
        }

        /// <summary>
        /// Template ID.
        /// </summary>
        public virtual int TemplateID
        {
            get { return GetIntegerValue("TemplateID", 0); }
            set { SetValue("TemplateID", value); }
        }

        /// <summary>
        /// Code name.
        /// </summary>
        public virtual string TemplateName
        {
            get { return GetStringValue("TemplateName", ""); }
            set { SetValue("TemplateName", value); }
        }

        /// <summary>
        /// Display name.
        /// </summary>
        public virtual string TemplateDisplayName
        {
            get { return GetStringValue("TemplateDisplayName", ""); }
            set { SetValue("TemplateDisplayName", value); }
        }

        /// <summary>
        /// Type: I issue, S subscription, U unsubscription, D double opt-in.
        /// </summary>
        public virtual string TemplateType
        {
            get { return GetStringValue("TemplateType", ""); }
            set { SetValue("TemplateType", value); }
        }

        /// <summary>
        /// Site ID.
        /// </summary>
        public virtual int TemplateSiteID
        {
            get { return GetIntegerValue("TemplateSiteID", 0); }
            set { SetValue("TemplateSiteID", value); }
        }

        /// <summary>
        /// GUID.
        /// </summary>
        public virtual Guid TemplateGUID
        {
            get { return GetGuidValue("TemplateGUID", Guid.Empty); }
            set { SetValue("TemplateGUID", value); }
        }

        /// <summary>
        /// Subject.
        /// </summary>
        public virtual string TemplateSubject
        {
            get { return GetStringValue("TemplateSubject", ""); }
            set { SetValue("TemplateSubject", value); }
        }

        /// <summary>
        /// Header (the HTML head).
        /// </summary>
        public virtual string TemplateHeader
        {
            get { return GetStringValue("TemplateHeader", ""); }
            set { SetValue("TemplateHeader", value); }
        }

        /// <summary>
        /// Body with the editable regions ($$name:width:height$$) and macros.
        /// </summary>
        public virtual string TemplateBody
        {
            get { return GetStringValue("TemplateBody", ""); }
            set { SetValue("TemplateBody", value); }
        }

        /// <summary>
        /// Footer.
        /// </summary>
        public virtual string TemplateFooter
        {
            get { return GetStringValue("TemplateFooter", ""); }
            set { SetValue("TemplateFooter", value); }
        }

        /// <summary>
        /// Style sheet.
        /// </summary>
        public virtual string TemplateStylesheetText
        {
            get { return GetStringValue("TemplateStylesheetText", ""); }
            set { SetValue("TemplateStylesheetText", value); }
        }

        /// <summary>
        /// Last change.
        /// </summary>
        public virtual DateTime TemplateLastModified
        {
            get { return GetDateTimeValue("TemplateLastModified", DateTime.MinValue); }
            set { SetValue("TemplateLastModified", (value == DateTime.MinValue) ? null : (object)value); }
        }
    }
}

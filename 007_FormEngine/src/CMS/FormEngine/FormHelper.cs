using System;
using System.Globalization;

namespace CMS.FormEngine
{
    /// <summary>
    /// Values of form fields.
    /// </summary>
    public static class FormHelper
    {
        /// <summary>
        /// Physical folder of the files uploaded with the form records of the site (~/App_Data/BizFormFiles/site/), ending with a separator.
        /// </summary>
        public static string GetBizFormFilesFolderPath(string siteName)
        {
            return CMS.IO.Path.EnsureEndBackslash(CMS.GlobalHelper.URLHelper.GetPhysicalPath("~/App_Data/BizFormFiles/" + siteName));
        }


        /// <summary>
        /// The date and time written in the current culture, rewritten in the database's form
        /// "yyyy-MM-dd HH:mm:ss" (which also orders correctly as text); the value itself when it is not a date.
        /// </summary>
        /// <param name="value">Date and time in the current culture</param>
        public static string GetDateTimeValueInDBCulture(string value)
        {
            DateTime date;
            if (DateTime.TryParse(value, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
            {
                return date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            return value;
        }


        /// <summary>
        /// Form definition of the alternative form's fields that differ from the original's (by their XML),
        /// or, with onlyDifferences false, of all of them; empty when none differ.
        /// </summary>
        /// <param name="originalDefinition">Definition of the original form</param>
        /// <param name="alternativeDefinition">Definition of the alternative form</param>
        /// <param name="onlyDifferences">Leave out the fields the original has as they are</param>
        public static string GetFormDefinitionDifference(string originalDefinition, string alternativeDefinition, bool onlyDifferences)
        {
            var original = new FormInfo(originalDefinition);
            var alternative = new FormInfo(alternativeDefinition);
            var doc = new System.Xml.XmlDocument();
            var difference = new FormInfo(null);
            foreach (FormFieldInfo field in alternative.ItemsList)
            {
                var originalField = original.GetFormField(field.Name);
                if (!onlyDifferences || (originalField == null) || (originalField.GetXmlNode(doc).OuterXml != field.GetXmlNode(doc).OuterXml))
                {
                    difference.ItemsList.Add(field);
                }
            }
            return (difference.ItemsList.Count == 0) ? "" : difference.GetXmlDefinition();
        }


        /// <summary>
        /// Definition of the original form with the fields of the difference put in place of (or after) the original's.
        /// </summary>
        public static string MergeFormDefinitions(string originalDefinition, string differenceDefinition)
        {
            var merged = new FormInfo(originalDefinition);
            foreach (FormFieldInfo field in new FormInfo(differenceDefinition).ItemsList)
            {
                int index = merged.ItemsList.IndexOf(merged.GetFormField(field.Name));
                if (index >= 0)
                {
                    merged.ItemsList[index] = field;
                }
                else
                {
                    merged.ItemsList.Add(field);
                }
            }
            return merged.GetXmlDefinition();
        }
    }
}

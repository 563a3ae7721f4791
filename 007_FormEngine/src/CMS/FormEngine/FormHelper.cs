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
    }
}

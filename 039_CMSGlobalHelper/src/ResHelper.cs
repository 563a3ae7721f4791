using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml.Linq;

namespace CMS.GlobalHelper
{
    /// <summary>
    /// Resource strings of the application, read from ~/CMSResources/CMS.resx, else from the database (SqlResourceManager).
    /// </summary>
    public static class ResHelper
    {
        private static Dictionary<string, string> mStrings;


        private static Dictionary<string, string> Strings
        {
            get
            {
                if (mStrings == null)
                {
                    var strings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    string path = URLHelper.GetPhysicalPath("~/CMSResources/CMS.resx");
                    if (File.Exists(path))
                    {
                        foreach (var data in XDocument.Load(path).Root.Elements("data"))
                        {
                            strings[(string)data.Attribute("name")] = (string)data.Element("value");
                        }
                    }
                    mStrings = strings;
                }
                return mStrings;
            }
        }


        /// <summary>
        /// Resource string of the key in the current UI culture (falling back to the default one), or the key itself if
        /// there is none.
        /// </summary>
        public static string GetString(string stringName)
        {
            return GetString(stringName, CMS.SiteProvider.CultureHelper.GetPreferredUICulture(), true);
        }


        /// <summary>
        /// Resource string of the key: that of CMS.resx, else the one saved in the database in the culture (or,
        /// with useDefault, in the default UI culture); the key itself if there is none.
        /// </summary>
        public static string GetString(string stringName, string culture, bool useDefault)
        {
            string value;
            if (Strings.TryGetValue(stringName, out value) || !CMS.DataEngine.ConnectionHelper.IsConnectionStringInitialized)
            {
                return value ?? stringName;
            }
            value = string.IsNullOrEmpty(culture) ? null : CMS.ResourceManager.SqlResourceManager.GetStringStrictly(stringName, culture);
            if ((value == null) && useDefault)
            {
                value = CMS.ResourceManager.SqlResourceManager.GetStringStrictly(stringName, CMS.SiteProvider.CultureHelper.DefaultUICultureCode);
            }
            return value ?? stringName;
        }


        /// <summary>
        /// The text with each {$key$} replaced by its resource string.
        /// </summary>
        public static string LocalizeString(string inputText)
        {
            return LocalizeString(inputText, null, false, true);
        }


        /// <summary>
        /// The text with each {$key$} replaced by the resource string of the key in the culture (the current UI culture
        /// when none is given), HTML-encoded when encode is true.
        /// </summary>
        /// <param name="inputText">Text to localize</param>
        /// <param name="culture">Culture code</param>
        /// <param name="encode">HTML-encode the resource strings</param>
        /// <param name="useDefault">Fall back to the default culture</param>
        public static string LocalizeString(string inputText, string culture, bool encode, bool useDefault)
        {
            if (string.IsNullOrEmpty(inputText) || !inputText.Contains("{$"))
            {
                return inputText;
            }

            string uiCulture = string.IsNullOrEmpty(culture) ? CMS.SiteProvider.CultureHelper.GetPreferredUICulture() : culture;
            return Regex.Replace(inputText, @"\{\$(.+?)\$\}", m =>
            {
                string value = GetString(m.Groups[1].Value.Trim(), uiCulture, useDefault);
                return encode ? HttpUtility.HtmlEncode(value) : value;
            });
        }
    


        /// <summary>
        /// Resource string of the key for the culture, or the default text when there is none.
        /// </summary>
        public static string GetAPIString(string stringName, string culture, string defaultValue)
        {
            string value;
            return Strings.TryGetValue(stringName, out value) ? value : defaultValue;
        }


        /// <summary>
        /// Resource string of the key, or the default text when there is none.
        /// </summary>
        public static string GetAPIString(string stringName, string defaultValue)
        {
            return GetAPIString(stringName, null, defaultValue);
        }


        /// <summary>
        /// The resource string in the culture, falling back to the default culture.
        /// </summary>
        public static string GetString(string stringName, string culture)
        {
            return GetString(stringName, culture, true);
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace CMS.GlobalHelper
{
    /// <summary>
    /// Resource strings of the application, read from ~/CMSResources/CMS.resx.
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
        /// Resource string of the key, or the key itself if there is none.
        /// </summary>
        public static string GetString(string stringName)
        {
            string value;
            return Strings.TryGetValue(stringName, out value) ? value : stringName;
        }
    }
}

using System;
using System.Text.RegularExpressions;

namespace CMS.Newsletter
{
    /// <summary>
    /// Makes the links of newsletter mails absolute.
    /// </summary>
    public static class LinkConverter
    {
        private static readonly Regex mLinkRegex = new Regex("((?:href|src|background)\\s*=\\s*)([\"'])([^\"']*)\\2", RegexOptions.IgnoreCase | RegexOptions.Compiled);


        /// <summary>
        /// The HTML with the relative URLs of its href, src and background attributes ("~/x", "/x", "x")
        /// made absolute against the base URL; URLs with a scheme, anchors and macros stay.
        /// </summary>
        /// <param name="html">HTML</param>
        /// <param name="baseUrl">Base URL (the application's URL)</param>
        public static string ConvertToAbsolute(string html, string baseUrl)
        {
            if (string.IsNullOrEmpty(html) || string.IsNullOrEmpty(baseUrl))
            {
                return html;
            }
            baseUrl = baseUrl.TrimEnd('/');
            return mLinkRegex.Replace(html, m =>
            {
                string url = m.Groups[3].Value;
                if ((url == "") || url.StartsWith("#") || url.StartsWith("{") || Regex.IsMatch(url, "^[a-zA-Z][a-zA-Z0-9+.-]*:"))
                {
                    return m.Value;
                }
                if (url.StartsWith("~/"))
                {
                    url = baseUrl + url.Substring(1);
                }
                else if (url.StartsWith("/"))
                {
                    Uri root;
                    url = Uri.TryCreate(baseUrl, UriKind.Absolute, out root) ? root.GetLeftPart(UriPartial.Authority) + url : baseUrl + url;
                }
                else
                {
                    url = baseUrl + "/" + url;
                }
                return m.Groups[1].Value + m.Groups[2].Value + url + m.Groups[2].Value;
            });
        }
    }
}

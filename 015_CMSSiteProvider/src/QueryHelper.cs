using CMS.Helpers;

namespace CMS.SiteProvider
{
    /// <summary>
    /// Query string of the current request.
    /// </summary>
    public static class QueryHelper
    {
        /// <summary>
        /// The query string values of the current request by name, read-only (the QueryString macro source,
        /// the same values the web services read).
        /// </summary>
        public static ServiceQueryHelper Instance
        {
            get { return ServiceQueryHelper.Instance; }
        }


        /// <summary>
        /// True if the query has the parameter.
        /// </summary>
        public static bool Contains(string name)
        {
            return System.Web.HttpContext.Current?.Request.QueryString[name] != null;
        }


        /// <summary>
        /// Value of the query parameter, or the default value.
        /// </summary>
        public static string GetString(string name, string defaultValue)
        {
            return System.Web.HttpContext.Current?.Request.QueryString[name] ?? defaultValue;
        }


        /// <summary>
        /// Integer value of the query parameter, or the default value (missing or not a number).
        /// </summary>
        public static int GetInteger(string name, int defaultValue)
        {
            return CMS.GlobalHelper.ValidationHelper.GetInteger(GetString(name, null), defaultValue);
        }


        /// <summary>
        /// Text value of the query parameter, or the default value.
        /// </summary>
        public static string GetText(string name, string defaultValue)
        {
            return GetString(name, defaultValue);
        }


        /// <summary>
        /// Query ("?name=value&amp;...&amp;hash=...") of the name and value pairs with their hash (HMAC-SHA256 keyed with the
        /// app setting CMSHashStringSalt; no hash while that is empty).
        /// </summary>
        public static string BuildQueryWithHash(params string[] nameValues)
        {
            var query = new System.Text.StringBuilder();
            for (int i = 0; i + 1 < nameValues.Length; i += 2)
            {
                query.Append((i == 0) ? "?" : "&").Append(System.Web.HttpUtility.UrlEncode(nameValues[i])).Append("=").Append(System.Web.HttpUtility.UrlEncode(nameValues[i + 1]));
            }
            string hash = SecurityHelper.GetConfirmationEmailHash(query.ToString(), System.DateTime.MinValue);
            return (hash == null) ? query.ToString() : query + ((query.Length == 0) ? "?" : "&") + "hash=" + hash;
        }
    }
}

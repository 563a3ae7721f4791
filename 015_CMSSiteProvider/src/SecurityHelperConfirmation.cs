using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

using CMS.GlobalHelper;

namespace CMS.SiteProvider
{
    public static partial class SecurityHelper
    {
        /// <summary>
        /// Hash of a confirmation e-mail's link: HMAC-SHA256 of the data and the time, keyed with the
        /// app setting CMSHashStringSalt; null while that setting is empty (nothing is signed).
        /// </summary>
        /// <param name="data">Data the link confirms</param>
        /// <param name="datetime">Time the link was made</param>
        public static string GetConfirmationEmailHash(string data, DateTime datetime)
        {
            string secret = SettingsHelper.AppSettings["CMSHashStringSalt"];
            if (string.IsNullOrEmpty(secret))
            {
                return null;
            }
            using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(secret)))
            {
                byte[] bytes = hmac.ComputeHash(Encoding.UTF8.GetBytes(data + "|" + datetime.ToString("s", CultureInfo.InvariantCulture)));
                return BitConverter.ToString(bytes).Replace("-", "").ToLowerInvariant();
            }
        }


        /// <summary>
        /// True if the hash is the confirmation hash of the data and the time.
        /// </summary>
        /// <param name="hash">Hash from the link</param>
        /// <param name="data">Data the link confirms</param>
        /// <param name="datetime">Time from the link</param>
        public static bool ValidateConfirmationEmailHash(string hash, string data, DateTime datetime)
        {
            string expected = GetConfirmationEmailHash(data, datetime);
            return (expected != null) && (hash != null) && FixedTimeEquals(expected, hash.ToLowerInvariant());
        }


        private static bool FixedTimeEquals(string a, string b)
        {
            int diff = a.Length ^ b.Length;
            for (int i = 0; i < Math.Min(a.Length, b.Length); i++)
            {
                diff |= a[i] ^ b[i];
            }
            return diff == 0;
        }
    }
}

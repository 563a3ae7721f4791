/*
 * Checks a request's Facebook authentication cookies by recomputing an MD5 signature over every
 * cookie whose name starts with the API key and an underscore, then comparing it with the cookie
 * named by the key itself. Validate builds the signature base through GetFacebookCookies and
 * compares the result with SignaturesEqual. GetSessionInfo runs Validate on the current request,
 * checks the expiry cookie, and only then reads the session values. The lowercased API key set in
 * the constructor is the prefix for every cookie lookup. The static RemoveFacebookCookies expires
 * the same set of names for any key passed in.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using CMS.EventLog;
using CMS.GlobalHelper;
using CMS.DataEngine;

namespace CMS.MembershipProvider
{
    /// <summary>
    /// Validation enum
    /// </summary>
    public enum FacebookValidationEnum
    {
        /// <summary>
        /// Validate returns this when there is no cookie collection or no signature cookie.
        /// GetSessionInfo also returns it when expiry is unparsable or past.
        /// </summary>
        UnknownState = 0,
        NoSignatureFound = 1,
        InvalidSignature = 2,
        ValidSignature = 3
    };

    /// <summary>
    /// Class FacebookSession.
    /// </summary>
    public class FacebookSession
    {
        private string apiKey;
        private string appSecret;


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="apiKey"></param>
        /// <param name="appSecret"></param>
        public FacebookSession(string apiKey, string appSecret)
        {
            // Lowercased so that both the signature lookup and the prefix match in
            // GetFacebookCookies use the lowercase key. A null key throws here.
            this.apiKey = apiKey.ToLower();
            this.appSecret = appSecret;
        }


        /// <summary>
        /// Validates HTTP cookies for existance of valid Facebook's authentication cookies.
        /// </summary>
        /// <param name="cookies"></param>
        /// <returns></returns>
        public FacebookValidationEnum Validate(HttpCookieCollection cookies)
        {
            FacebookValidationEnum state = FacebookValidationEnum.UnknownState;

            if (cookies != null)
            {
                // The cookie named exactly by the key holds the signature. If it is absent, the
                // state stays UnknownState.
                HttpCookie authSignature = cookies[this.apiKey];

                if (authSignature != null)
                {
                    // The list is sorted by suffix, so the base reads, for example,
                    // "expires=0session_key=abcss=xyuser=42" followed by the secret.
                    SortedList<string, string> cookieList = GetFacebookCookies(cookies);
                    StringBuilder sigBase = new StringBuilder();

                    foreach (KeyValuePair<string, string> g in cookieList)
                    {
                        sigBase.Append(g.Key + "=" + g.Value);
                    }

                    sigBase.Append(appSecret);
                    string hashValue = sigBase.ToString();
                    StringBuilder cookieSig = new StringBuilder();
                    MD5 md5 = MD5.Create();
                    byte[] data = md5.ComputeHash(Encoding.UTF8.GetBytes(hashValue));

                    // Each of the 16 hash bytes becomes two lowercase hex digits, giving a
                    // 32-character signature.
                    foreach (byte g in data)
                    {
                        cookieSig.AppendFormat("{0:x2}", g);
                    }

                    // Both sides are lowercased, so a signature cookie sent in uppercase hex still
                    // matches.
                    if (SignaturesEqual(cookieSig.ToString().ToLowerInvariant(), authSignature.Value.ToLowerInvariant()))
                    {
                        state = FacebookValidationEnum.ValidSignature;
                    }
                    else
                    {
                        state = FacebookValidationEnum.InvalidSignature;
                    }
                }
            }

            return state;
        }


        /// <summary>
        /// Compares two signature strings in time that does not depend on where they differ.
        /// </summary>
        private static bool SignaturesEqual(string expected, string actual)
        {
            // Unequal lengths make diff nonzero before the loop. For example, 32 ^ 31 = 63, so the
            // result is false even if every shared character matches.
            int diff = expected.Length ^ actual.Length;
            int length = Math.Min(expected.Length, actual.Length);

            for (int i = 0; i < length; i++)
            {
                // Every position is visited and the differences are OR-ed together, with no early
                // exit, so the loop's duration does not reveal the first mismatch.
                diff |= expected[i] ^ actual[i];
            }

            return diff == 0;
        }
        
        
        /// <summary>
        /// Gets user's facebook properties (is valid also returned)
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="sessionKey"></param>
        /// <param name="sessionSecret"></param>
        public FacebookValidationEnum GetSessionInfo(out string userId, out string sessionKey, out string sessionSecret)
        {
            userId = null;
            sessionKey = null;
            sessionSecret = null;
            FacebookValidationEnum state = FacebookValidationEnum.UnknownState;

            if ((HttpContext.Current != null) && (HttpContext.Current.Request.Cookies != null))
            {
                HttpCookieCollection cookies = HttpContext.Current.Request.Cookies;
                FacebookValidationEnum siteValidState = Validate(cookies);

                if (siteValidState != FacebookValidationEnum.ValidSignature)
                {
                    // Both InvalidSignature and UnknownState pass straight through, and the out
                    // values stay null.
                    return siteValidState;
                }

                int cookiesExpires;
                if (!int.TryParse(cookies[apiKey + "_expires"].Value, out cookiesExpires))
                {
                    return FacebookValidationEnum.UnknownState;
                }

                // Zero means the session does not expire
                if ((cookiesExpires != 0) && (cookiesExpires < (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds))
                {
                    // The expiry is Unix seconds. For example, a value of 1000 is compared against
                    // the seconds elapsed since 1970, and any smaller value ends the session here.
                    return FacebookValidationEnum.UnknownState;
                }

                // These values are read only after both the signature and expiry checks have
                // passed.
                sessionKey = cookies[apiKey + "_session_key"].Value;
                sessionSecret = cookies[apiKey + "_ss"].Value;
                userId = cookies[apiKey + "_user"].Value;
                state = FacebookValidationEnum.ValidSignature;
            }

            return state;
        }

        
        /// <summary>
        /// Removes all Facebook's session cookies
        /// </summary>
        /// <param name="apiKey"></param>
        public static void RemoveFacebookCookies(string apiKey)
        {
            // With no request cookies, nothing is removed.
            if (CookieHelper.RequestCookies != null)
            {
                // Create list of string to generate string names 
                string cookieName = null;
                // The empty suffix covers the signature cookie itself, which carries no
                // underscore.
                string[] list =
                    new string[]
                        {
                            "",
                            "_expires",
                            "_session_key",
                            "_ss",
                            "_user",
                        };

                // Create available cookies names and remove existing
                foreach (string suffix in list)
                {
                    cookieName = apiKey + suffix;

                    if (CookieHelper.RequestCookieExists(cookieName))
                    {
                        // Moving the expiration a century into the past makes the client discard
                        // the cookie.
                        CookieHelper.ChangeCookieExpiration(cookieName, DateTime.Now.AddYears(-100), false);
                    }
                }
            }
        }


        /// <summary>
        /// Gets all necessary Facebook's cookies from HTTP cookies
        /// </summary>
        /// <param name="cookies"></param>
        /// <returns></returns>
        private SortedList<string, string> GetFacebookCookies(HttpCookieCollection cookies)
        {
            SortedList<string, string> facebookSessionCookies = new SortedList<string, string>();
            var facebookApiKeyUnderscore = apiKey + "_";

            foreach (string cookieName in cookies)
            {
                // Names without the underscore, including the signature cookie, are left out, so
                // the signature never covers itself.
                if (cookieName.StartsWith(facebookApiKeyUnderscore))
                {
                    HttpCookie cookie = cookies[cookieName];
                    // The key is the name without its prefix, for example "user". If the same name
                    // appears twice, Add throws.
                    facebookSessionCookies.Add(cookie.Name.Substring(facebookApiKeyUnderscore.Length), cookie.Value);
                }
            }
            return facebookSessionCookies;
        }
    }
}

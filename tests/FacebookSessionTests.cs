/*
 * Builds sets of cookies signed the way Facebook Connect signs them and checks the FacebookSession
 * results. Cookies produces a valid set that the tests then tamper with. Validate reads the
 * cookies it is given directly, while GetSessionInfo reads them from the request of a temporary
 * HttpContext.Current. That context is built and torn down around each call.
 */
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web;

using CMS.MembershipProvider;

using Xunit;

namespace CMS.Tests
{
    public class FacebookSessionTests
    {
        /// <summary>
        /// This secret is shared by the cookie signer and every FacebookSession under test, so a
        /// valid signature only checks out with it.
        /// </summary>
        private const string Secret = "s3cret";

        // Cookies as Facebook Connect sets them for api key "abc": values under "abc_<name>" and
        // the signature in "abc", the MD5 of the sorted name=value pairs followed by the secret.
        private static HttpCookieCollection Cookies(string expires = "0")
        {
            var values = new[] { new[] { "user", "42" }, new[] { "ss", "sessionsecret" }, new[] { "expires", expires }, new[] { "session_key", "key-1" } };
            // Ordinal sorting by name gives the base
            // "expires=0session_key=key-1ss=sessionsecretuser=42s3cret" for the default expiry.
            var sigBase = string.Concat(values.OrderBy(v => v[0], System.StringComparer.Ordinal).Select(v => v[0] + "=" + v[1])) + Secret;
            var hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(sigBase));

            var cookies = new HttpCookieCollection();
            // This cookie is unrelated to the signed set, so it shows that cookies without the key
            // prefix are ignored.
            cookies.Add(new HttpCookie("other_app", "x"));
            foreach (var v in values)
            {
                cookies.Add(new HttpCookie("abc_" + v[0], v[1]));
            }
            // The signature is the lowercase two-digit hex of each MD5 byte.
            cookies.Add(new HttpCookie("abc", string.Concat(hash.Select(b => b.ToString("x2")))));
            return cookies;
        }

        private static FacebookValidationEnum GetSessionInfo(HttpCookieCollection cookies, out string userId, out string sessionKey, out string sessionSecret)
        {
            // GetSessionInfo takes no cookies as arguments, so they are supplied through a fresh
            // request in the current context.
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter()));
            try
            {
                foreach (string name in cookies)
                {
                    HttpContext.Current.Request.Cookies.Add(cookies[name]);
                }
                return new FacebookSession("ABC", Secret).GetSessionInfo(out userId, out sessionKey, out sessionSecret);
            }
            finally
            {
                // Clearing the context in finally keeps later tests from seeing this request, even
                // if the call throws.
                HttpContext.Current = null;
            }
        }

        [Fact]
        public void ValidCookiesGiveSessionInfo()
        {
            Assert.Equal(FacebookValidationEnum.ValidSignature, GetSessionInfo(Cookies(), out var userId, out var sessionKey, out var sessionSecret));
            Assert.Equal(new[] { "42", "key-1", "sessionsecret" }, new[] { userId, sessionKey, sessionSecret });
        }

        /// <summary>
        /// Cases in order: a changed value under a valid signature, a wrong hash, an empty
        /// signature, a missing signature cookie (UnknownState rather than invalid), and the
        /// signature's hex upper-cased, which still validates.
        /// </summary>
        [Theory]
        [InlineData("abc_user", "43", FacebookValidationEnum.InvalidSignature)]
        [InlineData("abc", "0123456789abcdef0123456789abcdef", FacebookValidationEnum.InvalidSignature)]
        [InlineData("abc", "", FacebookValidationEnum.InvalidSignature)]
        [InlineData("abc", null, FacebookValidationEnum.UnknownState)]
        [InlineData("ABC", "upper", FacebookValidationEnum.ValidSignature)]
        public void ValidateChecksSignature(string cookie, string value, FacebookValidationEnum expected)
        {
            var cookies = Cookies();
            if (value == null)
            {
                cookies.Remove(cookie);
            }
            else if (value == "upper")
            {
                cookies[cookie].Value = cookies[cookie].Value.ToUpperInvariant();
            }
            else
            {
                cookies[cookie].Value = value;
            }

            Assert.Equal(expected, new FacebookSession("abc", Secret).Validate(cookies));
        }

        /// <summary>
        /// "never" is not a number, and "1" lies in the past, while the default "0" passes in
        /// ValidCookiesGiveSessionInfo; both cases give UnknownState and no user ID.
        /// </summary>
        [Theory]
        [InlineData("never")]
        [InlineData("1")]
        public void NonNumericOrPastExpiryGivesNoSession(string expires)
        {
            Assert.Equal(FacebookValidationEnum.UnknownState, GetSessionInfo(Cookies(expires), out var userId, out _, out _));
            Assert.Null(userId);
        }
    }
}

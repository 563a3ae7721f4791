using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

using CMS.GlobalHelper;

namespace CMS.MacroEngine
{
    /// <summary>
    /// Signature of a macro: "|(user)name|(hash)H", where H is the HMAC-SHA256 of the expression (without the signature, trimmed) and the lowered user name,
    /// keyed with the installation's secret, the app setting CMSHashStringSalt. Without the setting nothing can be signed and no signature is valid.
    /// </summary>
    public static class MacroSecurityProcessor
    {
        /// <summary>
        /// App setting holding the installation's secret key of the signatures.
        /// </summary>
        public const string SECRET_SETTING = "CMSHashStringSalt";

        private static readonly Regex mSecurityParamRegex = new Regex(@"\|\((user|hash)\)((?:(?!\|\().)*)", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Compiled);


        /// <summary>
        /// True if the expression carries a user and a hash that match its text.
        /// </summary>
        public static bool CheckMacroIntegrity(string expression)
        {
            string user, hash;
            string pure = GetSecurityParams(expression, out user, out hash);
            if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(hash) || (GetSecret() == null))
            {
                return false;
            }

            byte[] expected = Encoding.ASCII.GetBytes(GetHash(pure, user));
            byte[] given = Encoding.ASCII.GetBytes(hash.ToLowerInvariant());
            int diff = expected.Length ^ given.Length;
            for (int i = 0; i < Math.Min(expected.Length, given.Length); i++)
            {
                diff |= expected[i] ^ given[i];
            }
            return diff == 0;
        }


        /// <summary>
        /// Returns the expression without its "|(user)..." and "|(hash)..." parameters, which go to securityParams.
        /// </summary>
        public static string RemoveMacroSecurityParams(string expression, out string securityParams)
        {
            securityParams = "";
            if (string.IsNullOrEmpty(expression))
            {
                return expression;
            }

            var removed = new StringBuilder();
            string result = mSecurityParamRegex.Replace(expression, m =>
            {
                removed.Append(m.Value);
                return "";
            });
            securityParams = removed.ToString();
            return result;
        }


        /// <summary>
        /// Signs the whole macro ({%...%} or {?...?}) for the user named in securityParams: the hash is computed for the macro's current expression.
        /// </summary>
        /// <exception cref="InvalidOperationException">When the installation has no secret</exception>
        public static string AddSecurityParameters(string macro, string securityParams)
        {
            string user, hash;
            GetSecurityParams(securityParams, out user, out hash);
            if (string.IsNullOrEmpty(user) || (macro == null) || (macro.Length < 4))
            {
                return macro;
            }

            string type = macro.Substring(1, 1);
            string ignored;
            string inner = RemoveMacroSecurityParams(macro.Substring(2, macro.Length - 4), out ignored);
            return "{" + type + inner + "|(user)" + user + "|(hash)" + GetHash(inner.Trim(), user) + type + "}";
        }


        /// <summary>
        /// Returns the expression without its signature (trimmed) and gives the signing user and the hash, null when missing.
        /// </summary>
        internal static string GetSecurityParams(string expression, out string user, out string hash)
        {
            user = null;
            hash = null;
            if (string.IsNullOrEmpty(expression))
            {
                return expression;
            }

            foreach (Match m in mSecurityParamRegex.Matches(expression))
            {
                if (m.Groups[1].Value.Equals("user", StringComparison.OrdinalIgnoreCase))
                {
                    user = m.Groups[2].Value.Trim();
                }
                else
                {
                    hash = m.Groups[2].Value.Trim();
                }
            }

            string securityParams;
            return RemoveMacroSecurityParams(expression, out securityParams).Trim();
        }


        private static string GetSecret()
        {
            string secret = SettingsHelper.AppSettings[SECRET_SETTING];
            return string.IsNullOrEmpty(secret) ? null : secret;
        }


        private static string GetHash(string expression, string user)
        {
            string secret = GetSecret();
            if (secret == null)
            {
                throw new InvalidOperationException("[MacroSecurityProcessor]: The app setting " + SECRET_SETTING + " is not set, macros can't be signed.");
            }

            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(secret)))
            {
                byte[] bytes = hmac.ComputeHash(Encoding.UTF8.GetBytes(expression + "|" + user.ToLowerInvariant()));
                var sb = new StringBuilder(bytes.Length * 2);
                foreach (byte b in bytes)
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }
    }
}

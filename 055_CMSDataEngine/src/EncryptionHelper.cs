using System;
using System.Security.Cryptography;
using System.Text;

using CMS.GlobalHelper;

namespace CMS.DataEngine
{
    /// <summary>
    /// Symmetric encryption of short texts (AES-256, a fresh IV per text, Base64 output). The key is the
    /// SHA-256 of the app setting CMSEncryptionKey; while that is empty, a random key made at the
    /// application's start is used, so the texts can then be decrypted only by the same run of the
    /// application (enough for session values).
    /// </summary>
    public static class EncryptionHelper
    {
        private static byte[] mKey;


        private static byte[] Key
        {
            get
            {
                if (mKey == null)
                {
                    string secret = SettingsHelper.AppSettings["CMSEncryptionKey"];
                    byte[] key;
                    if (string.IsNullOrEmpty(secret))
                    {
                        key = new byte[32];
                        using (var rng = RandomNumberGenerator.Create())
                        {
                            rng.GetBytes(key);
                        }
                    }
                    else
                    {
                        using (var sha = SHA256.Create())
                        {
                            key = sha.ComputeHash(Encoding.UTF8.GetBytes(secret));
                        }
                    }
                    mKey = key;
                }
                return mKey;
            }
        }


        /// <summary>
        /// The text encrypted (Base64); an empty string for null or empty text.
        /// </summary>
        public static string EncryptData(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return "";
            }

            using (var aes = Aes.Create())
            {
                aes.Key = Key;
                aes.GenerateIV();
                byte[] plain = Encoding.UTF8.GetBytes(text);
                using (var encryptor = aes.CreateEncryptor())
                {
                    byte[] cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                    byte[] result = new byte[aes.IV.Length + cipher.Length];
                    Buffer.BlockCopy(aes.IV, 0, result, 0, aes.IV.Length);
                    Buffer.BlockCopy(cipher, 0, result, aes.IV.Length, cipher.Length);
                    return Convert.ToBase64String(result);
                }
            }
        }


        /// <summary>
        /// The text decrypted; an empty string for empty input or input that was not encrypted with this key.
        /// </summary>
        public static string DecryptData(string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                return "";
            }

            try
            {
                byte[] input = Convert.FromBase64String(data);
                using (var aes = Aes.Create())
                {
                    int ivLength = aes.BlockSize / 8;
                    if (input.Length <= ivLength)
                    {
                        return "";
                    }

                    byte[] iv = new byte[ivLength];
                    Buffer.BlockCopy(input, 0, iv, 0, ivLength);
                    aes.Key = Key;
                    aes.IV = iv;
                    using (var decryptor = aes.CreateDecryptor())
                    {
                        return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(input, ivLength, input.Length - ivLength));
                    }
                }
            }
            catch (FormatException)
            {
                return "";
            }
            catch (CryptographicException)
            {
                return "";
            }
        }
    }
}

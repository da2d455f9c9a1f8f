using System;
using System.Security.Cryptography;
using System.Text;

namespace WAIASApplicationLibrary
{
    /// <summary>
    /// The encoding of encrypted XML files (custom-event files): AES-256-CBC, key derived from the
    /// key text and the salt (PBKDF2), the salt's 16 characters as IV, written as Base64.
    /// </summary>
    public static class WAIASXMLHelper
    {
        public static string EncryptStrings(string data, string key, string salt)
        {
            using (Aes aes = CreateAes(key, salt))
            using (ICryptoTransform enc = aes.CreateEncryptor())
            {
                byte[] plain = Encoding.UTF8.GetBytes(data);
                return Convert.ToBase64String(enc.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        public static string DecryptString(string data, string key, string salt)
        {
            using (Aes aes = CreateAes(key, salt))
            using (ICryptoTransform dec = aes.CreateDecryptor())
            {
                byte[] cipher = Convert.FromBase64String(data);
                return Encoding.UTF8.GetString(dec.TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }

        private static Aes CreateAes(string key, string salt)
        {
            byte[] saltBytes = Encoding.UTF8.GetBytes(salt);
            Aes aes = Aes.Create();
            using (Rfc2898DeriveBytes kdf = new Rfc2898DeriveBytes(key, saltBytes, 1000))
            {
                aes.Key = kdf.GetBytes(32);
            }
            aes.IV = saltBytes;
            return aes;
        }
    }
}

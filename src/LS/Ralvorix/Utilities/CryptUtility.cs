using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Ralvorix.Utilities
{
    /// <summary>
    /// Encrypts a secret for a form field so that it does not travel in plain text: AES with a
    /// key derived (PBKDF2) from a per-server key and the session's salt.
    /// </summary>
    public class CryptUtility
    {
        public string Encrypt(string text, string key, string salt)
        {
            using (var derive = new Rfc2898DeriveBytes(key ?? "", Encoding.UTF8.GetBytes((salt ?? "").PadRight(8, '.')), 1000))
            using (Aes aes = Aes.Create())
            {
                aes.Key = derive.GetBytes(32);
                aes.IV = derive.GetBytes(16);
                using (var output = new MemoryStream())
                {
                    using (var crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        byte[] bytes = Encoding.UTF8.GetBytes(text ?? "");
                        crypto.Write(bytes, 0, bytes.Length);
                    }
                    return Convert.ToBase64String(output.ToArray());
                }
            }
        }

        public string Decrypt(string text, string key, string salt)
        {
            using (var derive = new Rfc2898DeriveBytes(key ?? "", Encoding.UTF8.GetBytes((salt ?? "").PadRight(8, '.')), 1000))
            using (Aes aes = Aes.Create())
            {
                aes.Key = derive.GetBytes(32);
                aes.IV = derive.GetBytes(16);
                using (var input = new MemoryStream(Convert.FromBase64String(text ?? "")))
                using (var crypto = new CryptoStream(input, aes.CreateDecryptor(), CryptoStreamMode.Read))
                using (var reader = new StreamReader(crypto, Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}

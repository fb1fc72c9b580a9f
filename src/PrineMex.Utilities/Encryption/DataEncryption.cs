using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace PrineMex.Utilities.Encryption
{
    /// <summary>
    /// AES-256 (CBC, PKCS7) with a fresh IV in front of every result. The key is the one given, or without one the
    /// build's own key (SHA-256 of this class's full name), so what one install encrypts another of this build can
    /// read. Text goes in and out as UTF-8 / Base64.
    /// </summary>
    public class DataEncryption : IDataEncryption, IDisposable
    {
        private readonly Aes _aes;

        public DataEncryption()
            : this(DefaultKey())
        {
        }

        /// <summary>A 16, 24 or 32 byte key.</summary>
        public DataEncryption(byte[] key)
        {
            _aes = Aes.Create();
            _aes.Mode = CipherMode.CBC;
            _aes.Padding = PaddingMode.PKCS7;
            _aes.Key = key ?? throw new ArgumentNullException(nameof(key));
        }

        public byte[] Encrypt(byte[] data)
        {
            _aes.GenerateIV();
            using (var encryptor = _aes.CreateEncryptor())
            {
                var cipher = encryptor.TransformFinalBlock(data ?? new byte[0], 0, data?.Length ?? 0);
                return _aes.IV.Concat(cipher).ToArray();
            }
        }

        /// <summary>Throws CryptographicException when the data was not encrypted with this key.</summary>
        public byte[] Decrypt(byte[] data)
        {
            if (data == null || data.Length < 16)
                throw new CryptographicException("The data is too short to hold an IV.");
            using (var decryptor = _aes.CreateDecryptor(_aes.Key, data.Take(16).ToArray()))
                return decryptor.TransformFinalBlock(data, 16, data.Length - 16);
        }

        public string Encrypt(string text)
        {
            return Convert.ToBase64String(Encrypt(Encoding.UTF8.GetBytes(text ?? string.Empty)));
        }

        public string Decrypt(string text)
        {
            return Encoding.UTF8.GetString(Decrypt(Convert.FromBase64String(text ?? string.Empty)));
        }

        public void Dispose()
        {
            _aes.Dispose();
        }

        private static byte[] DefaultKey()
        {
            using (var sha = SHA256.Create())
                return sha.ComputeHash(Encoding.UTF8.GetBytes(typeof(DataEncryption).FullName));
        }
    }
}

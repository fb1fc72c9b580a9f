using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace PrineMex.Utilities.Encryption
{
    /// <summary>
    /// Encodes stored passwords with XTEA (64-bit blocks, 128-bit key, 32 rounds) in CBC mode with
    /// PKCS7 padding and a random IV in front; the result is Base64. The static key is the build's
    /// own (from this class's full name), so every install of the build can read what another
    /// wrote with it.
    /// </summary>
    public class XTeaEncryption : IPasswordEncoder
    {
        private const uint Delta = 0x9E3779B9;
        private readonly uint[] _key;

        /// <param name="useStaticKey">Must be true: the encoder then uses the static key.</param>
        public XTeaEncryption(bool useStaticKey)
            : this(useStaticKey ? StaticKey() : throw new ArgumentException("Give the key to use.", nameof(useStaticKey)))
        {
        }

        /// <summary>A 16-byte key.</summary>
        public XTeaEncryption(byte[] key)
        {
            if (key == null || key.Length != 16)
                throw new ArgumentException("XTEA needs a 16-byte key.", nameof(key));
            _key = Enumerable.Range(0, 4).Select(i => BitConverter.ToUInt32(key, i * 4)).ToArray();
            KeyHash = ComputeKeyHash(key);
        }

        /// <summary>A number identifying the key (the first four bytes of its SHA-256).</summary>
        public int KeyHash { get; }

        public string EncodePassword(string password)
        {
            var data = Encoding.UTF8.GetBytes(password ?? string.Empty);
            int pad = 8 - data.Length % 8;
            var plain = data.Concat(Enumerable.Repeat((byte)pad, pad)).ToArray();
            var iv = new byte[8];
            using (var random = RandomNumberGenerator.Create())
                random.GetBytes(iv);
            var output = new byte[8 + plain.Length];
            Buffer.BlockCopy(iv, 0, output, 0, 8);
            ulong previous = BitConverter.ToUInt64(iv, 0);
            for (int i = 0; i < plain.Length; i += 8)
            {
                ulong block = EncryptBlock(BitConverter.ToUInt64(plain, i) ^ previous);
                Buffer.BlockCopy(BitConverter.GetBytes(block), 0, output, 8 + i, 8);
                previous = block;
            }
            return Convert.ToBase64String(output);
        }

        /// <summary>
        /// The password, or empty text when it was stored under another key (keyHash given and
        /// not this key's) or when there is none. A value stored without a key hash is under the
        /// static key (as the web console stores it until a service start re-encodes it).
        /// </summary>
        public string DecodePassword(string encodedPassword, int? keyHash = null)
        {
            if (string.IsNullOrEmpty(encodedPassword) || (keyHash.HasValue && keyHash.Value != KeyHash))
                return string.Empty;
            if (!keyHash.HasValue && KeyHash != StaticKeyHash)
                return new XTeaEncryption(true).DecodePassword(encodedPassword);
            var input = Convert.FromBase64String(encodedPassword);
            if (input.Length < 16 || input.Length % 8 != 0)
                throw new CryptographicException("The value is no encoded password.");
            var plain = new byte[input.Length - 8];
            ulong previous = BitConverter.ToUInt64(input, 0);
            for (int i = 8; i < input.Length; i += 8)
            {
                ulong block = BitConverter.ToUInt64(input, i);
                Buffer.BlockCopy(BitConverter.GetBytes(DecryptBlock(block) ^ previous), 0, plain, i - 8, 8);
                previous = block;
            }
            int pad = plain[plain.Length - 1];
            if (pad < 1 || pad > 8)
                throw new CryptographicException("The value is no encoded password.");
            return Encoding.UTF8.GetString(plain, 0, plain.Length - pad);
        }

        private ulong EncryptBlock(ulong block)
        {
            uint v0 = (uint)block, v1 = (uint)(block >> 32), sum = 0;
            for (int i = 0; i < 32; i++)
            {
                v0 += (((v1 << 4) ^ (v1 >> 5)) + v1) ^ (sum + _key[sum & 3]);
                sum += Delta;
                v1 += (((v0 << 4) ^ (v0 >> 5)) + v0) ^ (sum + _key[(sum >> 11) & 3]);
            }
            return v0 | ((ulong)v1 << 32);
        }

        private ulong DecryptBlock(ulong block)
        {
            uint v0 = (uint)block, v1 = (uint)(block >> 32), sum = unchecked(Delta * 32);
            for (int i = 0; i < 32; i++)
            {
                v1 -= (((v0 << 4) ^ (v0 >> 5)) + v0) ^ (sum + _key[(sum >> 11) & 3]);
                sum -= Delta;
                v0 -= (((v1 << 4) ^ (v1 >> 5)) + v1) ^ (sum + _key[sum & 3]);
            }
            return v0 | ((ulong)v1 << 32);
        }

        private static readonly int StaticKeyHash = ComputeKeyHash(StaticKey());

        private static byte[] StaticKey()
        {
            using (var sha = SHA256.Create())
                return sha.ComputeHash(Encoding.UTF8.GetBytes(typeof(XTeaEncryption).FullName)).Take(16).ToArray();
        }

        private static int ComputeKeyHash(byte[] key)
        {
            using (var sha = SHA256.Create())
                return BitConverter.ToInt32(sha.ComputeHash(key), 0);
        }
    }
}

// Part of the SnmpSharpNet stand-in (SnmpSharpNet, not served): the SNMPv3 user-based security model, i.e. key
// localization and HMAC-96 (RFC 3414), DES-CBC (RFC 3414), AES-CFB (RFC 3826, longer keys extended as net-snmp does)
// and Triple-DES (draft-reeder-snmpv3-usm-3desede).
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace SnmpSharpNet
{
    internal static class Usm
    {
        private static long _salt = new Random().Next();

        internal static HashAlgorithm Hash(AuthenticationDigests digest)
        {
            return digest == AuthenticationDigests.SHA1 ? (HashAlgorithm)SHA1.Create() : MD5.Create();
        }

        /// <summary>Ku = H(password repeated to 1 MB); Kul = H(Ku | engineID | Ku).</summary>
        internal static byte[] LocalizedKey(AuthenticationDigests digest, string password, byte[] engineId)
        {
            return digest == AuthenticationDigests.None ? new byte[0] : Localize(digest, PasswordToKey(digest, Encoding.UTF8.GetBytes(password ?? string.Empty)), engineId);
        }

        private static byte[] PasswordToKey(AuthenticationDigests digest, byte[] password)
        {
            if (password.Length == 0)
                throw new ArgumentException("The SNMPv3 secret is empty.");
            var expanded = new byte[1048576];
            for (var i = 0; i < expanded.Length; i++)
                expanded[i] = password[i % password.Length];
            using (var hash = Hash(digest))
                return hash.ComputeHash(expanded);
        }

        private static byte[] Localize(AuthenticationDigests digest, byte[] key, byte[] engineId)
        {
            using (var hash = Hash(digest))
                return hash.ComputeHash(key.Concat(engineId).Concat(key).ToArray());
        }

        internal static byte[] PrivacyKey(AuthenticationDigests digest, PrivacyProtocols privacy, string password, byte[] engineId)
        {
            if (privacy == PrivacyProtocols.None)
                return new byte[0];
            var key = LocalizedKey(digest, password, engineId);
            var needed = privacy == PrivacyProtocols.AES192 ? 24 : privacy == PrivacyProtocols.AES256 || privacy == PrivacyProtocols.TripleDES ? 32 : 16;
            while (key.Length < needed)
            {
                byte[] more;
                if (privacy == PrivacyProtocols.TripleDES)
                    more = Localize(digest, PasswordToKey(digest, key), engineId);
                else
                    using (var hash = Hash(digest))
                        more = hash.ComputeHash(key);
                key = key.Concat(more).ToArray();
            }
            return key.Take(needed).ToArray();
        }

        /// <summary>The first 12 bytes of HMAC-MD5 or HMAC-SHA1 over the whole message.</summary>
        internal static byte[] Authenticate(AuthenticationDigests digest, byte[] key, byte[] message)
        {
            using (var hmac = digest == AuthenticationDigests.SHA1 ? (HMAC)new HMACSHA1(key) : new HMACMD5(key))
                return hmac.ComputeHash(message).Take(12).ToArray();
        }

        /// <summary>Encrypts the scoped PDU; salt receives the privacy parameters to send with it.</summary>
        internal static byte[] Encrypt(PrivacyProtocols privacy, byte[] key, int engineBoots, int engineTime, byte[] data, out byte[] salt)
        {
            var counter = Interlocked.Increment(ref _salt);
            if (privacy == PrivacyProtocols.DES || privacy == PrivacyProtocols.TripleDES)
            {
                salt = BigEndian(engineBoots).Concat(BigEndian((int)counter)).ToArray();
                var padded = new byte[(data.Length + 7) / 8 * 8];
                Buffer.BlockCopy(data, 0, padded, 0, data.Length);
                using (var cipher = DesCipher(privacy, key, salt))
                using (var encryptor = cipher.CreateEncryptor())
                    return encryptor.TransformFinalBlock(padded, 0, padded.Length);
            }
            salt = BitConverter.GetBytes(counter).Reverse().ToArray();
            return AesCfb(key, AesIv(engineBoots, engineTime, salt), data);
        }

        internal static byte[] Decrypt(PrivacyProtocols privacy, byte[] key, int engineBoots, int engineTime, byte[] salt, byte[] data)
        {
            if (salt.Length != 8)
                throw new FormatException("Bad SNMPv3 privacy parameters.");
            if (privacy == PrivacyProtocols.DES || privacy == PrivacyProtocols.TripleDES)
            {
                if (data.Length % 8 != 0)
                    throw new FormatException("Bad SNMPv3 encrypted PDU length.");
                using (var cipher = DesCipher(privacy, key, salt))
                using (var decryptor = cipher.CreateDecryptor())
                    return decryptor.TransformFinalBlock(data, 0, data.Length);
            }
            return AesCfb(key, AesIv(engineBoots, engineTime, salt), data, false);
        }

        /// <summary>DES: key bytes 0-7, pre-IV bytes 8-15; Triple-DES: key bytes 0-23, pre-IV bytes 24-31; IV = pre-IV xor salt.</summary>
        private static SymmetricAlgorithm DesCipher(PrivacyProtocols privacy, byte[] key, byte[] salt)
        {
            var keyLength = privacy == PrivacyProtocols.DES ? 8 : 24;
            SymmetricAlgorithm cipher = privacy == PrivacyProtocols.DES ? (SymmetricAlgorithm)DES.Create() : TripleDES.Create();
            cipher.Mode = CipherMode.CBC;
            cipher.Padding = PaddingMode.None;
            cipher.Key = key.Take(keyLength).ToArray();
            cipher.IV = key.Skip(keyLength).Take(8).Select((b, i) => (byte)(b ^ salt[i])).ToArray();
            return cipher;
        }

        private static byte[] AesIv(int engineBoots, int engineTime, byte[] salt)
        {
            return BigEndian(engineBoots).Concat(BigEndian(engineTime)).Concat(salt).ToArray();
        }

        /// <summary>AES in 128-bit cipher feedback mode, without padding.</summary>
        private static byte[] AesCfb(byte[] key, byte[] iv, byte[] data, bool encrypt = true)
        {
            var output = new byte[data.Length];
            using (var aes = Aes.Create())
            {
                aes.Mode = CipherMode.ECB;
                aes.Padding = PaddingMode.None;
                aes.Key = key;
                using (var block = aes.CreateEncryptor())
                {
                    var feedback = (byte[])iv.Clone();
                    var stream = new byte[16];
                    for (var offset = 0; offset < data.Length; offset += 16)
                    {
                        block.TransformBlock(feedback, 0, 16, stream, 0);
                        var count = Math.Min(16, data.Length - offset);
                        for (var i = 0; i < count; i++)
                            output[offset + i] = (byte)(data[offset + i] ^ stream[i]);
                        Buffer.BlockCopy(encrypt ? output : data, offset, feedback, 0, count);
                    }
                }
            }
            return output;
        }

        private static byte[] BigEndian(int value)
        {
            return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        }
    }
}

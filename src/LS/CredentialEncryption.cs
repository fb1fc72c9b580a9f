using System;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace LS
{
    /// <summary>
    /// The key the scanning servers encrypt stored credentials with, known by its hash: the hash
    /// each scanning service records in tsysASServers.EncryptionKeyHash when it starts. Values
    /// stored with another key's hash (e.g. a share password) have to be entered again.
    /// </summary>
    public class CredentialEncryption
    {
        public CredentialEncryption()
        {
            object hash = DB.ExecuteScalar("SELECT TOP 1 EncryptionKeyHash FROM tsysASServers WHERE EncryptionKeyHash IS NOT NULL ORDER BY Servicelastpolled DESC");
            credentialEncryptionHash = hash == null || hash == DBNull.Value ? 0 : Convert.ToInt32(hash, CultureInfo.InvariantCulture);
        }

        public int credentialEncryptionHash;

        /// <summary>
        /// The secret as the console stores it (with no key hash): encoded with the static key the scanning service
        /// reads such values with and re-encodes with its own key when it starts (the service's XTeaEncryption: XTEA,
        /// 32 rounds, CBC with PKCS7 padding and a random IV in front, Base64).
        /// </summary>
        public static string EncodeWithStaticKey(string value)
        {
            uint[] key;
            using (var sha = SHA256.Create())
            {
                byte[] bytes = sha.ComputeHash(Encoding.UTF8.GetBytes("PrineMex.Utilities.Encryption.XTeaEncryption"));
                key = Enumerable.Range(0, 4).Select(i => BitConverter.ToUInt32(bytes, i * 4)).ToArray();
            }
            byte[] data = Encoding.UTF8.GetBytes(value ?? string.Empty);
            int pad = 8 - data.Length % 8;
            byte[] plain = data.Concat(Enumerable.Repeat((byte)pad, pad)).ToArray();
            var output = new byte[8 + plain.Length];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(output, 0, 8);
            }
            ulong previous = BitConverter.ToUInt64(output, 0);
            for (int i = 0; i < plain.Length; i += 8)
            {
                ulong block = BitConverter.ToUInt64(plain, i) ^ previous;
                uint v0 = (uint)block, v1 = (uint)(block >> 32), sum = 0;
                for (int round = 0; round < 32; round++)
                {
                    v0 += (((v1 << 4) ^ (v1 >> 5)) + v1) ^ (sum + key[sum & 3]);
                    sum += 0x9E3779B9;
                    v1 += (((v0 << 4) ^ (v0 >> 5)) + v0) ^ (sum + key[(sum >> 11) & 3]);
                }
                previous = v0 | ((ulong)v1 << 32);
                Buffer.BlockCopy(BitConverter.GetBytes(previous), 0, output, 8 + i, 8);
            }
            return Convert.ToBase64String(output);
        }
    }
}

using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Web;
using PrineMex.Utilities.Encryption;

namespace LS
{
    /// <summary>
    /// The key the scanning servers encrypt stored credentials with, known by its hash: the hash
    /// each scanning service records in tsysASServers.EncryptionKeyHash when it starts. Values
    /// stored with another key's hash (e.g. a share password) have to be entered again.
    /// The key itself is the service's key file (appSetting CredentialKeyFile, relative to the
    /// site), used when it is the key of that hash.
    /// </summary>
    public class CredentialEncryption
    {
        private readonly XTeaEncryption _key;

        public CredentialEncryption()
        {
            object hash = DB.ExecuteScalar("SELECT TOP 1 EncryptionKeyHash FROM tsysASServers WHERE EncryptionKeyHash IS NOT NULL ORDER BY Servicelastpolled DESC");
            credentialEncryptionHash = hash == null || hash == DBNull.Value ? 0 : Convert.ToInt32(hash, CultureInfo.InvariantCulture);
            string file = ConfigurationManager.AppSettings["CredentialKeyFile"];
            if (!string.IsNullOrEmpty(file) && File.Exists(file = Path.Combine(HttpRuntime.AppDomainAppPath, file)))
            {
                var key = new XTeaEncryption(Convert.FromBase64String(File.ReadAllText(file).Trim()));
                _key = key.KeyHash == credentialEncryptionHash ? key : null;
            }
        }

        public int credentialEncryptionHash;

        /// <summary>
        /// The password as the scanning service reads it: under its key, with that key's hash;
        /// without the key under the static key and no hash, which the service re-encrypts when
        /// it starts.
        /// </summary>
        public string EncodePassword(string password, out int? keyHash)
        {
            keyHash = _key == null ? (int?)null : credentialEncryptionHash;
            return (_key ?? new XTeaEncryption(true)).EncodePassword(password);
        }

        /// <summary>
        /// A secret stored under the key of keyHash (none: the static key), as EncodePassword stores it now; empty when
        /// this console does not hold that key.
        /// </summary>
        public string Reencode(string encoded, int? keyHash)
        {
            int? newKeyHash;
            return EncodePassword((_key ?? new XTeaEncryption(true)).DecodePassword(encoded, keyHash), out newKeyHash);
        }
    }
}

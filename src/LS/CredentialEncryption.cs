using System;
using System.Globalization;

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
    }
}

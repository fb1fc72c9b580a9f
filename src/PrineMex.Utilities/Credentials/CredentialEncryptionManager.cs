using System;
using System.IO;
using System.Security.Cryptography;
using PrineMex.Utilities.Encryption;

namespace PrineMex.Utilities.Credentials
{
    /// <summary>
    /// The encoders of stored secrets. With file encryption on, credentials are encoded with the
    /// key in Key\Encryption.txt beside the service (Base64 of 16 bytes; created on first use, to
    /// be copied to every scanning server of the installation), known by its hash; with it off,
    /// they use the static key and have no hash.
    /// </summary>
    public class CredentialEncryptionManager : ICredentialEncryptionManager
    {
        public CredentialEncryptionManager(bool useFileEncryption)
            : this(useFileEncryption, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Key", "Encryption.txt"))
        {
        }

        public CredentialEncryptionManager(bool useFileEncryption, string keyFile)
        {
            StaticKeyEncryption = new XTeaEncryption(true);
            if (!useFileEncryption)
            {
                CredentialEncryption = StaticKeyEncryption;
                return;
            }

            var encoder = new XTeaEncryption(ReadOrCreateKey(keyFile));
            CredentialEncryption = encoder;
            CredentialEncryptionHash = encoder.KeyHash;
        }

        public IPasswordEncoder CredentialEncryption { get; }

        public int? CredentialEncryptionHash { get; }

        public IPasswordEncoder StaticKeyEncryption { get; }

        private static byte[] ReadOrCreateKey(string keyFile)
        {
            if (File.Exists(keyFile))
            {
                return Convert.FromBase64String(File.ReadAllText(keyFile).Trim());
            }

            var key = new byte[16];
            using (var random = RandomNumberGenerator.Create())
                random.GetBytes(key);
            Directory.CreateDirectory(Path.GetDirectoryName(keyFile));
            File.WriteAllText(keyFile, Convert.ToBase64String(key));
            return key;
        }
    }
}

using PrineMex.Utilities.Encryption;

namespace PrineMex.Utilities.Credentials
{
    /// <summary>
    /// The encoders for stored secrets: the credential key (with its hash, null when there is no
    /// such key) and the static key.
    /// </summary>
    public interface ICredentialEncryptionManager
    {
        IPasswordEncoder CredentialEncryption { get; }

        int? CredentialEncryptionHash { get; }

        IPasswordEncoder StaticKeyEncryption { get; }
    }
}

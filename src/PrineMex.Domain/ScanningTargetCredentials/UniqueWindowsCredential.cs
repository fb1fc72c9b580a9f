using PrineMex.Domain;

namespace PrineMex.Domain.ScanningTargetCredentials
{
    /// <summary>
    /// Entity mapped by UniqueWindowsCredentialMap.
    /// </summary>
    public class UniqueWindowsCredential
    {
        public int Id { get; set; }

        public string AssetUnique { get; set; }

        public int CredId { get; set; }

        public virtual SystemCredential Credential { get; set; }
    }
}

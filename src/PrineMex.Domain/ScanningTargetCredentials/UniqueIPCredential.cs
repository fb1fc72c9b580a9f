using PrineMex.Domain;

namespace PrineMex.Domain.ScanningTargetCredentials
{
    /// <summary>
    /// Entity mapped by UniqueIPCredentialMap.
    /// </summary>
    public class UniqueIPCredential
    {
        public int Id { get; set; }

        public int Priority { get; set; }

        public string IpAddress { get; set; }

        public int CredId { get; set; }

        public string CloudId { get; set; }

        public virtual SystemCredential Credential { get; set; }
    }
}

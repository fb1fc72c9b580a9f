using PrineMex.Domain;

namespace PrineMex.Domain.ScanningTargetCredentials
{
    /// <summary>
    /// Entity mapped by DomainCredentialMap.
    /// </summary>
    public class DomainCredential
    {
        public long Id { get; set; }

        public string DomainName { get; set; }

        public int CredId { get; set; }

        public bool IsWorkgroup { get; set; }

        public int? Priority { get; set; }

        public virtual SystemCredential Credential { get; set; }
    }
}

using PrineMex.Domain.ScanningTargets;
using PrineMex.Domain.ScanSchedules;

namespace PrineMex.Domain.ScanningTargetCredentials
{
    /// <summary>
    /// Links a stored credential to a scanning target, with the order in which credentials are tried.
    /// </summary>
    public abstract class ScanningTargetCredential<TScanningTarget> where TScanningTarget : ScanningTarget<ScanSchedule>
    {
        public int Id { get; set; }

        public int CredId { get; set; }

        public int ScanningTargetId { get; set; }

        public int Priority { get; set; }

        public string CloudId { get; set; }

        public virtual SystemCredential Credential { get; set; }

        public virtual TScanningTarget ScanningTarget { get; set; }
    }
}

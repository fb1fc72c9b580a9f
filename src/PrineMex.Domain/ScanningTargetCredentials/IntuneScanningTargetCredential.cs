using PrineMex.Domain.ScanningTargets;

namespace PrineMex.Domain.ScanningTargetCredentials
{
    /// <summary>
    /// Entity mapped by IntuneScanningTargetCredentialMap.
    /// </summary>
    public class IntuneScanningTargetCredential : ScanningTargetCredential<IntuneScanningTarget>
    {
    }
}

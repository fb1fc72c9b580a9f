using PrineMex.Domain.ScanningTargets;

namespace PrineMex.Domain.ScanningTargetCredentials
{
    /// <summary>
    /// Entity mapped by SccmScanningTargetCredentialMap.
    /// </summary>
    public class SccmScanningTargetCredential : ScanningTargetCredential<SccmScanningTarget>
    {
    }
}

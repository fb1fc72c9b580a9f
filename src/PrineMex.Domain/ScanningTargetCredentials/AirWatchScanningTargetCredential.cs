using PrineMex.Domain.ScanningTargets;

namespace PrineMex.Domain.ScanningTargetCredentials
{
    /// <summary>
    /// Entity mapped by AirWatchScanningTargetCredentialMap.
    /// </summary>
    public class AirWatchScanningTargetCredential : ScanningTargetCredential<AirWatchScanningTarget>
    {
    }
}

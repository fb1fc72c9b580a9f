using PrineMex.Domain.ScanningTargets;

namespace PrineMex.Domain.ScanningTargetCredentials
{
    /// <summary>
    /// Entity mapped by AwsScanningRegionCredentialMap.
    /// </summary>
    public class AwsScanningRegionCredential : ScanningTargetCredential<AwsScanningRegion>
    {
    }
}

using PrineMex.Domain.ScanningTargets;

namespace PrineMex.Domain.ScanningTargetCredentials
{
    /// <summary>
    /// Entity mapped by AzureScanningTargetCredentialMap.
    /// </summary>
    public class AzureScanningTargetCredential : ScanningTargetCredential<AzureScanningTarget>
    {
    }
}

using PrineMex.Domain.ScanningTargets;

namespace PrineMex.Domain.ScanningTargetCredentials
{
    /// <summary>
    /// Entity mapped by ChromeOsScanningTargetCredentialMap.
    /// </summary>
    public class ChromeOsScanningTargetCredential : ScanningTargetCredential<ChromeOsScanningTarget>
    {
    }
}

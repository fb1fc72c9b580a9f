using PrineMex.Domain.ScanningTargets;

namespace PrineMex.Domain.ScanningTargetCredentials
{
    /// <summary>
    /// Entity mapped by Office365ScanningTargetCredentialMap.
    /// </summary>
    public class Office365ScanningTargetCredential : ScanningTargetCredential<Office365ScanningTarget>
    {
    }
}

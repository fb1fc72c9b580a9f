/*
 * Maps ChromeOS scanning target credentials to dbo.ChromeOsCredential using the base mapping's
 * default columns, then declares the target as required again.
 */
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.Domain.ScanningTargets;

namespace PrineMex.DL.Mappings.Credentials
{
    public class ChromeOsScanningTargetCredentialMap : ScanningTargetCredentialMap<ChromeOsScanningTargetCredential,
        ChromeOsScanningTarget>
    {
        public ChromeOsScanningTargetCredentialMap() : base("ChromeOsCredential")
        {
            // Relationships
            HasRequired(stc => stc.ScanningTarget);
        }
    }
}

/*
 * Maps AirWatch scanning target credentials to the CustomCredentialXAirWatch table through the
 * shared generic credential map.
 */
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.Domain.ScanningTargets;

namespace PrineMex.DL.Mappings.Credentials
{
    public class AirWatchScanningTargetCredentialMap : ScanningTargetCredentialMap<AirWatchScanningTargetCredential, AirWatchScanningTarget>
    {
        public AirWatchScanningTargetCredentialMap() : base("CustomCredentialXAirWatch")
        {
            // Relationships
            HasRequired(x => x.ScanningTarget);
        }
    }
}

/*
 * Maps Azure scanning target credentials to the CustomCredentialXAzure table through the shared
 * credential map, with a required target.
 */
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.Domain.ScanningTargets;

namespace PrineMex.DL.Mappings.Credentials
{
    public class AzureScanningTargetCredentialMap : ScanningTargetCredentialMap<AzureScanningTargetCredential, AzureScanningTarget>
    {
        public AzureScanningTargetCredentialMap() : base("CustomCredentialXAzure")
        {
            // Relationships
            HasRequired(x => x.ScanningTarget);
            // CloudId gets no column in this table and is never persisted.
            Ignore(x => x.CloudId);
        }
    }
}

/*
 * Maps SCCM credentials through the shared credential-map base, passing it the name
 * "SccmCredential".
 */
#region
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.Domain.ScanningTargets;
#endregion

namespace PrineMex.DL.Mappings.Credentials
{
    public class SccmScanningTargetCredentialMap : ScanningTargetCredentialMap<SccmScanningTargetCredential, SccmScanningTarget>
    {
        public SccmScanningTargetCredentialMap() : base("SccmCredential")
        {
            // A credential cannot be saved without its scanning target.
            HasRequired(w => w.ScanningTarget);
        }
    }
}

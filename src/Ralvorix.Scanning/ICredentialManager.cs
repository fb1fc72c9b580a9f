using System.Collections.Generic;
using PrineMex.Utilities.Credentials;

namespace Ralvorix.Scanning
{
    /// <summary>
    /// Chooses which stored credentials are tried against a device, domain or scanning target, and
    /// remembers which credential worked.
    /// </summary>
    public interface ICredentialManager
    {
        KeyRing GetAllCredentialsForAsset(IAsset myAsset, string oldIpAddress, bool notOnlyServiceCred = false);

        KeyRing GetAllCredentialsForDomain(string netBiosDomain);

        KeyRing GetAllCredentialsForIp(string ip, string mac = null);

        IEnumerable<ICredential> GetCredentialsForType(CredentialType type);

        IEnumerable<ICredential> GetCredentialsForAwsScanningRegion(int scanningRegionId);

        IEnumerable<ICredential> GetCredentialsForAzureTarget(int scanningTargetId);

        IEnumerable<ICredential> GetCredentialsForIntuneTarget(int scanningTargetId);

        IEnumerable<ICredential> GetCredentialsForOffice365Target(int scanningTargetId);

        IEnumerable<ICredential> GetCredentialsForSccmTarget(int scanningTargetId);

        IEnumerable<ICredential> GetCredentialsForAirWatchTarget(int scanningTargetId);

        IEnumerable<ICredential> GetCredentialsForChromeOsTarget(int scanningTargetId);

        void SetCorrectCredentialForAssetUnique(string assetUnique, CredentialFamily family, int credId);

        void SetCorrectCredentialForIpMacAddress(string address, CredentialFamily family, int credId);

        void SetCorrectCredentialForDomain(string domain, CredentialFamily family, int credId);
    }
}

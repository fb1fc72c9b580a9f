using System.Collections.Generic;
using System.Linq;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Credentials;

namespace PrineMex.BL.Credentials
{
    public partial class CredentialManager
    {
        public IEnumerable<ICredential> GetCredentialsForAwsScanningRegion(int scanningRegionId)
        {
            return Resolve(_scanConfig.TsysAwsScanningRegionCredentials.GetData(scanningRegionId));
        }

        public IEnumerable<ICredential> GetCredentialsForAzureTarget(int scanningTargetId)
        {
            return Resolve(_scanConfig.TsysAzureScanningTargetCredentials.GetData(scanningTargetId));
        }

        public IEnumerable<ICredential> GetCredentialsForIntuneTarget(int scanningTargetId)
        {
            return Resolve(_scanConfig.TsysIntuneScanningTargetCredentials.GetData(scanningTargetId));
        }

        public IEnumerable<ICredential> GetCredentialsForOffice365Target(int scanningTargetId)
        {
            return Resolve(_scanConfig.TsysO365ScanningTargetCredentials.GetData(scanningTargetId));
        }

        public IEnumerable<ICredential> GetCredentialsForSccmTarget(int scanningTargetId)
        {
            return Resolve(_scanConfig.TsysSccmScanningTargetCredentials.GetData(scanningTargetId));
        }

        public IEnumerable<ICredential> GetCredentialsForAirWatchTarget(int scanningTargetId)
        {
            return Resolve(_scanConfig.TsysAirWatchScanningTargetCredentials.GetData(scanningTargetId));
        }

        public IEnumerable<ICredential> GetCredentialsForChromeOsTarget(int scanningTargetId)
        {
            return Resolve(_scanConfig.TsysChromeOsScanningTargetCredentials.GetData(scanningTargetId));
        }

        /// <summary>
        /// The credentials remembered for the asset unique (tsysUniqueWindowsCredentials).
        /// </summary>
        private IEnumerable<ICredential> GetAssetUniqueCredentialsForAssetUnique(string assetUnique)
        {
            return string.IsNullOrWhiteSpace(assetUnique) ? new List<ICredential>(0) : Resolve(_scanConfig.TsysUniqueWindowsCredentials.GetData(assetUnique));
        }

        /// <summary>
        /// The credentials linked to the NetBIOS domain (tsysDomainCredentials).
        /// </summary>
        private IEnumerable<ICredential> GetNetbiosCredentialsForDomain(string domain)
        {
            return string.IsNullOrWhiteSpace(domain) ? new List<ICredential>(0) : Resolve(_scanConfig.TsysDomainCredentials.GetData(domain));
        }

        /// <summary>
        /// The credentials remembered for the IP address (tsysUniqueIPCredentials).
        /// </summary>
        private IEnumerable<ICredential> GetNetbiosCredentialsForIp(string ip)
        {
            return string.IsNullOrWhiteSpace(ip) ? new List<ICredential>(0) : Resolve(_scanConfig.TsysUniqueIpCredentials.GetData(ip));
        }

        /// <summary>
        /// The credentials a target's relation names, in its order; ids that no longer resolve are skipped, as for IP
        /// ranges.
        /// </summary>
        private List<ICredential> Resolve<TKey>(CachedRelation<TKey, int> relation)
        {
            if (relation == null)
                return new List<ICredential>(0);
            return relation.Relations.Select(id => _scanConfig.TsysCredentials.GetData(id)).Where(c => c != null).ToList();
        }
    }
}

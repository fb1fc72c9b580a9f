/*
 * Assembles the keyring of credentials to try against a scan target (an asset, a NetBIOS domain,
 * or an IP/MAC address). It draws on configured credentials, credentials linked to IP ranges,
 * service accounts and a credential built from the current Windows account, and lets callers
 * record which credential id worked per target and credential family. Each GetAllCredentialsFor…
 * method builds a fresh KeyRing, fills it from the lookup helpers, then under a read lock replays
 * any remembered ids for its key through KeyRing.GivePriority. The three SetCorrectCredential…
 * methods write those ids under the write lock, so a later lookup for the same key sees them. All
 * three remembered-id maps share one ReaderWriterLockSlim.
 */
using Ralvorix.Scanning;
using PrineMex.BL.DatabaseCache;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.Utilities.Credentials;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Threading;

namespace PrineMex.BL.Credentials
{
    public partial class CredentialManager : ICredentialManager
    {
        private readonly IScanConfig _scanConfig;
        /// <summary>
        /// The SID and account name of the Windows identity this process runs under, or empty
        /// strings when they cannot be read; both are fixed once the constructor returns.
        /// </summary>
        private readonly string _mySID;
        private readonly string _myUser;
        /// <summary>
        /// Guards all three remembered-credential maps below. Lookups take the shared read lock so
        /// they do not block each other, while setters take the exclusive write lock.
        /// </summary>
        readonly ReaderWriterLockSlim _correctCredsLock = new ReaderWriterLockSlim();
        /// <summary>
        /// Remembered credential id per CredentialFamily, keyed by asset unique with the default
        /// case-sensitive comparer. The IP/MAC and domain maps ignore case, so "Domain" and
        /// "DOMAIN" share one entry there, but two asset uniques that differ only in case get
        /// separate entries here.
        /// </summary>
        readonly Dictionary<string, Dictionary<CredentialFamily, int>> _correctCredsForAssetUnique = new Dictionary<string, Dictionary<CredentialFamily, int>>();
        readonly Dictionary<string, Dictionary<CredentialFamily, int>> _correctCredsForIpMacAddress = new Dictionary<string, Dictionary<CredentialFamily, int>>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Dictionary<CredentialFamily, int>> _correctCredsPerDomain = new Dictionary<string, Dictionary<CredentialFamily, int>>(StringComparer.OrdinalIgnoreCase);
        
        /// <summary>
        /// WindowsIdentity.GetCurrent can throw and identity.User can be null. Both cases leave the
        /// SID and name as empty strings rather than failing construction.
        /// </summary>
        public CredentialManager(IScanConfig scanConfig)
        {
            _scanConfig = scanConfig;
            try
            {
                var identity = WindowsIdentity.GetCurrent();
                if (identity?.User != null)
                {
                    _mySID = identity.User.Value;
                    _myUser = identity.Name;
                }
                else
                {
                    _mySID = string.Empty;
                    _myUser = string.Empty;
                }
            }
            catch
            {
                _mySID = string.Empty;
                _myUser = string.Empty;
            }
        }
        /// <summary>
        /// Gets all the usable domain credentials, asset unique based credentials and IPAddress credentials available for the given asset, unordered!
        /// </summary>
        /// <param name="myAsset">The asset to get all the credentials for</param>
        /// <returns>
        /// an unordered keyring that includes all possible credentials for the given asset
        /// </returns>
        public KeyRing GetAllCredentialsForAsset(IAsset myAsset, string oldIpAddress, bool notOnlyServiceCred = false)
        {
            // Forwards the asset's name, unique, domain and current IP; oldIpAddress is used only
            // when the asset has no current IP.
            return GetAllCredentialsForAsset(myAsset.AssetName, myAsset.AssetUnique, myAsset.Domain, myAsset.IpAddress, oldIpAddress, notOnlyServiceCred);
        }
        public KeyRing GetAllCredentialsForAsset(string assetName, string assetUnique, string domain, string ipAddress, string oldIpAddress, bool notOnlyServiceCred = false)
        {
            KeyRing ring = new KeyRing();

            // Local scan: when the asset name matches this server (case-insensitive, current
            // culture), the ring holds only the current-account credential. For example, "SRV01"
            // against "srv01" takes this branch. Passing notOnlyServiceCred = true sends even the
            // local server through the full lookup below.
            if (StringComparer.CurrentCultureIgnoreCase.Equals(assetName, _scanConfig.ThisServer) && !notOnlyServiceCred)
            {
                //local scan -> special treatment
                ring.Add(FindServerCredential());
            }
            else
            {
                ring.Add(GetAssetUniqueCredentialsForAssetUnique(assetUnique));
                ring.Add(GetNetbiosCredentialsForDomain(domain));
                //get IP specific credential
                if (!string.IsNullOrWhiteSpace(ipAddress))
                {
                    ring.Add(GetNetbiosCredentialsForIp(ipAddress));
                    // Resolves to the private single-argument overload, not the public one with
                    // the optional mac, because C# prefers a candidate that needs no default
                    // arguments. It adds the credentials linked to every IP range that contains
                    // the address.
                    ring.Add(GetAllCredentialsForIp(ipAddress));
                }
                else if (!string.IsNullOrWhiteSpace(oldIpAddress))
                {
                    // The previous IP is used only when the current one is null, empty or
                    // whitespace, so an asset whose address was cleared can still reach
                    // credentials tied to its last known IP.
                    ring.Add(GetNetbiosCredentialsForIp(oldIpAddress));
                    ring.Add(GetAllCredentialsForIp(oldIpAddress));
                }
                //get the rest
                ring.Add(GetServiceAccountCredentials());
                // The current-account credential is added only when the process SID differs from
                // the fixed value STR.apq returns here; the domain and IP lookups apply the same
                // check.
                if (_mySID != STR.apq(-279165701))
                {
                    ring.Add(FindServerCredential());
                }
            }
            // Remembered ids are applied last, after every source has been added. The read lock
            // stops a concurrent setter from changing the inner dictionary while it is enumerated,
            // which would otherwise throw InvalidOperationException.
            _correctCredsLock.EnterReadLock();
            try
            {
                // assetUnique must not be null, because Dictionary.ContainsKey throws
                // ArgumentNullException for a null key. Only ids stored per asset unique are
                // replayed here; ids stored per IP/MAC or domain are not consulted for an asset
                // lookup.
                if (_correctCredsForAssetUnique.ContainsKey(assetUnique))
                    foreach (var familyCredPair in _correctCredsForAssetUnique[assetUnique])
                    {
                        ring.GivePriority(familyCredPair.Key, familyCredPair.Value);
                    }
            }
            finally
            {
                _correctCredsLock.ExitReadLock();
            }
            return ring;
        }

        /// <summary>
        /// Adds the NetBIOS domain credentials, the service accounts and, under the same SID check,
        /// the current-account credential. It then replays ids remembered for that domain, matched
        /// case-insensitively; netBiosDomain must not be null for the ContainsKey call.
        /// </summary>
        public KeyRing GetAllCredentialsForDomain(string netBiosDomain)
        {
            KeyRing ring = new KeyRing();

            ring.Add(GetNetbiosCredentialsForDomain(netBiosDomain));
            ring.Add(GetServiceAccountCredentials());
            if (_mySID != STR.apq(-279165701))
            {
                ring.Add(FindServerCredential());
            }
            _correctCredsLock.EnterReadLock();
            try
            {
                if (_correctCredsPerDomain.ContainsKey(netBiosDomain))
                    foreach (var familyCredPair in _correctCredsPerDomain[netBiosDomain])
                        ring.GivePriority(familyCredPair.Key, familyCredPair.Value);
            }
            finally
            {
                _correctCredsLock.ExitReadLock();
            }
            return ring;
        }

        /// <summary>
        /// Gets all the usable IPAddress credentials available for the given IP, unordered!
        /// </summary>
        /// <param name="ip">The IP to get all the credentials for</param>
        /// <param name="mac">optional, for a more fine-grained credentials keyring priority</param>
        /// <returns>
        /// an unordered keyring that includes all possible IPAddress specific credentials for this IP
        /// </returns>
        public KeyRing GetAllCredentialsForIp(string ip, string mac = null)
        {
            KeyRing ring = new KeyRing();

            ring.Add(GetNetbiosCredentialsForIp(ip));
            // Resolves to the private overload, so this adds the range-linked credentials, not a
            // recursive call.
            ring.Add(GetAllCredentialsForIp(ip));
            ring.Add(GetServiceAccountCredentials());
            if (_mySID != STR.apq(-279165701))
            {
                ring.Add(FindServerCredential());
            }
            _correctCredsLock.EnterReadLock();
            try
            {
                string ipOrMac = string.IsNullOrWhiteSpace(mac) ? ip : mac;
                if (_correctCredsForIpMacAddress.ContainsKey(ipOrMac))
                    foreach (var familyCredPair in _correctCredsForIpMacAddress[ipOrMac])
                        ring.GivePriority(familyCredPair.Key, familyCredPair.Value);
            }
            finally
            {
                _correctCredsLock.ExitReadLock();
            }
            return ring;
        }

        /// <summary>
        /// Returns only credentials flagged as service accounts, materialised so
        /// the keyring receives a fixed list.
        /// </summary>
        private IEnumerable<ICredential> GetServiceAccountCredentials()
        {
            return _scanConfig.TsysCredentials.GetData().Where(c => c.ServiceAccount).ToList();
        }

        /// <summary>
        ///  returns all the credentials configured of the specified type
        /// </summary>    
        /// <returns>an enumerable list of credentials</returns>
        public IEnumerable<ICredential> GetCredentialsForType(CredentialType type)
        {
            // Unlike the service-account helper, this returns a deferred query, so the type filter
            // runs each time the result is enumerated rather than when this method returns.
            return _scanConfig.TsysCredentials.GetData().Where(c => c.Type == type);
        }

        /// <summary>
        ///  returns all the credentials configured for the IP ranges matching this IP address
        /// </summary>
        /// <param name="ip">The IP to get all the credentials for</param>
        /// <returns>a list with the found credentials</returns>
        private IEnumerable<ICredential> GetAllCredentialsForIp(string ip)
        {
            if (string.IsNullOrWhiteSpace(ip))
            {
                return new List<ICredential>(0);
            }
            var ipCredIds = new List<ICredential>();
            // Selects every configured scan range whose InRange accepts the address and maps each
            // to its ID. An address inside two ranges linked to the same credential yields that
            // credential twice.
            foreach (var iprange in _scanConfig.TsysIpScanRanges.GetData().Where(ip2range => ip2range.InRange(ip)).ToList().Select(range => range.ID))
            {
                // A range with no relation record (null) is skipped, and so is any linked id whose
                // credential cannot be found, so the result holds only resolved credentials.
                var relations = _scanConfig.TsysIPRangeCredentials.GetData(iprange);
                if (relations != null)
                {
                    foreach (var credID in relations.Relations)
                    {
                        var cred = _scanConfig.TsysCredentials.GetData(credID);
                        if (cred != null)
                        {
                            ipCredIds.Add(cred);
                        }
                    }
                }
            }

            return ipCredIds;
        }

        /// <summary>
        /// Returns a credential with the current logged on user.
        /// </summary>
        /// <returns></returns>
        Credential FindServerCredential()
        {
            // Builds an in-memory Windows credential with id -1 and several null fields. Its user
            // name is _myUser placed between two STR.apq pieces, and the last argument passes the
            // configured RenameWorkgroupCredential setting.
            return new Credential(-1, CredentialType.Windows, null, null, null, STR.apq(-279165716) + _myUser + STR.apq(-279151933), null, _scanConfig.TsysConfig.Config.RenameWorkgroupCredential);
        }

        /// <summary>
        /// Creates the per-asset dictionary on first use and overwrites any earlier id for the same
        /// family, so the last credential reported as correct wins. The exclusive lock keeps
        /// lookups from seeing a half-built entry.
        /// </summary>
        public void SetCorrectCredentialForAssetUnique(string assetUnique, CredentialFamily family, int credId)
        {
            _correctCredsLock.EnterWriteLock();
            try
            {
                if (!_correctCredsForAssetUnique.ContainsKey(assetUnique))
                    _correctCredsForAssetUnique[assetUnique] = new Dictionary<CredentialFamily, int>(1);
                _correctCredsForAssetUnique[assetUnique][family] = credId;
            }
            finally
            {
                _correctCredsLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Same pattern as the asset setter. The key may be an IP or a MAC, matched
        /// case-insensitively, and it is what GetAllCredentialsForIp reads back through its ipOrMac
        /// key.
        /// </summary>
        public void SetCorrectCredentialForIpMacAddress(string address, CredentialFamily family, int credId)
        {
            _correctCredsLock.EnterWriteLock();
            try
            {
                if (!_correctCredsForIpMacAddress.ContainsKey(address))
                    _correctCredsForIpMacAddress[address] = new Dictionary<CredentialFamily, int>(1);
                _correctCredsForIpMacAddress[address][family] = credId;
            }
            finally
            {
                _correctCredsLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Stores the id read back by GetAllCredentialsForDomain. A null domain throws from
        /// ContainsKey after the write lock is taken, and the finally block still releases the
        /// lock.
        /// </summary>
        public void SetCorrectCredentialForDomain(string domain, CredentialFamily family, int credId)
        {
            _correctCredsLock.EnterWriteLock();
            try
            {
                if (!_correctCredsPerDomain.ContainsKey(domain))
                    _correctCredsPerDomain[domain] = new Dictionary<CredentialFamily, int>(1);
                _correctCredsPerDomain[domain][family] = credId;
            }
            finally
            {
                _correctCredsLock.ExitWriteLock();
            }
        }
    }
}

/*
 * Scans a XenServer pool through its management API and stores the result through ICitrixManager.
 * ScanXenserver looks up the pool already stored for the device and tries each Citrix credential
 * against the device's IP. Depending on the outcome, it then saves the pool, searches the other
 * hosts for the master, or records the failed attempt. ScanCitrix wraps the client call and drops
 * any pool that came with a non-success result. One database context is created per ScanXenserver
 * call, shared by every manager call in it and disposed at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EntityFramework.Toolkit;
using Ralvorix.Scanning;
using PrineMex.BL;
using PrineMex.BL.DatabaseCache;
using PrineMex.Domain.Citrix;
using PrineMex.Domain.Enums;
using PrineMex.IBL;
using PrineMex.IBL.Citrix;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;
using PrineMex.ISA;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Filters;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;

namespace PrineMex
{
    public sealed class CitrixScanning : ICitrixScanning
    {
        private readonly IScanConfig _scanConfig;
        private readonly ICitrixManager _citrixManager;
        private readonly IDbContextFactory _dbContextFactory;
        private readonly ICitrixClient _citrixClient;

        /// <summary>
        /// All four dependencies are required, so a null fails at construction rather than partway
        /// through a scan.
        /// </summary>
        public CitrixScanning(IScanConfig scanConfig, ICitrixManager citrixManager, IDbContextFactory dbContextFactory, ICitrixClient citrixClient)
        {
            _scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
            _citrixManager = citrixManager ?? throw new ArgumentNullException("citrixManager");
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException("dbContextFactory");
            _citrixClient = citrixClient ?? throw new ArgumentNullException("citrixClient");
        }

        /// <summary>
        /// Does its work only when the device is not a stored host of a known pool, or is that
        /// pool's master. A known non-master host is skipped with no save and no failure record.
        /// Exceptions are logged and not rethrown.
        /// </summary>
        public void ScanXenserver(IAsset myDevice, KeyRing credentials)
        {
            Logging.LogSection(LogSection.ThirdPartyScanning, LogLevel.Important, myDevice, "Starting Xen Management API scan.");
            // Created before the try so that the finally block disposes it on every path.
            IDbContext dbContext = _dbContextFactory.Create(40, "ScanXenserver", "CitrixScanning.cs");
            try
            {
                List<ICredential> citrixCredentials = credentials.Get(CredentialType.Citrix);
                CitrixPool oldPool = _citrixManager.GetOldPool(myDevice.AssetID, myDevice.Mac, myDevice.IpAddress, dbContext);
                // Matches the device to a stored host by MAC address; with no stored pool, the
                // candidate is null.
                CitrixHost citrixHostCandidate = ((oldPool != null) ? oldPool.GetHostsByMac(myDevice.Mac).FirstOrDefault() : null);
                string poolIp = "";
                List<string> failedCredentials = new List<string>();
                if (citrixHostCandidate == null || citrixHostCandidate.IsMaster)
                {
                    Tuple<CitrixConnectionResult, CitrixPool> tuple = new Tuple<CitrixConnectionResult, CitrixPool>(CitrixConnectionResult.Unknown, null);
                    // Credentials are tried in order. Success keeps the device IP as the pool
                    // address and stops. FailedAuthentication records the credential name and goes
                    // on. FailedNoBody stops at once, and any other result moves to the next
                    // credential. With no credentials the result stays Unknown.
                    foreach (ICredential credential in citrixCredentials)
                    {
                        Logging.LogSection(LogSection.ThirdPartyScanning, LogLevel.Important, myDevice, "Xen Management API scan started with credential: '" + credential.DisplayName + "'.");
                        tuple = ScanCitrix(myDevice.IpAddress, credential.Username, credential.Password.SecureStringToString());
                        if (tuple.Item1 == CitrixConnectionResult.Success)
                        {
                            Logging.LogSection(LogSection.ThirdPartyScanning, LogLevel.Important, myDevice, "Xen Management API scan successful.");
                            poolIp = myDevice.IpAddress;
                        }
                        if (tuple.Item1 == CitrixConnectionResult.FailedAuthentication)
                        {
                            Logging.LogSection(LogSection.ThirdPartyScanning, LogLevel.Important, myDevice, "Xen Management API scan: unable to connect with credential: '" + credential.DisplayName + "'.");
                            failedCredentials.Add(credential.DisplayName);
                        }
                        if (tuple.Item1 == CitrixConnectionResult.FailedNoBody || tuple.Item1 == CitrixConnectionResult.Success)
                        {
                            break;
                        }
                    }
                    // Passed to the manager as its device-creation flag; it is true when
                    // GetData(72) on the exclusion list returns something.
                    bool networkDevice = _scanConfig.TsysAssetTypeExclude.GetData(72) != null;
                    if (tuple.Item1 == CitrixConnectionResult.Success)
                    {
                        _citrixManager.SavePool(oldPool, tuple.Item2, poolIp, _scanConfig.ThisServer, _scanConfig.ServiceVersion, _scanConfig.TsysIPLocations, networkDevice, dbContext);
                    }
                    else if (citrixHostCandidate != null && citrixHostCandidate.IsMaster && tuple.Item1 == CitrixConnectionResult.FailedNoBody)
                    {
                        // A stored master that answered without a body sends the search to the
                        // other hosts of the stored pool to find the master.
                        Xenserver_HandlePoolWithoutBody(_citrixManager, oldPool, myDevice, _scanConfig.ThisServer, _scanConfig.ServiceVersion, _scanConfig.TsysIPLocations, networkDevice, dbContext);
                    }
                    else if (oldPool != null)
                    {
                        // Any other outcome keeps the stored pool and marks it as tried, along
                        // with the names of the credentials that failed authentication.
                        _citrixManager.SetPoolLastTried(oldPool, dbContext, failedCredentials);
                    }
                    else
                    {
                        // With no stored pool, the failure is recorded against the asset ID. The
                        // ID must parse as an integer, otherwise the FormatException ends up in
                        // the catch below.
                        _citrixManager.CannotCreatePool(int.Parse(myDevice.AssetID), dbContext, failedCredentials);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors with this text go to the asset's own scan log; all other errors go to the
                // general log.
                if (ex.Message.Contains("Multiplicity constraint violated"))
                {
                    Logging.LogSection(LogSection.ThirdPartyScanning, LogLevel.Important, myDevice, ex.Message);
                }
                else
                {
                    Logging.Info(ex, "Error during scan xenserver");
                }
            }
            finally
            {
                if (dbContext != null)
                {
                    dbContext.Dispose();
                }
            }
            Logging.LogSection(LogSection.ThirdPartyScanning, LogLevel.Important, myDevice, "Ending Xen Management API scan.");
        }

        /// <summary>
        /// Returns the pool only on Success, so callers can test Item2 for null to know whether a
        /// pool was read. The MAC blacklist comes from the static ServiceStarter.ScanConfig, not
        /// from the injected _scanConfig.
        /// </summary>
        private Tuple<CitrixConnectionResult, CitrixPool> ScanCitrix(string pool, string username, string password)
        {
            CitrixConnectionResult cr = default(CitrixConnectionResult);
            CitrixPool citrixPool = _citrixClient.ScanCitrix(pool, username, password, ServiceStarter.ScanConfig.MacAddressBlackListFilter, out cr);
            if (cr != CitrixConnectionResult.Success)
            {
                return new Tuple<CitrixConnectionResult, CitrixPool>(cr, null);
            }
            return new Tuple<CitrixConnectionResult, CitrixPool>(cr, citrixPool);
        }

        /// <summary>
        /// Searches the stored pool's non-master hosts for one whose interface IP accepts a Citrix
        /// credential, then either saves the pool with that IP or marks it as tried. The old master
        /// flag is cleared on the in-memory pool, and that same object is later handed to the
        /// manager.
        /// </summary>
        private void Xenserver_HandlePoolWithoutBody(ICitrixManager citrixManager, CitrixPool citrixPool, IAsset myDevice, string thisServer, string serviceVersion, ITsysIpLocations tsysIPLocations, bool deviceCreation, IDbContext dbContext)
        {
            Logging.LogSection(LogSection.ThirdPartyScanning, LogLevel.Important, myDevice, "Xen Management API: looking for the pool master.");
            Tuple<CitrixConnectionResult, CitrixPool> tuple = new Tuple<CitrixConnectionResult, CitrixPool>(CitrixConnectionResult.Unknown, null);
            string ip = string.Empty;
            List<string> failedCredentials = new List<string>();
            // Example with hosts A (master), B and C: A is demoted and skipped. If B's first IP
            // answers FailedNoBody, B's other interfaces are skipped and C is tried. Success on
            // C's IP marks C as master and ends all three loops.
            foreach (CitrixHost host in citrixPool.Hosts)
            {
                if (host.IsMaster)
                {
                    host.IsMaster = false;
                }
                else
                {
                    foreach (CitrixPhysicalInterface item in host.PhysicalInterfaces)
                    {
                        // Credentials are looked up for each interface's IP and MAC rather than
                        // taken from the device's key ring.
                        foreach (ICredential credential in _scanConfig.CredentialManager.GetAllCredentialsForIp(item.Ip, item.Mac).Get(CredentialType.Citrix))
                        {
                            tuple = ScanCitrix(item.Ip, credential.Username, credential.Password.SecureStringToString());
                            if (tuple.Item1 == CitrixConnectionResult.Success)
                            {
                                host.IsMaster = true;
                                ip = item.Ip;
                            }
                            if (tuple.Item1 == CitrixConnectionResult.FailedAuthentication)
                            {
                                failedCredentials.Add(credential.DisplayName);
                            }
                            if (tuple.Item1 == CitrixConnectionResult.FailedNoBody)
                            {
                                break;
                            }
                            if (tuple.Item1 == CitrixConnectionResult.Success)
                            {
                                break;
                            }
                        }
                        // FailedNoBody ends this host's interface search but not the host loop, so
                        // the next host is still tried.
                        if (tuple.Item1 == CitrixConnectionResult.FailedNoBody)
                        {
                            break;
                        }
                        if (tuple.Item1 == CitrixConnectionResult.Success)
                        {
                            break;
                        }
                    }
                    if (tuple.Item1 == CitrixConnectionResult.Success)
                    {
                        break;
                    }
                }
            }
            // Item2 is non-null only after a Success, which also ended the loops, so this chooses
            // between saving the pool and marking it as tried.
            if (tuple.Item2 != null)
            {
                citrixManager.SavePool(citrixPool, tuple.Item2, ip, thisServer, serviceVersion, tsysIPLocations, deviceCreation, dbContext);
            }
            else
            {
                citrixManager.SetPoolLastTried(citrixPool, dbContext, failedCredentials);
            }
        }

        /// <summary>
        /// Hands an IP address straight to the manager's matching overload; the context belongs to
        /// the caller and is not created here.
        /// </summary>
        public void SetPoolLastTried(string ipAddress, IDbContext dbContext)
        {
            _citrixManager.SetPoolLastTried(ipAddress, dbContext);
        }

    }
}

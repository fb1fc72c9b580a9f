/*
 * Declares the contracts the scanning layer calls for each data source: relay configuration,
 * VMware, Windows cluster and Hyper-V logs, Exchange, Office 365, cloud accounts, performance
 * counters, device management, license tokens, SCCM, Citrix and recognition. Only interfaces are
 * declared here, so they fix the inputs and result types but no behaviour. Most scanners take
 * their credentials as arguments on each call rather than holding them. Several pair a scan method
 * with a credential check that returns CredentialCheckResult. The Exchange steps each take the
 * caller's PsRunner and ExchangeScanResult, so one runner and one result object can be shared
 * across the whole sequence.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Threading.Tasks;
using Ralvorix.PowerShell;
using PrineMex.Domain;
using PrineMex.Domain.AirWatch;
using PrineMex.Domain.AWS.EC2;
using PrineMex.Domain.AzureScanning;
using PrineMex.Domain.ChromeOs;
using PrineMex.Domain.Citrix;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Echo;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Exchange;
using PrineMex.Domain.HyperV;
using PrineMex.Domain.Intune;
using PrineMex.Domain.Office365;
using PrineMex.Domain.PerformanceCounters;
using PrineMex.Domain.Recognition;
using PrineMex.Domain.ScanningTargets;
using PrineMex.Domain.Sccm;
using PrineMex.Domain.vCenter;
using PrineMex.Domain.WindowsCluster;
using PrineMex.ISA.CreateLicenseToken;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Filters;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.DataSource;

namespace PrineMex.ISA
{
    /// <summary>
    /// Every member takes a relayKey, and the interface extends IDisposable, so callers dispose the
    /// agent after use. UpdateConfiguration accepts a nullable agentKey and a configMapper delegate
    /// from (Guid?, Guid, string) to a byte array, so the caller supplies that mapping.
    /// </summary>
    public interface IEchoConfigurationServiceAgent : IDisposable
    {
        /// <summary>
        /// GetAssetData.
        /// </summary>
        /// <returns>List of AssetScan</returns>
        List<AssetScan> GetAssetData(Guid relayKey);

        /// <summary>
        /// Delete AssetScanData.
        /// </summary>
        void DeleteAssetScanData(Guid relayKey, List<Guid> assetDataIds);

        /// <summary>
        /// UpdateConfiguration.
        /// </summary>
        void UpdateConfiguration(Guid relayKey, Guid? agentKey, List<EchoAsset> updatedAssets, List<EchoGroup> updateAssetGroupInfos, Func<Guid?, Guid, string, byte[]> configMapper);

        /// <summary>
        /// Validate a given key
        /// </summary>
        VerifyRelayDto RequestRelayValidation(Guid relayKey, string licenseKey);

        /// <summary>
        /// Override the access of another echo relay
        /// </summary>
        OverrideRelayAccessDto OverrideRelayAccess(Guid relayKey, string licenseKey);

        /// <summary>
        /// Disable the relay with the given relay key
        /// </summary>
        void DisableRelay(Guid relayKey);
    }
}

namespace PrineMex.ISA.Vmware
{
    #region VMWare
    public interface IVCenterClient
    {
        /// <summary>
        /// The optional list of the scan server's IPv4 addresses and masks defaults to null.
        /// ScanEsxi uses the same username, password and address form for a single host.
        /// </summary>
        VCenter ScanVCenter(string username, string password, string ipAddress, List<IPv4AndMask> ipv4AndMasksOfScanServerInterfaces = null);
        Esxi ScanEsxi(string username, string password, string ipAddress, List<IPv4AndMask> ipv4AndMasksOfScanServerInterfaces = null);
    }

    #endregion
}

namespace PrineMex.ISA.WindowsCluster
{
    #region Win Cluster

    public interface IWindowsClusterLogClient
    {
        /// <summary>
        /// Takes a nullable date of the previous log scan and the start time of the current one,
        /// the same shape as ScanHyperVLogs but for a WindowsClusterNode instead of an Asset.
        /// </summary>
        WindowsClusterLogScanResult ScanWindowsClusterHyperVLogs(string target, List<SystemCredential> credentials, WindowsClusterNode windowsClusterNode, DateTime? lastWindowsClusterLogScanDate, DateTime startCurrentWindowsClusterLogsScan); 
    }

    #endregion
}

namespace PrineMex.ISA.HyperV
{
    #region HyperV

    public interface IHyperVLogClient
    {
        /// <summary>
        /// The previous scan date is nullable and the current scan start is required, both passed
        /// in by the caller.
        /// </summary>
        HyperVLogScanResult ScanHyperVLogs(string target, List<SystemCredential> credentials, Asset hyperVHostAsset, DateTime? lastHyperVLogScanDate, DateTime startCurrentHyperVLogsScan);
    }

    #endregion
}

namespace PrineMex.ISA
{
    #region Exchange

    /// <summary>
    /// GetExchangeServerFqdns and ScanAndParseExchange take SystemCredential lists, while the
    /// per-step methods take SecureCredentials, a PsRunner and an ExchangeScanResult.
    /// </summary>
    public interface IExchangeClient
    {
        List<string> GetExchangeServerFqdns(Asset asset, List<SystemCredential> secureCredentials);

        /// <summary>
        /// Returns the ExchangeServer that the mailbox, user, group, license and mobile-device
        /// steps accept as their server argument.
        /// </summary>
        ExchangeServer ScanAndParseExchangeServer(string targetFqdn, List<SecureCredentials> secureCredentials, PsRunner psRunner, ExchangeScanResult result);

        void GetThrottlingPolicy(string targetFqdn, List<SecureCredentials> secureCredentials, PsRunner psRunner, ExchangeScanResult result);

        void ScanAndParseMailboxes(string targetFqdn, List<SecureCredentials> secureCredentials, PsRunner psRunner, ExchangeServer server, ExchangeScanResult result);

        void ScanAndParseUsers(string targetFqdn, List<SecureCredentials> secureCredentials, PsRunner psRunner, ExchangeServer server, ExchangeScanResult result);

        void ScanAndParseGroups(string targetFqdn, List<SecureCredentials> secureCredentials, PsRunner psRunner, ExchangeServer server, ExchangeScanResult result);

        void ScanAndParseLicenses(string targetFqdn, List<SecureCredentials> secureCredentials, PsRunner psRunner, ExchangeServer server, ExchangeScanResult result);

        void ScanAndParseMobileDevices(string targetFqdn, List<SecureCredentials> secureCredentials, PsRunner psRunner, ExchangeServer server, ExchangeScanResult result);

        ExchangeScanResult ScanAndParseExchange(string assetFqdn, List<SystemCredential> credentials);

    }

    #endregion

    #region Office365

    /// <summary>
    /// ScanOffice365 receives the credential list plus the scan server name; PerformPrerequisites
    /// takes no arguments and reports through Office365PrerequisitesResult.
    /// </summary>
    public interface IOffice365Client
    {
        Office365ScanResult ScanOffice365(List<SystemCredential> credentials, string scanServer);

        Office365PrerequisitesResult PerformPrerequisites();
    }

    #endregion

    #region Cloud

    public interface IAwsServiceAgent
    {
        /// <summary>
        /// The caller supplies dbDateTime; vpcIds defaults to null.
        /// </summary>
        Ec2ScannedData Scan(string accessKey, string secretKey, string region, DateTime dbDateTime, List<string> vpcIds = null);
        /// <summary>
        /// The region can be given as an AwsScanningRegion or as a code string, defaulting to null
        /// and to an empty string.
        /// </summary>
        CredentialCheckResult IsValidCredentials(string accessKey, string secreKey, AwsScanningRegion scanningRegion = null, string scanningRegionCode = "");
        bool IsValidRegion(string regionName);
    }     

    /// <summary>
    /// deviceId defaults to null in both the scan and the credential check.
    /// </summary>
    public interface IChromeOsServiceAgent
    {
        List<ChromeOs> ScanChromeOsDevices(string user, string jsonServiceAccount, string deviceId = null);
        CredentialCheckResult IsValidCredential(SystemCredential credential, string deviceId = null);
    }

    /// <summary>
    /// The four scan methods select by subscription, region, a resource-group list or the default
    /// subscription. resourceGroupNames defaults to null on the subscription forms and is required
    /// by ScanResourceGroup.
    /// </summary>
    public interface IAzureServiceAgent
    {
        List<ResourceGroup> ScanSubscription(string tenantId, string appId, string secret, string subscriptionId, List<string> resourceGroupNames = null);
        List<ResourceGroup> ScanRegion(string tenantId, string appId, string secret, string region);
        List<ResourceGroup> ScanResourceGroup(string tenantId, string appId, string secret, List<string> resourceGroupNames);
        List<ResourceGroup> ScanDefaultSubscription(string tenantId, string appId, string secret, List<string> resourceGroupNames = null);
        bool IsValidCredentialForResourceGroup(SystemCredential credential, string resourceGroupName);
        CredentialCheckResult IsValidCredential(SystemCredential credential, string subscription = null);
    }


    #endregion

    #region Performance Counters

    /// <summary>
    /// Every overload defaults to PerformanceMetrics.Base. The target is the local PC, a host with
    /// username and password, an existing WMI ManagementScope, or an SSH DataSource.
    /// </summary>
    public interface IPerformanceCountersAgent
    {
        PerformanceCountersScan ScanLocalPc(PerformanceMetrics metricsToScan = PerformanceMetrics.Base);
        PerformanceCountersScan Scan(string target, string username, string password, PerformanceMetrics metricsToScan = PerformanceMetrics.Base);
        PerformanceCountersScan Scan(ManagementScope managementScope, PerformanceMetrics metricsToScan = PerformanceMetrics.Base);
        PerformanceCountersScan Scan(DataSource sshDataSource, PerformanceMetrics metricsToScan = PerformanceMetrics.Base);
    }


    #endregion

    #region Intune

    public interface IIntuneAgent
    {
        /// <summary>
        /// Takes an email, an application id and a password directly, while IsValidCredential takes
        /// a SystemCredential.
        /// </summary>
        IntuneContainer ScanIntuneContainer(string email, string appId, string password);
        CredentialCheckResult IsValidCredential(SystemCredential credential);
    }

    #endregion

    #region Airwatch

    public interface IAirWatchServiceAgent
    {
        /// <summary>
        /// The scan takes base64Key, serverUrl and apiKey. deviceId and the IHttpClient both
        /// default to null.
        /// </summary>
        List<AirWatchOrganizationGroup> Scan(string base64Key, string serverUrl, string apiKey, int? deviceId = null, IHttpClient client = null);
        CredentialCheckResult IsValidCredential(SystemCredential credential, int? deviceId = null);
    }

    #endregion
}

namespace PrineMex.ISA.CreateLicenseToken
{
    #region Create Licence token

    public interface ICreateLicenseTokenServiceAgent
    {
        /// <summary>
        /// Returns a Task, so callers await the posted request to get the response.
        /// </summary>
        Task<CreateLicenseTokenResponse> PostRequest(CreateLicenseTokenRequest request);
    }

    #endregion
}

namespace PrineMex.ISA
{
    #region SCCM

    public interface ISccmServiceAgent
    {
        CredentialCheckResult IsValidCredential(string targetName, SystemCredential credential);

        /// <summary>
        /// Rescans a single resource chosen by siteCode and resourceId, whereas Scan needs only the
        /// target and credentials.
        /// </summary>
        SccmScanResult RescanAsset(string target, string siteCode, long resourceId, List<SystemCredential> credentials);

        SccmScanResult Scan(string target, List<SystemCredential> credentials);
    }

    #endregion

    #region Citrix

    public interface ICitrixClient
    {
        /// <summary>
        /// The connection outcome comes back through the out parameter alongside the returned pool.
        /// MAC addresses are passed through the IFilter&lt;string&gt; parameter.
        /// </summary>
        CitrixPool ScanCitrix(string hostname, string username, string password, IFilter<string> macAddressBlackListFilter, out CitrixConnectionResult connectionResult);
    }

    #endregion
}

namespace PrineMex.ISA.Recognition
{
    #region Recognition

    public interface IRecognitionApiCommunicator
    {
        /// <summary>
        /// Queue items are keyed by string and paired with a RecognitionConfiguration; the
        /// DeviceRecognition list arrives asynchronously.
        /// </summary>
        Task<IList<DeviceRecognition>> GetRecognitionResultsFromQuery(IDictionary<string, RecognitionInfo> recognitionQueueItems, RecognitionConfiguration config);
    }

    public interface IAssetTypeMapper
    {
        /// <summary>
        /// Converts a string form of an asset type into the AssetTypes enum.
        /// </summary>
        AssetTypes MapStringToAssetType(string assetTypeAsString);
    }

    #endregion
}

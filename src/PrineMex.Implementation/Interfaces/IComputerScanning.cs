/*
 * Contract for per-computer scanning. It covers the scan entry point taking a Threadinfo,
 * exclusion and merge checks, last-seen and last-tried bookkeeping, WMI access tests and IP or
 * name resolution. Most bookkeeping methods take an IAsset plus a caller-supplied IDbConnection,
 * while checks that need concrete fields take Asset.
 */
using System;
using System.Data;
using System.Net;
using PrineMex.BaseClasses;
using PrineMex.Helper;
using PrineMex.Utilities.BaseClasses;
using PrineMex.BL.Deployment;
using PrineMex.BL;
using Ralvorix.Scanning;

namespace PrineMex.Interfaces
{
    public interface IComputerScanning
    {
        void ScanOneComputer(Threadinfo myThreadInfo);

        void AwsAssetCheckAndMerge(Asset myAsset, IDbConnection sqlConThread);

        bool AssetIsExcluded(string assetName, string domain, string ipAddress);

        void DeleteUnknownDevice(Asset myAsset, IDbConnection SQLcon);

        /// <summary>
        /// Returns an Asset, so callers can receive a different instance than the one they passed.
        /// </summary>
        Asset InitAsset(Asset myAsset, IDbConnection sqlcon);

        void WriteLastSeen(IAsset myAsset, IDbConnection sqlcon);

        void WriteLastPerformanceScan(IAsset myAsset, IDbConnection sqlcon);

        void InsertCompCustomTable(IAsset myAsset, IDbConnection sqlcon);

        bool IsAssetValidForEventLogOnly(IAsset myAsset, IDbConnection sqlcon);

        bool GetComputernameForLsTrigger(IAsset myAsset, IDbConnection sqlcon);

        void WriteLastTried(IAsset myAsset, IDbConnection sqlcon);

        void WriteLastTriedForLsTrigger(IAsset myAsset, IDbConnection sqlcon);

        void UpdateLastScan(IAsset myAsset, string section, DateTime startdate, IDbConnection sqlcon);

        void WriteScannedBy(IAsset myAsset, IDbConnection sqlcon);

        /// <summary>
        /// The caller supplies the access test as checkFunction; the same pattern appears in
        /// CheckWMI and DeploymentCheckWMI.
        /// </summary>
        bool CheckWMIAccessIP(Asset myAsset, Func<Asset, bool> checkFunction);

        /// <summary>
        /// Declared as object, not IPAddress, so callers must cast the result.
        /// </summary>
        object GetClosestLocalIP(IPAddress remoteIP);

        IPAddress GetNextHop(IPAddress destination);

        bool NameResolvesToCorrectIP(string hostname, string ipaddress);

        /// <summary>
        /// Unlike CheckWMI's bool, this returns a DeploymentAccess value and logs through the
        /// supplied DeploymentLogging.
        /// </summary>
        DeploymentAccess DeploymentCheckWMI(string wmisection, Asset myAsset, IDbConnection sqlcon, Func<Asset, bool> checkFunction, DeploymentPackage package, DeploymentLogging DepLog);

        bool CheckWMI(string wmisection, Asset myAsset, IDbConnection sqlcon, Func<Asset, bool> checkFunction);

        bool CheckWMIInitialAccessOK(Asset myAsset);

        void DeleteOldScanErrors(IAsset myAsset, IDbConnection sqlcon);

        void DeleteLastScanned(IAsset myAsset, IDbConnection sqlcon);

        void WritePremiumOnly(IAsset myAsset, IDbConnection sqlcon);

        void MakeAssetActive(IAsset myAsset, IDbConnection sqlcon);

        void GetAssetIDFromAssetUnique(IAsset myAsset, IDbConnection sqlcon);

        bool CompareIpAddressFromFQDNAndName(string fqdn, string name);

        void GetIpAddress(Asset myAsset);

        string RefreshIpAddress(Asset myAsset);

        void CheckRenamedComputer(Asset asset, IDbConnection conn);

        void CheckAndMergeHyperVGuestVmIntoWindowsAsset(Asset asset, IDbConnection conn);

        /// <summary>
        /// Takes raw integer asset ids, the old one first, rather than asset objects.
        /// </summary>
        void MergeAssets(int oldAssetId, int newAssetId, IDbConnection conn);

        void AddMergeLoggingAndComment(IAsset newAsset, IAsset oldAsset, IDbConnection conn, string message = "", string logMessage = "");

        bool CheckNewerScan(Asset asset, DateTime date, IDbConnection conn);

    }
}

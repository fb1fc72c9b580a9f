/*
 * Finds or creates the asset record for a computer reported by an Active Directory scan, saves it
 * through the asset repository in the caller's context and returns its Id. Lookups run in a fixed
 * order and the first hit wins: the MAC address as unique key, then the IP address with
 * Constants.MD5_KEY appended as unique key, then a plain IP address lookup. A new asset's fields
 * come from the arguments, the scan configuration and one database timestamp. An existing asset
 * only has its domain and scan-source flags changed.
 */
using System;
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.IBL.ActiveDirectory;
using PrineMex.IDL;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.IpAddresses;

namespace PrineMex.BL.ActiveDirectory
{
    public class AdComputerManager : IAdComputerManager
    {
        private readonly IAssetRepository _assetRepository;
        private readonly IScanConfig _scanConfig;
        private readonly IDateTimeService _dateTimeService;

        public AdComputerManager(IAssetRepository assetRepository, IScanConfig scanConfig, IDateTimeService dateTimeService)
        {
            _assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }

        public int AddNonWindowsComputer(string ipAddress, string macAddress, string name, string domain, IDbContext context)
        {
            // Read once so that the five date fields of a new asset carry the same value.
            var now = _dateTimeService.GetDatabaseDateTime();
            Asset asset = null;
            if (!string.IsNullOrEmpty(macAddress))
            {
                asset = _assetRepository.GetAssetByAssetUnique(macAddress, context);
            }

            if ((asset == null) && (!string.IsNullOrEmpty(ipAddress)))
            {
                asset = _assetRepository.GetAssetByAssetUnique(ipAddress + Constants.MD5_KEY, context);
            }

            if (asset == null)
            {
                asset = _assetRepository.GetAssetByIpAddress(ipAddress, context);
            }

            if (asset == null)
            {
                // The unique key prefers the MAC, falls back to the IP plus Constants.MD5_KEY, and
                // gets a new GUID only when both are empty. Without an IP, the location is -1 and
                // both IP fields stay null.
                asset = new Asset
                {
                    AssetName = name,
                    Assettype = AssetTypes.NotRecognized,
                    AssetUnique = (string.IsNullOrEmpty(macAddress) && (string.IsNullOrEmpty(ipAddress))) ? Guid.NewGuid().ToString() : string.IsNullOrEmpty(macAddress) ? ipAddress + Constants.MD5_KEY : macAddress,
                    IPAddress = string.IsNullOrEmpty(ipAddress) ? null : ipAddress,
                    IPNumeric = string.IsNullOrEmpty(ipAddress) ? (long?) null : IpTools.IPtoIPnumeric(ipAddress),
                    LocationID = string.IsNullOrEmpty(ipAddress) ? -1 : _scanConfig.TsysIPLocations.GetLocationIdForIp(ipAddress),
                    Domain = domain,
                    Description = string.Empty,
                    AssetTypeLock = false,
                    AssetCustom = new System.Collections.Generic.List<AssetCustom>
                        {new AssetCustom {State = CustomFieldState.NotAvailable}},
                    Mac = macAddress,
                    ManualMAC = false,
                    Firstseen = now,
                    Lastseen = now,
                    Lasttried = now,
                    LastSaved = now,
                    LastChanged = now,
                    Scanserver = _scanConfig.ThisServer,
                    ServiceVersion = _scanConfig.ServiceVersion,
                    ScannedBy = ScannedBy.ActiveDirectory
                };
            }
            else
            {
                asset.Domain = domain;
                // The OR keeps the flags set by other scan sources and adds ActiveDirectory to
                // them.
                asset.ScannedBy |= ScannedBy.ActiveDirectory;
            }

            _assetRepository.AddOrUpdateAndSave(asset, context);
            
            return asset.Id;
        }
    }
}

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using PrineMex.BaseClasses;
using PrineMex.BL;
using PrineMex.IBL;
using PrineMex.IpScanning.Protocols;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.IpScanning;
using PrineMex.Utilities.Logging;
using Ralvorix.Scanning;

namespace PrineMex.IpScanning
{
    /// <summary>
    /// Finds the UPnP devices of the local network by SSDP multicast searches (run by the SSDP
    /// discovery job) and gives the IP scan what a device told about itself.
    /// </summary>
    public class SsdpDiscovery : ISsdpDiscovery
    {
        private readonly ConcurrentDictionary<string, SsdpDevice> _devices = new ConcurrentDictionary<string, SsdpDevice>();
        private readonly ManualResetEventSlim _firstDiscoveryDone = new ManualResetEventSlim(false);
        private readonly IScanConfig _scanConfig;

        public SsdpDiscovery(IScanConfig scanConfig)
        {
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        }

        public bool FirstSsdpRun { get; set; } = true;

        public void DiscoverOnce(int searchTimeSeconds = 30)
        {
            try
            {
                foreach (var device in SsdpDescription.Search(SsdpDescription.MulticastEndPoint, searchTimeSeconds))
                {
                    _devices[device.IpAddress] = device;
                }

                Logging.LogSection(LogSection.ipScan, LogLevel.Debug, "SSDP discovery found " + _devices.Count + " devices");
            }
            finally
            {
                _firstDiscoveryDone.Set();
            }
        }

        public void WaitForFirstDiscovery()
        {
            _firstDiscoveryDone.Wait();
        }

        public void CheckSsdp(IAsset asset)
        {
            if (asset.IpAddress != null && _devices.TryGetValue(asset.IpAddress, out var device))
            {
                GetAssetInfo(asset, device);
            }
        }

        /// <summary>
        /// Stores the device's UPnP data on the asset, fills an empty manufacturer and model, and
        /// takes the asset type from the UPnP device type when it is still unknown.
        /// </summary>
        public void GetAssetInfo(IAsset asset, SsdpDevice ssdpInfo)
        {
            asset.UpnpInfo = new Upnp
            {
                DeviceType = ssdpInfo.DeviceType,
                FriendlyName = ssdpInfo.FriendlyName,
                Manufacturer = ssdpInfo.Manufacturer,
                ModelName = ssdpInfo.ModelName,
                ServiceTypeList = new List<string>(ssdpInfo.ServiceTypes)
            };
            if (string.IsNullOrWhiteSpace(asset.Manufacturer) && !string.IsNullOrWhiteSpace(ssdpInfo.Manufacturer))
            {
                asset.Manufacturer = ssdpInfo.Manufacturer;
            }

            if (string.IsNullOrWhiteSpace(asset.Model) && !string.IsNullOrWhiteSpace(ssdpInfo.ModelName))
            {
                asset.Model = ssdpInfo.ModelName;
            }

            if (asset.AssetType == AssetTypes.Unknown)
            {
                var output = new SsdpOutput();
                output.DeviceDetails["devicetype"] = ssdpInfo.DeviceType ?? string.Empty;
                output.DeviceDetails["friendlyname"] = ssdpInfo.FriendlyName ?? string.Empty;
                asset.AssetType = SsdpParser.ParseDeviceType(new List<SsdpOutput> { output }, asset, _scanConfig);
            }
        }
    }
}

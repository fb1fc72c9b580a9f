using System;
using System.Linq;
using Ralvorix.Scanning.Linux.Model;

namespace Ralvorix.Scanning.Linux
{
    /// <summary>
    /// Puts a Linux scan (by the agent) onto the asset: the scan itself, its MAC addresses and the
    /// identity it gives (host name, system, manufacturer, model and serial number).
    /// </summary>
    public class LinuxScanMapper
    {
        public IAsset MapLinuxScanResultToAsset(LinuxScanResult scan, IAsset asset)
        {
            ((ILinux)asset).LinuxScanResult = scan;
            foreach (string mac in scan.MacAddresses ?? new System.Collections.Generic.LinkedList<string>())
            {
                asset.MacAddresses.AddLast(mac);
            }

            var system = scan.SystemInfo;
            if (system != null)
            {
                asset.Hostname = system.NetworkNodeHostname ?? asset.Hostname;
                asset.OSVersion = !string.IsNullOrWhiteSpace(system.OSRelease) ? system.OSRelease : system.OperatingSystem;
                if (!string.IsNullOrWhiteSpace(system.PCManufacturer))
                {
                    asset.Manufacturer = system.PCManufacturer;
                }

                if (!string.IsNullOrWhiteSpace(system.Serial))
                {
                    asset.SerialNumber = system.Serial;
                }
            }

            string model = Field(scan.SmBiosInfo?.SystemInfo, "Product Name");
            if (!string.IsNullOrWhiteSpace(model))
            {
                asset.Model = model;
            }

            string manufacturer = Field(scan.SmBiosInfo?.SystemInfo, "Manufacturer");
            if (string.IsNullOrWhiteSpace(asset.Manufacturer) && !string.IsNullOrWhiteSpace(manufacturer))
            {
                asset.Manufacturer = manufacturer;
            }

            return asset;
        }

        private static string Field(SMBiosItem item, string name)
        {
            return item?.FirstOrDefault(f => string.Equals(f.Key, name, StringComparison.OrdinalIgnoreCase)).Value?.Value;
        }
    }
}

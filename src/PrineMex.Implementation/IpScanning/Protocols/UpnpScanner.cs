using System;
using System.Linq;
using System.Net;
using PrineMex.BL;
using PrineMex.IBL;
using PrineMex.Utilities.Logging;
using Asset = PrineMex.BaseClasses.Asset;

namespace PrineMex.IpScanning.Protocols
{
    /// <summary>
    /// Asks the device itself for its UPnP description with an SSDP search sent to its port 1900.
    /// </summary>
    public static class UpnpScanner
    {
        /// <summary>
        /// found is set when the device answered and its data was stored on the asset.
        /// </summary>
        public static void Scan(Asset asset, IScanConfig scanConfig, ISsdpDiscovery ssdpDiscovery, ref bool found)
        {
            try
            {
                var device = SsdpDescription.Search(new IPEndPoint(IPAddress.Parse(asset.IpAddress), 1900), 2)
                    .FirstOrDefault(d => d.IpAddress == asset.IpAddress);
                if (device == null)
                {
                    return;
                }

                ssdpDiscovery.GetAssetInfo(asset, device);
                found = asset.UpnpInfo != null;
            }
            catch (Exception ex)
            {
                Logging.LogSection(LogSection.ipScan, LogLevel.Debug, asset, ex, "UPnP scan failed");
            }
        }
    }
}

using System;

namespace PrineMex.Domain.Recognition
{
    /// <summary>
    /// Entity mapped by AssetRadarDeviceMap.
    /// </summary>
    public class AssetRadarDevice
    {
        public AssetRadarDevice()
        {
        }

        /// <summary>
        /// A device first and last seen at the time given.
        /// </summary>
        public AssetRadarDevice(DateTime seen)
        {
            FirstSeen = seen;
            LastSeen = seen;
        }

        /// <summary>
        /// The device as the passive scanner keeps it; its prints are not included.
        /// </summary>
        public static Ralvorix.PassiveScanning.Domain.CaptureDetails MapToCaptureDetails(AssetRadarDevice device, DateTime now)
        {
            return new Ralvorix.PassiveScanning.Domain.CaptureDetails(now)
            {
                DeviceId = device.DeviceId,
                MacAddress = device.MacAddress,
                DeviceName = device.DeviceName,
                DomainName = device.DomainName,
                IpAddress = device.Ipv4Address,
                IpV6 = device.Ipv6Address,
                Manufacturer = device.Manufacturer,
                PassiveScannerName = device.ScanServer,
                FirstSeen = device.FirstSeen,
                LastSeen = device.LastSeen,
                Count = (int)device.PacketsRetrieved,
                CaptureProtocol = (Ralvorix.PassiveScanning.Domain.CaptureProtocol)device.CaptureProtocol,
                IpSubNet = device.IpSubnet,
                DefaultGateway = device.DefaultGateway,
                PingTtl = device.PingTtl,
                Rtt = device.Rtt,
                IsDirty = device.IsDirty == true
            };
        }

        /// <summary>
        /// The device row of a device the passive scanner keeps.
        /// </summary>
        public static AssetRadarDevice MapFromCaptureDetails(Ralvorix.PassiveScanning.Domain.CaptureDetails details)
        {
            return new AssetRadarDevice
            {
                DeviceId = details.DeviceId,
                MacAddress = details.MacAddress,
                DeviceName = details.DeviceName,
                DomainName = details.DomainName,
                Ipv4Address = details.IpAddress,
                Ipv6Address = details.IpV6,
                Manufacturer = details.Manufacturer,
                ScanServer = details.PassiveScannerName,
                FirstSeen = details.FirstSeen,
                LastSeen = details.LastSeen,
                PacketsRetrieved = details.Count,
                CaptureProtocol = (int)details.CaptureProtocol,
                IpSubnet = details.IpSubNet,
                DefaultGateway = details.DefaultGateway,
                PingTtl = details.PingTtl,
                Rtt = details.Rtt,
                IsDirty = details.IsDirty
            };
        }

        public int DeviceId { get; set; }

        public string MacAddress { get; set; }

        public string DeviceName { get; set; }

        public string DomainName { get; set; }

        public string Ipv4Address { get; set; }

        public string Ipv6Address { get; set; }

        public string Manufacturer { get; set; }

        public string ScanServer { get; set; }

        public DateTime FirstSeen { get; set; }

        public DateTime LastSeen { get; set; }

        public long PacketsRetrieved { get; set; }

        public int CaptureProtocol { get; set; }

        public string IpSubnet { get; set; }

        public string DefaultGateway { get; set; }

        public string PingTtl { get; set; }

        public string Rtt { get; set; }

        public bool? IsDirty { get; set; }
    }
}

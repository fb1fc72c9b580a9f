using System;
using System.Collections.Generic;

namespace PrineMex.IpScanning.Protocols
{
    /// <summary>
    /// What one SSDP answer and its device description tell about a device, by lowercase name
    /// ("devicetype", "friendlyname", "manufacturer", "modelname", "server", "location").
    /// </summary>
    public class SsdpOutput
    {
        public Dictionary<string, string> DeviceDetails { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    }
}

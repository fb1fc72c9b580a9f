using System;
using System.Collections.Generic;
using Ralvorix.PassiveScanning.Domain;

namespace Ralvorix.PassiveScanning
{
    /// <summary>
    /// Listens on the local network adapters and records the devices seen in the traffic.
    /// </summary>
    public interface IPassiveScanner
    {
        Dictionary<string, CaptureDetails> DevicesByMac { get; }

        List<string> NetworkMessages { get; }

        event EventHandler<NewDeviceEventArgs> NewDeviceFound;

        void Listen(Dictionary<string, CaptureDetails> existingAssetsByMac, int dnsRefreshIntervalInMinutes, List<string> networkInterfaces);

        void StopListening();
    }
}

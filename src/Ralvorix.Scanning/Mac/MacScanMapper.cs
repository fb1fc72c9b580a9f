namespace Ralvorix.Scanning.Mac
{
    /// <summary>
    /// Puts a Mac scan (by the agent) onto the asset: the scan itself, its MAC addresses and the
    /// identity it gives (computer name, system version, model and serial number).
    /// </summary>
    public class MacScanMapper
    {
        public IAsset MapMacScanResultToAsset(MacScanResult scan, IAsset asset)
        {
            ((IMac)asset).MacScanResult = scan;
            foreach (string mac in scan.MacAddresses ?? new System.Collections.Generic.LinkedList<string>())
            {
                asset.MacAddresses.AddLast(mac);
            }

            if (scan.MacOSInfo != null)
            {
                asset.Hostname = scan.MacOSInfo.ComputerName ?? asset.Hostname;
                asset.OSVersion = scan.MacOSInfo.SystemVersion;
            }

            if (scan.MacHwOverview != null)
            {
                asset.Manufacturer = "Apple Inc.";
                asset.Model = scan.MacHwOverview.MachineModel ?? scan.MacHwOverview.MachineName;
                asset.SerialNumber = scan.MacHwOverview.SerialNumber;
            }

            return asset;
        }
    }
}

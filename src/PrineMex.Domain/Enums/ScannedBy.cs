using System;

namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// Which scanners have found an asset, as flags (tblAssets.ScannedBy). Bit 1 is the regular
    /// scan; several names stand for the same flag.
    /// </summary>
    [Flags]
    public enum ScannedBy
    {
        None = 0,
        Empty = None,
        LS = 1,
        ActiveDirectory = 2,
        ActiveDirectoryScanning = ActiveDirectory,
        ADSITARGETED = ActiveDirectory,
        IpScan = 4,
        Snmp = IpScan,
        AssetRadar = 8,
        Sccm = 16,
        SCCM = Sccm,
        VmWare = 32,
        Vmware = VmWare,
        Vmfosdb = 64,
        XDB = 128,
        HyperV = 256,
        HyperVScanner = HyperV,
        AmazonWebService = 512,
        Azure = 1024,
        Intune = 2048,
        AirWatchScan = 4096,
        CHROMEOS = 8192,
        Remote = 16384,
        Service = 32768
    }
}

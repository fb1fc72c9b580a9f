using System;

namespace PrineMex.Utilities.BaseClasses
{
    /// <summary>
    /// When a scan section of an asset was last scanned and how many seconds it took (TsysLastscan).
    /// </summary>
    public class LastScannedField
    {
        public LastScannedField(DateTime lastScan, double scanTime)
        {
            LastScan = lastScan;
            ScanTime = scanTime;
        }

        public DateTime LastScan { get; }

        public double ScanTime { get; }
    }
}

using System;

namespace LS.Models.Sccm
{
    /// <summary>
    /// Software SCCM reports on a device (table SccmSoftware).
    /// </summary>
    public class SccmSoftware
    {
        public int SccmSoftwareId { get; set; }
        public int SccmAssetId { get; set; }
        public string DisplayName { get; set; }
        public string Version { get; set; }
        public string Publisher { get; set; }
        public DateTime? InstallDate { get; set; }
        public bool Is64Bit { get; set; }
    }
}

using System;

namespace LS.Models.ChromeOs
{
    /// <summary>
    /// The trusted platform module of a Chrome OS device.
    /// </summary>
    public class ChromeOsTpm
    {
        public int Id { get; set; }
        public int ChromeOsId { get; set; }
        public string Family { get; set; }
        public string FirmwareVersion { get; set; }
        public string ManufacturerCode { get; set; }
        public string SpecLevel { get; set; }
        public string ModelNumber { get; set; }
        public string VendorSpecific { get; set; }
        public DateTime LastChanged { get; set; }
    }
}

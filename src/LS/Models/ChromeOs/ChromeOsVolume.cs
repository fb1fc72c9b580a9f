using System;

namespace LS.Models.ChromeOs
{
    /// <summary>
    /// A storage volume of a Chrome OS device (table tsysChromeOsVolume); sizes in bytes.
    /// </summary>
    public class ChromeOsVolume
    {
        public int Id { get; set; }
        public int ChromeOsId { get; set; }
        public string VolumeId { get; set; }
        public long? StorageFree { get; set; }
        public long? StorageTotal { get; set; }
        public DateTime LastChanged { get; set; }
    }
}

using System;

namespace PrineMex.Domain.ChromeOs
{
    /// <summary>
    /// Entity mapped by ChromeOsVolumeMap.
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

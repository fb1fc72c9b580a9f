using System;

namespace PrineMex.Domain
{
    /// <summary>
    /// One scan file that a relay holds for an asset, as fetched from the relay configuration service.
    /// </summary>
    public class AssetScan
    {
        public Guid AssetDataId { get; set; }

        public Guid AssetId { get; set; }

        public DateTime ScanDate { get; set; }

        public byte[] Content { get; set; }
    }
}

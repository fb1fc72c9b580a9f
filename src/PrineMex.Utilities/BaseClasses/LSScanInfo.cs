using System;

namespace PrineMex.Utilities.BaseClasses
{
    /// <summary>
    /// One scan file received from an agent or a push scan, waiting to be processed.
    /// </summary>
    public class LSScanInfo
    {
        public string AssetUnique { get; set; }

        public Guid AssetId { get; set; }

        public string DecompressedData { get; set; }

        public bool FromLsAgent { get; set; }

        public DateTime ScanDate { get; set; }
    }
}

using System;

namespace PrineMex.Domain.Mac
{
    /// <summary>
    /// Entity mapped by MacOsInfoMap.
    /// </summary>
    public class MacOsInfo
    {
        public int Id { get; set; }

        public int AssetId { get; set; }

        public string SystemVersion { get; set; }

        public DateTime LastChanged { get; set; }
    }
}

using System;

namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by AssetMacAddressMap.
    /// </summary>
    public class AssetMacAddress
    {
        public long MacID { get; set; }

        public int AssetID { get; set; }

        public string Mac { get; set; }

        public DateTime LastChanged { get; set; }
    }
}

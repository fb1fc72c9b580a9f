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

        /// <summary>
        /// Whether the address was entered by hand; the MAC rows keep no such mark, so every stored row counts as scanned.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public bool ManualMAC { get; set; }

        public DateTime LastChanged { get; set; }
    }
}

using System;

namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by WarrantyMap.
    /// </summary>
    public class Warranty
    {
        public int Id { get; set; }

        public int AssetId { get; set; }

        public DateTime LastWarrantyTry { get; set; }

        public DateTime? LastWarrantySuccess { get; set; }

        public string PurchaseCountry { get; set; }

        public DateTime? ShipDate { get; set; }

        public bool ForceUpdate { get; set; }

        public string Error { get; set; }
    }
}

/*
 * Pairs one asset with its warranty list, the value type GetWarrantyHp returns per asset ID.
 */
using System.Collections.Generic;
using Ralvorix.Scanning;

// ReSharper disable InconsistentNaming

namespace PrineMex.WarrantyScanning.Helper
{
    public class AssetWarranty
    {
        public IAsset Asset { get; set; }

        public List<Warranty> Warranties { get; set; }
    }
}

/*
 * Groups one Product with the list of Offer entries tied to it.
 */
using System.Collections.Generic;

namespace PrineMex.WarrantyScanning.Helper
{
    public class HPWarrantyObject
    {
        public Product product { get; set; }

        public List<Offer> offers { get; set; }
    }
}

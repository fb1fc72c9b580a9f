/*
 * Holds an identifier and a name for one deliverable listed in an Offer.
 */
namespace PrineMex.WarrantyScanning.Helper
{
    public class Deliverable
    {
        public string deliverableIdentifier { get; set; }

        public string deliverableName { get; set; }
    }
}

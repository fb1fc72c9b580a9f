/*
 * Wraps an asset and two flags for a warranty lookup; DummyWarrantyScraper.GetWarranty accepts it
 * but reads none of its values.
 */
using Ralvorix.Scanning;

namespace PrineMex.WarrantyScanning.Helper
{
    public class NormalWarranty
    {
        public NormalWarranty()
        {
        }

        public NormalWarranty(IAsset asset, bool forceHpe = false, bool forceStartDate = false)
        {
            Asset = asset;
            ForceHpe = forceHpe;
            ForceStartDate = forceStartDate;
        }

        /// <summary>
        /// Asset and ForceHpe are get-only, so the parameterless constructor leaves them null and
        /// false. ForceStartDate can still be changed afterwards.
        /// </summary>
        public IAsset Asset { get; }

        public bool ForceHpe { get; }

        public bool ForceStartDate { get; set; }
    }
}

/*
 * Produces made-up warranty records without contacting any outside service. Each warranty is dated
 * around the service date from the injected date service: it starts 0 to 299 days before that date
 * and ends 1 to 299 days after it, and its service type is "Dummy". GetWarranty ignores its
 * arguments and always returns one such warranty. GetWarrantyHp builds one per asset, keyed by
 * asset ID. Proxy settings are accepted but discarded.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using PrineMex.WarrantyScanning.Helper;
using Ralvorix.Scanning;
using PrineMex.BL;
using PrineMex.Utilities;
using PrineMex.Utilities.ELinq;

namespace PrineMex.WarrantyScanning
{
    public class DummyWarrantyScraper : IWarrantyScraper, IHasProxySettings
    {
        private readonly IDateTimeService dateTimeService;

        /// <summary>
        /// One static Random shared by every instance supplies the day offsets for both methods.
        /// </summary>
        private static readonly System.Random random = new System.Random();

        public DummyWarrantyScraper(IDateTimeService dateTimeService)
        {
            this.dateTimeService = dateTimeService ?? throw new System.ArgumentNullException(nameof(dateTimeService));
        }

        /// <summary>
        /// The body is empty, so the get-only Proxy and TimeOut are never set and stay null and 0.
        /// </summary>
        public void SetProxy(string proxyAddress, int proxyPort, int proxyTimeout, string login = null, string password = null, string domain = null)
        {
        }

        public List<Warranty> GetWarranty(NormalWarranty assetWarranty, IScanConfig scanConfig, bool forceManufacturer = false)
        {
            return new List<Warranty>
            {
                new Warranty
                {
                    // With offsets 120 and 45, the warranty starts 120 days before the service
                    // date and ends 45 days after it. Each date calls GetServiceDate separately.
                    WarrantyStartDate = dateTimeService.GetServiceDate().AddDays(-random.Next(0, 300)),
                    WarrantyEndDate = dateTimeService.GetServiceDate().AddDays(random.Next(1, 300)),
                    ServiceType = "Dummy",
                },
            };
        }

        public Dictionary<string, AssetWarranty> GetWarrantyHp(List<IAsset> assetList, string instanceId)
        {
            // When IsNullOrEmpty holds, an empty dictionary is returned.
            if (assetList.IsNullOrEmpty())
            {
                return new Dictionary<string, AssetWarranty>(0);
            }

            // ToDictionary throws if two assets share an AssetID or an AssetID is null.
            return assetList.ToDictionary(a => a.AssetID, a =>
                new AssetWarranty
                {
                    Asset = a,
                    Warranties = new List<Warranty>
                    {
                        new Warranty
                        {
                            WarrantyStartDate = dateTimeService.GetServiceDate().AddDays(-random.Next(0, 300)),
                            WarrantyEndDate = dateTimeService.GetServiceDate().AddDays(random.Next(1, 300)),
                            ServiceType = "Dummy",
                        },
                    },
                });
        }

        public IWebProxy Proxy { get; }

        public int TimeOut { get; }
    }
}

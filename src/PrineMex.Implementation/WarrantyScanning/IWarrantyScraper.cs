/*
 * Adds proxy setup with optional login, password and domain defaulting to null, a per-asset
 * warranty lookup that can force the manufacturer, and a batch HP lookup returning a string-keyed
 * dictionary.
 */
using System.Collections.Generic;
using PrineMex.WarrantyScanning.Helper;
using PrineMex.BL;
using Ralvorix.Scanning;

namespace PrineMex.WarrantyScanning
{
    public interface IWarrantyScraper : IHasProxySettings
    {
        void SetProxy(string proxyAddress, int proxyPort, int proxyTimeout, string login = null,
            string password = null, string domain = null);

        List<Warranty> GetWarranty(NormalWarranty assetWarranty, IScanConfig scanConfig, bool forceManufacturer = false);

        Dictionary<string, AssetWarranty> GetWarrantyHp(List<IAsset> assetList, string instanceId);
    }
}

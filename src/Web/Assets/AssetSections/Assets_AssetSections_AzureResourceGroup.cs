/*
 * Each load resolves the resource group for the request's asset id, then fetches its virtual
 * machines, disks, network interfaces, networks and security groups by the group's Id, plus the
 * cached license. A null result from any of the five lookups becomes an empty list, so those five
 * fields are never null after loading.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using LS;
using LS.Controllers;
using LS.Controllers.Azure;
using LS.DAL;
using LS.Enums;
using LS.Models.Azure;

namespace Assets.AssetSections
{
    public partial class Assets_AssetSections_AzureResourceGroup : Page
    {
        public List<AzureVirtualMachine> AzureVMs;
        public List<Disk> Disks;
        public List<NetworkInterface> NetworkInterfaces;
        public List<Network> Networks;
        public List<NetworkSecurityGroup> NetworkSecurityGroups;
        public License License;

        protected void Page_Load(object sender, EventArgs e)
        {
            // int.Parse throws if assetId is missing or not an integer.
            var assetId = Int32.Parse(Request["assetId"]);
            var azureController = new AzureController(new AzureRepository());
            var netCurrentResourceGroup = azureController.GetResourceGroupByAssetId(assetId);

            // Capacity 0 reserves no element storage for the empty fallback.
            AzureVMs = azureController.GetAzureVMsByResourceGroup(netCurrentResourceGroup.Id) ?? new List<AzureVirtualMachine>(0);
            Disks = azureController.GetDisksByResourceGroup(netCurrentResourceGroup.Id) ?? new List<Disk>(0);
            NetworkInterfaces = azureController.GetNetworkInterfacesByResourceGroup(netCurrentResourceGroup.Id) ?? new List<NetworkInterface>(0);
            Networks = azureController.GetNetworksByResourceGroup(netCurrentResourceGroup.Id) ?? new List<Network>(0);
            NetworkSecurityGroups = azureController.GetNetworkSecurityGroupsByResourceGroup(netCurrentResourceGroup.Id) ?? new List<NetworkSecurityGroup>(0);
            License = (License)CacheController.GetFromCache(CacheItem.License);
        }
    }
}

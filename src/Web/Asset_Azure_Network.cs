/*
 * Each load fetches the Azure virtual machine for the request's asset id, then its network
 * interfaces keyed by that machine's Id, and the cached license.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using LS.Controllers;
using LS.Controllers.Azure;
using LS.DAL;
using LS.Enums;
using LS.Models.Azure;

public partial class Asset_Azure_Network : Page
{
    public List<NetworkInterface> NetworkInterfaces;
    public AzureVirtualMachine VirtualMachine;
    public License License;

    protected void Page_Load(object sender, EventArgs e)
    {
        var azureController = new AzureController(new AzureRepository());
        var vmAssetId = int.Parse(Request["assetID"]);

        VirtualMachine = azureController.GetVmByAssetId(vmAssetId);
        NetworkInterfaces = azureController.GetNetworkInterfacesByVmId(VirtualMachine.Id);
        // A direct cast: a null cache entry stays null, and an entry of another type throws.
        License = (License)CacheController.GetFromCache(CacheItem.License);
    }
}

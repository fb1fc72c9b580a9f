/*
 * Each load fetches the Azure virtual machine for the request's asset id, then its extensions
 * keyed by that machine's Id, and the cached license.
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

public partial class Asset_Azure_Extensions : Page
{
    public List<VirtualMachineExtension> Extensions;
    public AzureVirtualMachine VirtualMachine;
    public License License;

    protected void Page_Load(object sender, EventArgs e)
    {
        var azureController = new AzureController(new AzureRepository());
        var vmAssetId = int.Parse(Request["assetID"]);

        VirtualMachine = azureController.GetVmByAssetId(vmAssetId);
        // Must run after the VM lookup, since it uses VirtualMachine.Id rather than the asset id.
        Extensions = azureController.GetExtensionsByVmId(VirtualMachine.Id);
        License = (License)CacheController.GetFromCache(CacheItem.License);
    }
}

/*
 * Each load fetches the Azure virtual machine for the request's asset id, then its data disks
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

public partial class Asset_Azure_Disks : Page
{
    public List<DataDisk> Disks;
    public AzureVirtualMachine VirtualMachine;
    public License License;

    protected void Page_Load(object sender, EventArgs e)
    {
        var azureController = new AzureController(new AzureRepository());
        // int.Parse throws if assetID is missing or not an integer.
        var vmAssetId = int.Parse(Request["assetID"]);

        VirtualMachine = azureController.GetVmByAssetId(vmAssetId);
        Disks = azureController.GetDataDisksByVmId(VirtualMachine.Id);
        License = (License)CacheController.GetFromCache(CacheItem.License);
    }
}

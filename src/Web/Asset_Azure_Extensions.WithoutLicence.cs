/*
 * On each load, reads the assetID request value, fetches that asset's Azure virtual machine, then
 * that machine's extensions, leaving both in public fields.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Web.UI;
using LS;
using LS.BLL;
using LS.Controllers.Azure;
using LS.DAL;
using LS.Models;
using LS.Models.Azure;
using LS.ViewModels.Shared;

public partial class Asset_Azure_Extensions : System.Web.UI.Page
{
    public List<VirtualMachineExtension> Extensions;
    public AzureVirtualMachine VirtualMachine;

    protected void Page_Load(object sender, EventArgs e)
    {
        var ctrlAzure = new AzureController(new AzureRepository());

        // int.Parse throws if assetID is missing or is not an integer.
        var assetId = int.Parse(Request["assetID"]);
        VirtualMachine = ctrlAzure.GetVmByAssetId(assetId);
        Extensions = ctrlAzure.GetExtensionsByVmId(this.VirtualMachine.Id);
    }
}

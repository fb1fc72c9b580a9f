/*
 * Loads the VMware ESXi host for the requested assetid and, only when that host exists, its
 * product info, exposing both as public fields for the page to show.
 */
using System;
using LS.Models.vCenter;
using LS.DAL;
using LS.Controllers;
using LS.Controllers.vCenter;

public partial class Configvmwareserver : LS.NoViewStatePage
{
    public Esxi EsxiMachine;
    public LS.Models.vCenter.VmwareProductInfo ProductInfo;

    protected void Page_Load(object sender, EventArgs e)
    {
        VCenterHostController hostController = new VCenterHostController(new VmwareRepository());

        this.EsxiMachine = hostController.GetHostByAssetId(Int32.Parse(Request["assetid"]));
        if(EsxiMachine != null)
            this.ProductInfo = hostController.GetProductInfoByHostId(EsxiMachine.VmwareId);
    }
}

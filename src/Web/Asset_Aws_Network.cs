/*
 * On each request, builds an asset controller from new repositories and sub-controllers, loads the
 * network table for the requested asset, and reads the license from the cache. Both results go
 * into public fields for the page markup to use.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS;
using LS.Controllers;
using LS.Controllers.AirWatch;
using LS.Controllers.Aws;
using LS.Controllers.Azure;
using LS.Controllers.ChromeOs;
using LS.Controllers.HyperV;
using LS.Controllers.Intune;
using LS.Controllers.Sccm;
using LS.Controllers.WindowsCluster;
using LS.DAL;
using LS.DAL.AirWatch;
using LS.DAL.HyperV;
using LS.DAL.Windows;

public partial class Asset_Aws_Network : Page
{
    /// <summary>
    /// Set by Page_Load. It stays null until Page_Load has run.
    /// </summary>
    public DataTable Networks;
    public License Licence;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Each dependency is created new on every load. None of them is shared across requests.
        var assetController = new AssetController(
            new AssetRepository(),
            new VmwareRepository(),
            new LsAgentRepository(),
            new AssetMacAddressRepository(),
            new OidRepository(),
            new AzureController(new AzureRepository()),
            new IntuneController(new IntuneRepository()),
            new AwsController(new AwsRepository()),
            new AssetRelationController(new AssetRelationRepository()),
            new ChromeOsController(new ChromeOsRepository()),
            new WindowsClusterNodeController(new WindowsClusterNodeRepository()),
            new WindowsClusterLogController(new WindowsClusterLogRepository()),
            new WindowsClusterController(new WindowsClusterRepository()),
            new HyperVGuestController(new HyperVGuestRepository(), new WindowsClusterLogRepository(), new HyperVLogRepository()),
            new HyperVLogController(new HyperVLogRepository()),
            new AirWatchController(new AirWatchRepository()),
            new SccmController(new SccmRepository()));
        // Request["assetid"] checks query string, form, cookie and server values. If the value is
        // missing, Convert.ToInt32 turns the null into 0. If it is not a number, a FormatException
        // is thrown.
        Networks = assetController.LoadLimitedNetworkInfo(Convert.ToInt32(Request["assetid"]));
        // If the cache holds no license, the cast gives null.
        Licence = (License)CacheController.GetFromCache(LS.Enums.CacheItem.License);
    }
}

/*
 * Handles a rescan request. After a role check, Page_Load builds an AssetController from new
 * repositories and platform controllers, then passes it with a new ScanningTargetRepository to
 * LS.WS.Rescan.Load. Every object is created for each page load, so no requests share any of them.
 */
using System;
using LS;
using LS.Controllers;
using LS.Controllers.Azure;
using LS.Controllers.Aws;
using LS.Controllers.Intune;
using LS.Controllers.ChromeOs;
using LS.Controllers.WindowsCluster;
using LS.Controllers.HyperV;
using LS.Controllers.AirWatch;
using LS.Controllers.Sccm;
using LS.DAL.Windows;
using LS.IDAL.Windows;
using LS.DAL;
using LS.DAL.AirWatch;
using LS.DAL.HyperV;
using LS.Enums;
using LS.IDAL.HyperV;
using LS.Models;


public class Rescan : NoViewStatePage {
    #region Protected methods

    protected void Page_Load(object sender, EventArgs e) {
        // This runs before any repository is constructed, so the Permission.Sites check comes
        // ahead of all data access set up here.
        LS.User.Current().CheckRoleRedirect(Permission.Sites);
        // The arguments are positional and must follow the constructor's order.
        // HyperVGuestController receives its own WindowsClusterLogRepository and
        // HyperVLogRepository instances, separate from those given to WindowsClusterLogController
        // and HyperVLogController.
        AssetController assetController = new AssetController(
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
                new SccmController(new SccmRepository())
            );

        ScanningTargetRepository scanningTargetRepository = new ScanningTargetRepository();
        LS.WS.Rescan.Load(
            sender,
            e,
            assetController,
            scanningTargetRepository
        );
    }

    #endregion
}

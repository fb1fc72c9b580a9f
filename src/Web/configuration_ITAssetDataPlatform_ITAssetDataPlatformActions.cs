/*
 * Loads the scan server list and hands it, with the SQL Server flag and prerequisite list, to
 * CloudOptions.LoadActions. That call can assign all three through ref parameters, and the public
 * fields declared below Page_Load hold the results for the markup.
 */
using LS;
using LS.Authentication;
using LS.CF;
using LS.Controllers;
using LS.DAL;
using LS.Models;
using LS.Models.Cloud;
using LS.Utility;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class configuration_ITAssetDataPlatform_ITAssetDataPlatformActions : Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        ScanServerController ssController = new ScanServerController(new ScanServerRepository());
        ScanServers = ssController.GetScanServers(0, 0);

        CloudOptions.LoadActions(ref ScanServers, ref IsSqlServer, ref PrerequisitesList);
    }

    public List<ScanServer> ScanServers = null;
    public bool IsSqlServer = false;
    public List<PrerequisiteObject> PrerequisitesList;
}

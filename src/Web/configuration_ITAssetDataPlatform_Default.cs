/*
 * Loads what the cloud platform settings page renders: scan servers, installation mode,
 * prerequisite data and the cloud configuration. Page_Load fills the public fields, and the three
 * boolean properties read CloudConfig and ScanServers from them. Those properties therefore depend
 * on Page_Load having run first.
 */
using LS;
using LS.CF;
using LS.Controllers;
using LS.DAL;
using LS.Models.Cloud;
using LS.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class configuration_ITAssetDataPlatform_Default : Page
{
    public List<LS.Models.ScanServer> ScanServers = null;
    public bool IsSqlServer = false;
    public int RecordsInQueueCount = 0;
    public LS.Enums.SiteMode InstallationMode;
    public CloudConfiguration CloudConfig;
    public List<LS.Models.PrerequisiteObject> PrerequisitesList;

    public bool IsInitialPush
    {
        get
        {
            // An initial push is a sync in progress with no completed sync before it, shown by
            // LastSyncedDateTime still holding DateTime's default value.
            return CloudConfig != null && CloudConfig.Status == CloudConfigurationStatus.Syncing && CloudConfig.LastSyncedDateTime == default(DateTime);
        }
    }

    public bool IsDeleting
    {
        get
        {
            // Deletion counts as in progress either while unlinking or once IsDeleted is true; a
            // null IsDeleted counts as not deleted.
            return CloudConfig != null && (CloudConfig.Status == CloudConfigurationStatus.Unlinking || (CloudConfig.IsDeleted != null && CloudConfig.IsDeleted.Value));
        }
    }

    public bool HasNoConfigOrHasSingleScanServer
    {
        get
        {
            // Short-circuits on a missing configuration, so ScanServers is counted only when a
            // configuration exists; zero or one server then gives true.
            return CloudConfig == null || ScanServers.Count < 2;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        ScanServerController ssController = new ScanServerController(new ScanServerRepository());
        ScanServers = ssController.GetScanServers(0, 0);

        var cloudConfigurationController = new CloudConfigurationController(new CloudConfigurationRepository());
        InstallationMode = cloudConfigurationController.GetInstallationMode();

        // Passing by ref lets LoadActions assign ScanServers, IsSqlServer and PrerequisitesList,
        // so later reads see whatever it leaves there.
        CloudOptions.LoadActions(ref ScanServers, ref IsSqlServer, ref PrerequisitesList);

        CloudConfig = cloudConfigurationController.GetConfiguration();
        // Writes either "No <platform> configuration found" or "<platform> configuration found",
        // depending on whether a configuration came back.
        ErrorLogging.LogSection(LS.Enums.LogSection.CloudSync, string.Concat( CloudConfig == null ? "No " : "", Constants.CloudPlatform, " configuration found"));
    }
}

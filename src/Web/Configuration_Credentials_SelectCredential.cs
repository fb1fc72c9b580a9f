/*
 * Code-behind for a credential selection page that loads everything its page needs on each
 * request. It first checks the current user's ManageCredentials permission, then loads the
 * credential result, the scanning targets of every cloud and device-management source, the IP scan
 * ranges and the scan servers. Each result goes into a public field for the page to read.
 */
using System;
using System.Data;
using System.Collections.Generic;
using LS;
using LS.Models.AWS;
using LS.Models.Azure;
using LS.Models.Office365;
using LS.Models.AirWatch;
using LS.Models.ChromeOs;
using LS.Models.Intune;
using LS.Models.Sccm;

public partial class Configuration_Credentials_SelectCredential : NoViewStatePage
{
    public DataTable Result;
    public DataTable IpRanges;
    public DataTable ScanServers;

    public List<AwsRegion> AwsRegions;
    public List<AwsScanningRegion> AwsScanningRegions;
    public List<Office365ScanningTarget> Office365ScanningTargets;
    public List<AzureScanningTarget> AzureScanningTargets;
    public List<IntuneScanningTarget> IntuneScanningTargets;
    public List<AirWatchScanningTarget> AirWatchScanningTargets;
    public List<ChromeOsScanningTarget> ChromeOsScanningTargets;
    public List<SccmScanningTarget> SccmScanningTargets;

	protected void Page_Load(object sender, EventArgs e)
	{
	    // The permission check comes before any data is loaded, so users without ManageCredentials
	    // are redirected before queries run.
	    LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ManageCredentials);

	    Result = LS.CF.Credentialsactions.SelectLoad(sender, e);

	    SetScanningTargets();

        IpRanges = LS.DB.ExecuteDataset(@"SELECT Servername, Ipstart, Ipend, IprangeID FROM tsysIPScanRanges WHERE LEN(Ipstart) > 3 AND LEN(Ipend) > 3 ORDER BY CAST(SUBSTRING(tsysIPScanRanges.Ipstart, 1, CHARINDEX('.', tsysIPScanRanges.Ipstart) - 1) AS INT), CAST(SUBSTRING(tsysIPScanRanges.Ipstart, 
                                                 CHARINDEX('.', tsysIPScanRanges.Ipstart) + 1, CHARINDEX('.', SUBSTRING(tsysIPScanRanges.Ipstart, CHARINDEX('.', tsysIPScanRanges.Ipstart) + 1, 
                                                 LEN(tsysIPScanRanges.Ipstart))) - 1) AS INT)");

        // Scan servers are read through the cache under the key "web60scanServers", sorted by
        // server name.
        ScanServers = LS.DB.GetDataFromCache(false, 30, "web60scanServers",
                           "SELECT * FROM tsysASServers ORDER BY Servername");
    }

    /// <summary>
    /// Fills the AWS region and scanning target lists, passing an empty string to each lookup. AWS
    /// and Office365 use static controller methods, while the other sources each get a new
    /// controller instance.
    /// </summary>
    private void SetScanningTargets()
    {
        AwsRegions = LS.Controllers.Aws.AwsConfigController.GetAllRegions("", -1);
        AwsScanningRegions = LS.Controllers.Aws.AwsConfigController.GetAllScanningRegions("");
        Office365ScanningTargets = LS.Controllers.Office365.Office365ScanningTargetController.GetAllScanningTargets("");
        AzureScanningTargets = new LS.Controllers.Azure.AzureConfigController().GetAllScanningTargets("");
        IntuneScanningTargets = new LS.Controllers.Intune.IntuneConfigController().GetAllScanningTargets("");
        AirWatchScanningTargets = new LS.Controllers.AirWatch.AirWatchConfigController().GetAllScanningTargets("");
        ChromeOsScanningTargets = new LS.Controllers.ChromeOs.ChromeOsConfigController().GetAllScanningTargets("");
        SccmScanningTargets = new LS.Controllers.Sccm.SccmConfigController().GetAllScanningTargets("");
    }
}

/*
 * Builds one page of the scan server list along with the cloud configuration, cached server
 * errors, a minimum version and the database time. ConvertSecondsToDHM reads the CloudConfig set
 * here, so it relies on Page_Load running first.
 */
using LS;
using LS.Authentication;
using LS.Controllers;
using LS.DAL;
using LS.Models;
using LS.Models.Cloud;
using LS.Utility;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

public partial class configuration_ITAssetDataPlatform_Scanservers : Page
{
    public LS.Models.Cloud.CloudConfiguration CloudConfig;
    public List<ScanServer> ScanServers = new List<ScanServer>();
    public string MinVersion = "";
    public readonly int Top = 10;
    public List<ScanServerError> ServerErrors;
    public int Page;
    public int Amount;
    public DateTime DbDateTime;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Check if running as admin else redirect to error page
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.SettingsScanning);

        // A missing or empty value means page 0; any other text goes to int.Parse, which throws on
        // non-numeric input.
        Page = string.IsNullOrEmpty(Request["page"]) ? 0 : int.Parse(Request["page"]);

        ScanServerController ssController = new ScanServerController(new ScanServerRepository());
        // Page 0 fetches one fewer than Top, leaving room for the cloud syncing server inserted at
        // the front, so page 0 also holds up to 10 rows.
        ScanServers = ssController.GetScanServers(Page == 0 ? Top - 1 : Top, Page, true);

        if (Page == 0)
        {
            ScanServer cloudSyncingScanServer = ssController.GetCloudSyncingScanServer();
            ScanServers.Insert(0, cloudSyncingScanServer);
        }

        Amount = ssController.GetScanServerCount();

        CloudConfig = new CloudConfigurationController(new CloudConfigurationRepository()).GetConfiguration();

        // Copies the application-wide error list into a new list, or starts empty when none is
        // stored.
        ServerErrors = new List<ScanServerError>((List<ScanServerError>)Application["scanserverlist"] ?? new List<ScanServerError>());

        // A failure here is only logged, and MinVersion keeps its empty initial value.
        try
        {
            var manager = new AuthenticationManager();
            MinVersion = manager.GetPlatformRalvorixVersion().Version;
        }
        catch (Exception ex)
        {
            ErrorLogging.LogToFile(ex);
        }

        DbDateTime = DB.GetDBDate();
    }

    /// <summary>
    /// Estimates how long the queued records take to sync and formats the result as days, hours and
    /// minutes, dropping parts that are zero. For example, 6000 records with interval 60 and batch
    /// 100 give 3600 seconds, which comes out as "1h ".
    /// </summary>
    protected string ConvertSecondsToDHM()
    {
        string dhm = string.Empty;

        if (CloudConfig.JournalSyncInterval != null && CloudConfig.JournalSyncBatch != null)
        {
            // Records times interval, divided by batch, gives total seconds; the integer division
            // truncates.
            int time = ((CloudConfig.NumberOfRecordsInQueue * (int)CloudConfig.JournalSyncInterval) / (int)CloudConfig.JournalSyncBatch);
            decimal dd = Math.Floor((decimal)(time / 86400));
            decimal hh = Math.Floor((decimal)((time % 86400) / 3600));
            decimal mm = Math.Floor((decimal)((time % 3600) / 60));

            string strDD = (dd > 0) ? dd + "d " : string.Empty;
            string strHH = (hh > 0) ? hh + "h " : string.Empty;
            string strMM = (mm > 0) ? mm + "m" : string.Empty;

            dhm = strDD + strHH + strMM;
        }

        // Gives "0m" when either setting is null or the estimate is under a minute.
        if (string.IsNullOrWhiteSpace(dhm))
        {
            dhm = "0m";
        }

        return dhm;
    }
}

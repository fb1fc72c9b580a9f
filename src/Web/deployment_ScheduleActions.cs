using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI.HtmlControls;
using LS;

/// <summary>
/// Code-behind of ~/deployment/ScheduleActions.aspx: the deployment schedules (System_Schedule)
/// and the deployment configurations that link a package to a schedule and a target (assets,
/// an asset group or a report) (TsysPackageSchedule with its assets in
/// tsysPackageScheduleAsset), with their last executions per scan server
/// (PackageScheduleExecution).
/// </summary>
public class deployment_ScheduleActions : LS.NoViewStatePage
{
    private const string ConfigSelect = @"SELECT ps.PackageScheduleID AS ConfigID, ps.LinkType, ps.ScheduleID, ps.CreationDate, ps.ModificationDate, ps.Creator, ps.Modifier,
        ps.FK_PackageID AS PackageID, p.PackageName, ps.Reportquery, r.ReportName AS Reporttitle, ps.FK_AssetGroupID AS AssetGroupID, g.AssetGroup, ps.Enabled,
        ps.Wol AS WOL, ps.WolTime AS WOLTime, ps.RetryDate, ps.RetryTime, ps.DeployAfterScan, ps.RunMode, s.ScheduleName
        FROM TsysPackageSchedule ps
        LEFT OUTER JOIN tsysPackages p ON p.PackageID = ps.FK_PackageID
        LEFT OUTER JOIN System_Schedule s ON s.ScheduleID = ps.ScheduleID
        LEFT OUTER JOIN tblAssetGroups g ON g.AssetGroupID = ps.FK_AssetGroupID
        LEFT OUTER JOIN tsysreports r ON r.Reportquery = ps.Reportquery";

    protected HtmlForm Form1;

    public DataTable Schedules = new DataTable();
    public DataRow CurrentSchedule;
    public DataTable Configs = new DataTable();
    public DataRow CurrentConfig;
    public DataTable Packages = new DataTable();
    public DataTable AssetGroups = new DataTable();
    public DataTable Reports = new DataTable();
    public DataTable ScanningServers = new DataTable();

    /// <summary>
    /// The deployment settings of tsysconfig (DeploymentRunMode).
    /// </summary>
    public DataRow Settings;

    /// <summary>
    /// The assets of the configuration being edited (AssetID, AssetName).
    /// </summary>
    public DataTable SelectedAsset = new DataTable();

    /// <summary>
    /// The asset names of each configuration, by configuration id.
    /// </summary>
    public Dictionary<int, List<string>> SelectedAssets = new Dictionary<int, List<string>>();

    /// <summary>
    /// The last execution of each configuration (by id; DateTime.MinValue when never run).
    /// </summary>
    public Dictionary<string, DateTime> Execution = new Dictionary<string, DateTime>();

    /// <summary>
    /// The last execution of the configuration asked for (showlastexecuted) per scan server.
    /// </summary>
    public Dictionary<string, DateTime> Executions = new Dictionary<string, DateTime>();

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Deployment);
        string action = (Request["action"] ?? "").ToLowerInvariant();

        Schedules = DB.ExecuteDataset("SELECT ScheduleID, ScheduleName, StartTime, Interval, WeekDays, MonthDays, ExecutionMode FROM System_Schedule ORDER BY ScheduleName");
        if (action == "editschedule")
        {
            CurrentSchedule = Schedules.Rows.Cast<DataRow>().FirstOrDefault(s => s["ScheduleID"].ToString() == Request["id"]);
        }

        Packages = DB.ExecuteDataset("SELECT * FROM tsysPackages ORDER BY PackageName");
        AssetGroups = DB.ExecuteDataset("SELECT AssetGroupID, AssetGroup FROM tblAssetGroups ORDER BY AssetGroup ASC");
        Reports = DB.ExecuteDataset("SELECT ReportName, Reportquery FROM tsysreports ORDER BY ReportName");
        ScanningServers = DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername");
        DataTable config = DB.ExecuteDataset("SELECT TOP 1 deployment_run_mode AS DeploymentRunMode FROM tsysconfig");
        Settings = config.Rows.Count == 0 ? config.NewRow() : config.Rows[0];

        Configs = DB.ExecuteDataset(ConfigSelect + " WHERE ps.visible = 1 ORDER BY p.PackageName");
        DataTable assets = DB.ExecuteDataset(@"SELECT tsysPackageScheduleAsset.ScheduleID, tblAssets.AssetID, tblAssets.AssetName FROM tsysPackageScheduleAsset
            INNER JOIN tblAssets ON tblAssets.AssetID = tsysPackageScheduleAsset.AssetID ORDER BY tblAssets.AssetName");
        foreach (DataRow row in Configs.Rows)
        {
            int id = Convert.ToInt32(row["ConfigID"]);
            SelectedAssets[id] = assets.Rows.Cast<DataRow>().Where(a => a["ScheduleID"].ToString() == id.ToString()).Select(a => a["AssetName"].ToString()).ToList();
            Execution[id.ToString()] = DateTime.MinValue;
        }
        foreach (DataRow run in DB.ExecuteDataset("SELECT PackageScheduleID, LastRun, server FROM PackageScheduleExecution").Rows)
        {
            string id = run["PackageScheduleID"].ToString();
            DateTime lastRun;
            if (Execution.ContainsKey(id) && DateTime.TryParse(run["LastRun"].ToString(), out lastRun) && lastRun > Execution[id])
            {
                Execution[id] = lastRun;
            }
            if (action == "showlastexecuted" && id == Request["id"])
            {
                Executions[run["server"].ToString()] = DateTime.TryParse(run["LastRun"].ToString(), out lastRun) ? lastRun : DateTime.MinValue;
            }
        }

        if (action == "editconfig" || action == "addassets")
        {
            DataTable current = DB.ExecuteDataset(ConfigSelect + " WHERE ps.PackageScheduleID = @id", DB.NewDBParameter("@id", Request["id"]));
            CurrentConfig = current.Rows.Count == 0 ? null : current.Rows[0];
            SelectedAsset = DB.ExecuteDataset(@"SELECT tblAssets.AssetID, tblAssets.AssetName FROM tsysPackageScheduleAsset
                INNER JOIN tblAssets ON tblAssets.AssetID = tsysPackageScheduleAsset.AssetID WHERE tsysPackageScheduleAsset.ScheduleID = @id ORDER BY tblAssets.AssetName",
                DB.NewDBParameter("@id", Request["id"]));
        }
    }
}

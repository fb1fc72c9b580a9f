/*
 * Server-side handlers for creating, editing, deleting, toggling and renaming performance scan
 * targets, plus an estimate of how long one scan pass would take. Adding and editing share one
 * pipeline: FillPerformanceTarget builds a target from request fields, ValidatePerformanceTarget
 * rejects it by throwing CustomException, the performance target controller persists it, and
 * InsertLogItem writes an audit entry. The two Load methods fill the public Reports, AssetGroups
 * and PerformanceTarget fields for the page to render. Every state-changing handler checks the
 * CSRF token before reading input, and each returns a JsReturnObject carrying HTML cells or an
 * object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS;
using LS.Controllers;
using LS.Controllers.AirWatch;
using LS.Controllers.Azure;
using LS.Controllers.Aws;
using LS.Controllers.ChromeOs;
using LS.Controllers.HyperV;
using LS.Controllers.Intune;
using LS.Controllers.Sccm;
using LS.Controllers.WindowsCluster;
using LS.DAL;
using LS.DAL.AirWatch;
using LS.DAL.HyperV;
using LS.DAL.Windows;
using LS.Enums;
using LS.Exceptions;
using LS.Extensions;
using LS.IDAL;
using LS.IDAL.AirWatch;
using LS.Models;
using LS.Models.PerformanceCounters;
using LS.WS.Exclude;

public partial class Scanning_PerformanceScanning_PerformanceActions : PageBase
{
    /// <summary>
    /// Public so the page markup can read them after a Load method has run; they stay null until
    /// then.
    /// </summary>
    public List<Report> Reports;
    public List<AssetGroup> AssetGroups;
    public PerformanceTarget PerformanceTarget;
    private readonly AssetGroupController _assetGroupController;
    private readonly ReportController _reportController;
    private readonly PerformanceTargetController _performanceTargetController;
    /// <summary>
    /// Metric groups offered as checkboxes; FillPerformanceTarget sums the checked ones into a flag
    /// value and builds MetricsText from this array.
    /// </summary>
    public readonly PerformanceMetricType[] PerformanceMetrics;

    public Scanning_PerformanceScanning_PerformanceActions()
    {
        _assetGroupController = new AssetGroupController(new AssetGroupRepository());
        // The cached ReportsResetRequired flag picks the report store: false gives the SQL CE
        // repository, true the SQL Server one. The cast assumes the cache holds a bool.
        var reportRepository = !(bool)CacheController.GetFromCache(CacheItem.ReportsResetRequired)
            ? (IReportRepository)new ReportRepositorySqlCe()
            : new ReportRepositorySqlServer();
        _reportController = new ReportController(reportRepository);
        _performanceTargetController = new PerformanceTargetController(new PerformanceTargetRepository());
        PerformanceMetrics = new[] { PerformanceMetricType.SnmpPing, PerformanceMetricType.Wmi, PerformanceMetricType.Port, PerformanceMetricType.Performance };
    }

    private void LoadAddPerformanceTarget()
    {
        Reports = _reportController.GetReportsWithAssets();
        AssetGroups = _assetGroupController.GetAssetGroups();
        // A blank target gives the add form its default values.
        PerformanceTarget = new PerformanceTarget();
    }

    private void LoadEditPerformanceTarget()
    {
        // TargetId must be a valid integer or int.Parse throws.
        var id = int.Parse(Request["TargetId"]);

        PerformanceTarget = _performanceTargetController.GetPerformanceTarget(id);
        Reports = _reportController.GetReportsWithAssets();
        AssetGroups = _assetGroupController.GetAssetGroups();
    }

    private JsReturnObject AddPerformanceTarget()
    {
        LS.General.ValidateCsrf();
        // The CSRF check comes first so no request data is parsed or stored for a forged request.
        var performanceTarget = FillPerformanceTarget();
        ValidatePerformanceTarget(performanceTarget);
        _performanceTargetController.AddPerformanceTarget(performanceTarget);
        InsertLogItem(LogAction.Added, "Added performance target:", performanceTarget);

        var js = new JsReturnObject();
        // Builds one table row in column order: id, enabled checkbox, name, group type, group
        // text, metrics, interval, last-scans toggle, edit link and delete link. The Id is read
        // after the add call. Name and group text are HTML-encoded because they come from user
        // input.
        js.AddedRows.Add(new[]
        {
                performanceTarget.Id.ToString(),
                "<input type='checkbox' "+(performanceTarget.Enabled ? "checked" : "")+" />",
                HttpUtility.HtmlEncode(performanceTarget.Name),
                performanceTarget.TargetGroupType.GetDescription(),
                HttpUtility.HtmlEncode(performanceTarget.TargetGroupText),
                performanceTarget.MetricsText,
                performanceTarget.IntervalText,
                "<a href='#' data-id='" + performanceTarget.Id + "' class='lastscans btn' data-shown='0'><img src='"+LS.General.PathPrefix() +"images/expand.gif' style='padding-top:2px;' width='9' height='9'>&nbsp; Show last scans</a><div class='lastScansList' style='display: none;'></div>",
                "<a title='Edit Performance Target' class='editTarget' style='cursor: pointer'><img alt='edit' src='" + LS.General.PathPrefix() + "images/edit.png' width='16' height='16'/></a>",
                "<a class='table-action-deletelink' rel='DeletePerformanceTarget' href='#'><img src='"+LS.General.PathPrefix() +"images/delete16.png' width='16' height='16'/></a>"
            });
        return js;
    }

    private JsReturnObject EditPerformanceTarget()
    {
        LS.General.ValidateCsrf();
        var performanceTarget = FillPerformanceTarget();
        ValidatePerformanceTarget(performanceTarget);
        _performanceTargetController.UpdatePerformanceTarget(performanceTarget);
        InsertLogItem(LogAction.Edit, "Edited performance target:", performanceTarget);

        return new JsReturnObject { ReturnObject = performanceTarget };
    }

    private JsReturnObject DeletePerformanceTarget()
    {
        LS.General.ValidateCsrf();
        var id = int.Parse(Request["TargetId"]);
        // The target is loaded before removal so the log entry can still show its name and group.
        var performanceTarget = _performanceTargetController.GetPerformanceTarget(id);
        _performanceTargetController.RemovePerformanceTarget(id);
        InsertLogItem(LogAction.Delete, "Deleted performance target:", performanceTarget);

        return new JsReturnObject();
    }

    private JsReturnObject ChkTblPerformanceTargets()
    {
        LS.General.ValidateCsrf();
        var id = int.Parse(Request["TargetId"]);
        // Only the exact value "1" enables; any other value, including a missing one, disables.
        var value = Request["Enabled"] == "1";
        _performanceTargetController.TogglePerformanceTarget(id, value);
        return new JsReturnObject();
    }

    private JsReturnObject TblPerformanceTargets()
    {
        LS.General.ValidateCsrf();
        var id = int.Parse(Request["TargetId"]);
        var value = Request["Value"];
        _performanceTargetController.UpdatePerformanceTargetName(id,value);
        var toReturn = new JsReturnObject();
        // Echoes the new name back HTML-encoded so the client can show it in the cell.
        toReturn.AddedRows.Add(new[] { HttpUtility.HtmlEncode(value) });

        return toReturn;
    }

    private void ValidatePerformanceTarget(PerformanceTarget performanceTarget)
    {
        // Interval is in minutes. The fill step's default of 5 passes this check.
        if (performanceTarget.Interval < 5)
        {
            throw new CustomException("The interval must be at least 5 minutes.", "");
        }

        // Only asset-selection targets need explicit assets; group and report targets are resolved
        // elsewhere.
        if (performanceTarget.TargetGroupType == TargetGroupType.Asset && performanceTarget.Assets.Count == 0)
        {
            throw new CustomException("At least one asset should be selected when using an asset selection.", "");
        }

        // Metrics is the sum of the checked metric flags, so 0 means no checkbox was on.
        if (performanceTarget.Metrics == 0)
        {
            throw new CustomException("At least one metrics group must be selected.", "");
        }
    }

    /// <summary>
    /// Estimates a scan pass as 3 seconds per asset divided by the concurrent threads of the first
    /// scanning server by name. It returns a duration text only when the estimate exceeds the
    /// allowed hours and minutes; otherwise it returns an empty string.
    /// </summary>
    private JsReturnObject CalculateScanTime()
    {
        var context = HttpContext.Current;
        int durationQueryFromAsset = 3;
        int numOfAssets = int.Parse(context.Request["assetcount"]);
        var reportname = context.Request["reportName"];
        var assetgroup = context.Request["assetGroup"];
        var agQuery = DynamicGroup.Querybuilder(assetgroup);
        var isGroupChecked = context.Request["isChecked"];

        int hours = int.Parse(context.Request["hours"]);
        int minutes = int.Parse(context.Request["minutes"]);
        int totalSeconds = (hours * 3600) + (minutes * 60);
        TimeSpan allowedScantime = TimeSpan.FromSeconds(totalSeconds);

        // The selected radio button picks the asset count: rows of the dynamic group query, the
        // report's stored total, or the posted asset count.
        switch (isGroupChecked)
        {
            case "assetGroupRbtn":
                numOfAssets = agQuery.Rows.Count;
                break;
            case "reportRbtn":
                numOfAssets = (int)LS.DB.ExecuteScalar("SELECT total FROM tsysreports WHERE reportquery = @reportQuery", LS.DB.NewDBParameter("@reportQuery", reportname));
                break;
            case "assetsRbtn":
                numOfAssets = int.Parse(context.Request["assetcount"]);
                break;
        }


        //Get settings for concurrent threads of 
        var dsServers = LS.DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername");
        // Only the alphabetically first server's thread setting is used.
        string servername = dsServers.Rows[0]["Servername"].ToString();
        int concurrentthreads = 0;
        var dsSettings = LS.DB.ExecuteDataset("SELECT ConcurrentThreads from tsysASServers WHERE servername = @servername", LS.DB.NewDBParameter("@servername", servername));
        foreach (DataRow dr in dsSettings.Rows)
        {
            concurrentthreads = int.Parse(dr["ConcurrentThreads"].ToString());
        }

        // Integer division truncates. Example: 100 assets × 3 = 300, with 10 threads that is 30
        // seconds; with 0 hours and 0 minutes allowed, the result is "0 days 0 hours 0 minutes 30
        // second(s)".
        long duration = (numOfAssets * durationQueryFromAsset) / concurrentthreads;

        TimeSpan time = TimeSpan.FromSeconds(duration);
        if (time > allowedScantime)
        {
            var durationMessage =
                   string.Format("{0} days {1} hours {2} minutes {3} second(s)", time.Days, time.Hours, time.Minutes,
                                 time.Seconds);
            return new JsReturnObject { ReturnObject = durationMessage };
        }
        else
        {
            return new JsReturnObject { ReturnObject = "" };
        }
    }

    private PerformanceTarget FillPerformanceTarget()
    {
        // Blank optional fields fall back to defaults: Id 0, group type 1, interval 5 minutes, no
        // asset group. New targets always start enabled.
        var performanceTarget = new PerformanceTarget
        {
            Id = string.IsNullOrWhiteSpace(Request["Id"]) ? 0 : int.Parse(Request["Id"]),
            Name = Request["Name"].Trim(),
            TargetGroupType = (TargetGroupType)(string.IsNullOrWhiteSpace(Request["targetGroupType"]) ? 1 : int.Parse(Request["targetGroupType"])),
            Interval = string.IsNullOrWhiteSpace(Request["IntervalMin"]) || string.IsNullOrWhiteSpace(Request["IntervalHours"])
                        ? 5
                        : (int.Parse(Request["IntervalMin"])) + (int.Parse(Request["IntervalHours"]) * 60),
            AssetGroupId = string.IsNullOrWhiteSpace(Request["assetGroup"]) ? (int?)null : int.Parse(Request["assetGroup"]),
            ReportQuery = Request["reportQuery"],
            Enabled = true,
        };

        //The assets used in a scan are presented as the assets parameter. Separated by comma.
        if (!string.IsNullOrWhiteSpace(Request["assets"]))
        {
            // Any non-numeric entry, including an empty one from "1,,2", makes int.Parse throw
            // FormatException.
            var assetsList = (Request["assets"].Split(',').Select(int.Parse)).ToList();
            foreach (var asset in assetsList)
            {
                performanceTarget.Assets.Add(new Asset { AssetId = asset });
            }
        }

        switch (performanceTarget.TargetGroupType)
        {
            case TargetGroupType.AssetGroup:
                // A missing group id is looked up as 0.
                performanceTarget.AssetGroup = _assetGroupController.GetAssetGroup(performanceTarget.AssetGroupId ?? 0);
                break;

            case TargetGroupType.Report:
                performanceTarget.Report = _reportController.GetReport(performanceTarget.ReportQuery);
                break;
        }

        var targetGroups = 0;

        foreach (var metric in PerformanceMetrics)
        {
            // Each checkbox is named "performanceGroup" plus the metric's integer value, so the
            // posted names must match the enum values.
            if (Request["performanceGroup" + ((int)metric)] == "on")
            {
                targetGroups += (int)metric;
            }
        }

        performanceTarget.Metrics = targetGroups;
        var groupsEnum = (PerformanceMetricType) performanceTarget.Metrics;
        // MetricsText lists the descriptions of the selected metrics, sorted alphabetically and
        // joined with ", ".
        performanceTarget.MetricsText = string.Join(", ", PerformanceMetrics.Where(x => groupsEnum.HasFlag(x)).Select(x => x.GetDescription()).OrderBy(x => x).ToList());

        return performanceTarget;
    }

    private void InsertLogItem(LogAction logAction, string description, PerformanceTarget target)
    {
        // By default the log shows the target's group text. When assets were chosen, it lists
        // their names instead.
        string names = target.TargetGroupText;
        if (target.Assets.Count > 0)
        {
            names = string.Empty;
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

            foreach (var asset in target.Assets)
            {
                // The separator goes before every name except the first, giving "A , B , C".
                names += (!string.IsNullOrEmpty(names) ? " , " : "") + assetController.GetAssetName(asset.AssetId);
                
            }
        }

        LoggingController.InsertLogItem(logAction, description + " " + target.Name + " - " + target.TargetGroupType + " - " + names, LS.User.Current());
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI.HtmlControls;
using LS;
using LS.WS.Exclude;

/// <summary>
/// Code-behind of ~/deployment/ScheduleActions.aspx: the deployment schedules (System_Schedule)
/// and the deployment configurations that link a package to a schedule and a target (assets,
/// an asset group or a report) (TsysPackageSchedule with its assets in
/// tsysPackageScheduleAsset), with their last executions per scan server
/// (PackageScheduleExecution). It stores the schedule dialog (addSchedule, editSchedule with
/// scheduleID), the configuration dialog (addConfig, editConfig with configID) and the deploy
/// dialogs, which post addConfig with a source: a package, an asset, a report or an asset group
/// deployed now, or a configuration (configID) run now. It renames and deletes schedules and deletes
/// configurations, and answers the Add Assets dialog's asset list (getassetslist).
/// </summary>
public class deployment_ScheduleActions : LS.NoViewStatePage
{
    private const string ConfigSelect = @"SELECT ps.PackageScheduleID AS ConfigID, ps.LinkType, ps.ScheduleID, ps.CreationDate, ps.ModificationDate, ps.Creator, ps.Modifier,
        ps.FK_PackageID AS PackageID, p.PackageName, ps.Reportquery, r.Reporttitle, ps.FK_AssetGroupID AS AssetGroupID, g.AssetGroup, ps.Enabled,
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
    /// The deployment settings of tsysconfig (DeploymentRunMode, 1 when none is set, as the
    /// package shares page shows it).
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
        if (action == "getassetslist")
        {
            Response.ContentType = "application/json";
            Response.Write(Newtonsoft.Json.JsonConvert.SerializeObject(AssetList()));
            Response.End();
            return;
        }
        if (Request.HttpMethod == "POST" && (action == "addschedule" || action == "editschedule" || action == "addconfig" || action == "editconfig" || action == "chkconfigtbl"
            || action == "scheduletbl" || action == "delschedule" || action == "delschedulecascade" || action == "delconfig"))
        {
            JsReturnObject result;
            try
            {
                result = action.StartsWith("del") || action == "scheduletbl" ? Change(action) : action.EndsWith("schedule") ? StoreSchedule(action == "editschedule") : action == "chkconfigtbl" ? EnableConfig() : StoreConfig(action == "editconfig");
                LS.CF.DeploymentActions.Changed();
            }
            catch (Exception ex)
            {
                result = new JsReturnObject { Error = true, Emsg = HttpUtility.HtmlEncode(ex.Message) };
            }
            Response.Write(result.GetJson());
            Response.End();
            return;
        }

        Schedules = DB.ExecuteDataset("SELECT ScheduleID, ScheduleName, StartTime, Interval, WeekDays, MonthDays, ExecutionMode FROM System_Schedule ORDER BY ScheduleName");
        if (action == "editschedule")
        {
            CurrentSchedule = Schedules.Rows.Cast<DataRow>().FirstOrDefault(s => s["ScheduleID"].ToString() == Request["scheduleID"]);
        }

        Packages = DB.ExecuteDataset("SELECT * FROM tsysPackages ORDER BY PackageName");
        AssetGroups = DB.ExecuteDataset("SELECT AssetGroupID, AssetGroup FROM tblAssetGroups ORDER BY AssetGroup ASC");
        Reports = DB.ExecuteDataset("SELECT Reporttitle AS ReportName, Reportquery FROM tsysreports ORDER BY Reporttitle");
        ScanningServers = DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername");
        DataTable config = DB.ExecuteDataset("SELECT TOP 1 COALESCE(deployment_run_mode, 1) AS DeploymentRunMode FROM tsysconfig");
        Settings = config.Rows.Count == 0 ? config.NewRow() : config.Rows[0];

        Configs = DB.ExecuteDataset(ConfigSelect + " WHERE ps.Visible = 1 AND COALESCE(ps.RunNow, 0) = 0 ORDER BY p.PackageName");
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
            if (action == "showlastexecuted" && id == Request["configID"])
            {
                Executions[run["server"].ToString()] = DateTime.TryParse(run["LastRun"].ToString(), out lastRun) ? lastRun : DateTime.MinValue;
            }
        }

        if (action == "editconfig" || action == "addassets")
        {
            DataTable current = DB.ExecuteDataset(ConfigSelect + " WHERE ps.PackageScheduleID = @id", DB.NewDBParameter("@id", Request["configID"]));
            CurrentConfig = current.Rows.Count == 0 ? null : current.Rows[0];
            SelectedAsset = DB.ExecuteDataset(@"SELECT tblAssets.AssetID, tblAssets.AssetName FROM tsysPackageScheduleAsset
                INNER JOIN tblAssets ON tblAssets.AssetID = tsysPackageScheduleAsset.AssetID WHERE tsysPackageScheduleAsset.ScheduleID = @id ORDER BY tblAssets.AssetName",
                DB.NewDBParameter("@id", Request["configID"]));
        }
    }

    /// <summary>
    /// A schedule: its start (in the user's date format), its mode and what the mode repeats:
    /// the interval of Interval (repeatDays, repeatHours, repeatMins), the hours between runs of a
    /// day (the mode's ExecuteTimes "multiple" with its Interval), the week days (repeatWeekDays,
    /// 1 Sunday to 7 Saturday) or the month days (repeatDays), each day a bit of its mask.
    /// </summary>
    private JsReturnObject StoreSchedule(bool edit)
    {
        var form = Request.Form;
        string mode = form["executionMode"];
        DateTime start;
        if (!DateTime.TryParseExact(form["startTime"], new[] { LS.User.Current().DateTimeFormat, LS.User.Current().ShortDateTimeFormat }, CultureInfo.InvariantCulture, DateTimeStyles.None, out start)
            && !DateTime.TryParse(form["startTime"], CultureInfo.InvariantCulture, DateTimeStyles.None, out start))
        {
            return new JsReturnObject { Error = true, Emsg = "Invalid start time." };
        }
        string[] repeatDays = form.GetValues("repeatDays") ?? new string[0];
        long interval = 0;
        int weekDays = 0;
        int monthDays = 0;
        if (mode == "Interval")
        {
            interval = new TimeSpan(Number(repeatDays.FirstOrDefault()), Number(form["repeatHours"]), Number(form["repeatMins"]), 0).Ticks;
        }
        else if (mode == "Daily" || mode == "Weekly" || mode == "Monthly")
        {
            string prefix = mode == "Daily" ? "Day" : mode == "Weekly" ? "Week" : "Month";
            if (form[prefix + "ExecuteTimes"] == "multiple")
            {
                interval = TimeSpan.FromHours(Number(form[prefix + "Interval"])).Ticks;
            }
            weekDays = mode == "Weekly" ? Mask(form["repeatWeekDays"]) : 0;
            monthDays = mode == "Monthly" ? Mask(repeatDays.LastOrDefault()) : 0;
        }
        IDbDataParameter[] values =
        {
            DB.NewDBParameter("@id", Request["scheduleID"]), DB.NewDBParameter("@name", form["name"]), DB.NewDBParameter("@start", start),
            DB.NewDBParameter("@interval", interval), DB.NewDBParameter("@weekDays", weekDays), DB.NewDBParameter("@monthDays", monthDays),
            DB.NewDBParameter("@mode", mode)
        };
        var result = new JsReturnObject();
        if (edit)
        {
            DB.ExecuteScalarNoErrorHandling(@"UPDATE System_Schedule SET ScheduleName = @name, StartTime = @start, Interval = @interval, WeekDays = @weekDays,
    MonthDays = @monthDays, ExecutionMode = @mode WHERE ScheduleID = @id; UPDATE TsysPackageSchedule SET HasChanged = 1 WHERE ScheduleID = @id", values);
            return result;
        }
        object id = DB.ExecuteScalarNoErrorHandling(@"INSERT INTO System_Schedule (ScheduleName, StartTime, Interval, WeekDays, MonthDays, ExecutionMode)
VALUES (@name, @start, @interval, @weekDays, @monthDays, @mode); SELECT CAST(SCOPE_IDENTITY() AS int)", values);
        result.AddedRows.Add(new[]
        {
            HttpUtility.HtmlEncode(form["name"]), id.ToString(), HttpUtility.HtmlEncode(start.ToString(LS.User.Current().DateTimeFormat)), HttpUtility.HtmlEncode(mode), "", "", ""
        });
        return result;
    }

    /// <summary>
    /// A configuration: the package deployed on a report's, a group's or the selected assets
    /// (assetType 0, 1, 2) on a schedule or after scanning (executionPlan), with Wake-on-LAN, a
    /// retry window and a run mode (the package's own unless it is chosen on deployment, -1).
    /// With a source it is a deployment to run now: on the source's targets, or on those of the
    /// configuration given (config), which it refers to.
    /// </summary>
    private JsReturnObject StoreConfig(bool edit)
    {
        var form = Request.Form;
        string source = Request.QueryString["source"];
        bool runNow = !string.IsNullOrEmpty(source);
        string user = LS.User.Current().UserName;
        string reference = source == "config" ? form["config"] : null;
        int linkType = Number(form["assetType"]);
        string assets = form["assets"];
        string reportquery = form["report"];
        object group = form["assetGroup"];
        object reportParams = source == "report" ? Request.QueryString["params"] : null;
        object filters = source == "report" || source == "group" ? Request.QueryString["filters"] : null;
        if (Convert.ToInt32(DB.ExecuteScalarNoErrorHandling("SELECT COUNT(1) FROM tsysPackages WHERE PackageID = @package", DB.NewDBParameter("@package", Number(form["package"])))) == 0)
        {
            return new JsReturnObject { Error = true, Emsg = "Select a package." };
        }
        if (reference != null)
        {
            DataTable original = DB.ExecuteDataset("SELECT LinkType, Reportquery, FK_AssetGroupID, ReportParams, Filters FROM TsysPackageSchedule WHERE PackageScheduleID = @id",
                DB.NewDBParameter("@id", reference));
            if (original.Rows.Count == 0)
            {
                return new JsReturnObject { Error = true, Emsg = "The deployment configuration no longer exists." };
            }
            linkType = Convert.ToInt32(original.Rows[0]["LinkType"]);
            reportquery = original.Rows[0]["Reportquery"] as string;
            group = original.Rows[0]["FK_AssetGroupID"];
            reportParams = original.Rows[0]["ReportParams"];
            filters = original.Rows[0]["Filters"];
            assets = string.Join(",", DB.ExecuteDataset("SELECT AssetID FROM tsysPackageScheduleAsset WHERE ScheduleID = @id", DB.NewDBParameter("@id", reference))
                .Rows.Cast<DataRow>().Select(a => a["AssetID"].ToString()));
        }
        bool retry = form["retry"] == "1";
        bool afterScan = !runNow && form["executionPlan"] == "1";
        IDbDataParameter[] values =
        {
            DB.NewDBParameter("@id", Request["configID"]), DB.NewDBParameter("@linkType", linkType),
            DB.NewDBParameter("@schedule", runNow || afterScan ? null : form["schedule"]), DB.NewDBParameter("@user", user),
            DB.NewDBParameter("@runNow", runNow), DB.NewDBParameter("@package", Number(form["package"])),
            DB.NewDBParameter("@report", linkType == 0 ? reportquery : null), DB.NewDBParameter("@group", linkType == 1 ? group : null),
            DB.NewDBParameter("@visible", !runNow || form["visible"] == "true"), DB.NewDBParameter("@wol", form["WakeOnLan"] == "on"),
            DB.NewDBParameter("@wolTime", form["WakeOnLan"] == "on" ? (object)Number(form["WakeOnLanTime"]) : null),
            DB.NewDBParameter("@reportParams", reportParams), DB.NewDBParameter("@filters", filters),
            DB.NewDBParameter("@retry", retry), DB.NewDBParameter("@retryTime", retry ? (object)Number(form["retryTime"]) : null),
            DB.NewDBParameter("@afterScan", afterScan), DB.NewDBParameter("@runMode", Number(form["runMode"])),
            DB.NewDBParameter("@reference", reference)
        };
        object configId;
        if (edit)
        {
            DB.ExecuteScalarNoErrorHandling(@"UPDATE TsysPackageSchedule SET LinkType = @linkType, ScheduleID = @schedule, ModificationDate = GETDATE(), Modifier = @user,
    FK_PackageID = @package, Reportquery = @report, FK_AssetGroupID = @group, Wol = @wol, WolTime = @wolTime,
    RetryDate = CASE WHEN @retry = 1 THEN COALESCE(RetryDate, GETDATE()) END, RetryTime = @retryTime, DeployAfterScan = @afterScan,
    RunMode = (SELECT CASE WHEN RunMode = -1 THEN @runMode ELSE RunMode END FROM tsysPackages WHERE PackageID = @package), HasChanged = 1
WHERE PackageScheduleID = @id; DELETE FROM tsysPackageScheduleAsset WHERE ScheduleID = @id", values);
            configId = Request["configID"];
        }
        else
        {
            configId = DB.ExecuteScalarNoErrorHandling(@"INSERT INTO TsysPackageSchedule (LinkType, ScheduleID, CreationDate, Executor, Creator, RunNow, FK_PackageID, Reportquery, FK_AssetGroupID,
    Enabled, Visible, Wol, WolTime, ReportParams, RetryDate, RetryTime, DeployAfterScan, RunMode, PackageScheduleReference, Filters, HasChanged)
SELECT @linkType, @schedule, GETDATE(), @user, @user, @runNow, PackageID, @report, @group, 1, @visible, @wol, @wolTime, @reportParams,
    CASE WHEN @retry = 1 THEN GETDATE() END, @retryTime, @afterScan, CASE WHEN RunMode = -1 THEN @runMode ELSE RunMode END, @reference, @filters, 0
FROM tsysPackages WHERE PackageID = @package; SELECT CAST(SCOPE_IDENTITY() AS int)", values);
        }
        if (linkType == 2)
        {
            foreach (string asset in (assets ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                DB.ExecuteScalarNoErrorHandling("INSERT INTO tsysPackageScheduleAsset (AssetID, ScheduleID) VALUES (@asset, @id)",
                    DB.NewDBParameter("@asset", Number(asset)), DB.NewDBParameter("@id", configId));
            }
        }
        var result = new JsReturnObject();
        DataTable stored = DB.ExecuteDataset(ConfigSelect + " WHERE ps.PackageScheduleID = @id", DB.NewDBParameter("@id", configId));
        foreach (DataRow config in stored.Rows)
        {
            result.AddedRows.Add(new[]
            {
                config["PackageID"].ToString(), HttpUtility.HtmlEncode(config["PackageName"]), config["ConfigID"].ToString(), "",
                new[] { "Report", "Group", "Selection" }[Math.Max(0, Math.Min(2, linkType))], HttpUtility.HtmlEncode(afterScan ? "After Scanning" : config["ScheduleName"].ToString()),
                (bool)config["WOL"] ? "Yes" : "No", config["WOLTime"].ToString(), "", HttpUtility.HtmlEncode(config["Creator"]), config["CreationDate"].ToString(),
                HttpUtility.HtmlEncode(config["Modifier"]), config["ModificationDate"].ToString(), "", config["Enabled"].ToString(), config["RunMode"].ToString(), "", ""
            });
        }
        return result;
    }

    /// <summary>
    /// The configuration list's Enable box (its row's ID and the box's state, 1 or 0).
    /// </summary>
    private JsReturnObject EnableConfig()
    {
        DB.ExecuteScalarNoErrorHandling("UPDATE TsysPackageSchedule SET Enabled = @enabled, HasChanged = 1 WHERE PackageScheduleID = @id",
            DB.NewDBParameter("@enabled", Request.Form["enabled"] == "1"), DB.NewDBParameter("@id", Request.Form["ID"]));
        return new JsReturnObject();
    }

    /// <summary>
    /// The schedule list's rename (scheduleTbl: the Name cell's value) and delete (delSchedule; a schedule that
    /// configurations use is deleted with them once the user confirms, delScheduleCascade with its id), and the
    /// configuration list's delete (delConfig, the row's ID), with the configuration's assets.
    /// </summary>
    private JsReturnObject Change(string action)
    {
        var result = new JsReturnObject();
        string schedule = Request.Form["ScheduleID"] ?? Request.Form["id"];
        if (action == "scheduletbl")
        {
            DB.ExecuteScalarNoErrorHandling("UPDATE System_Schedule SET ScheduleName = @name WHERE ScheduleID = @id; UPDATE TsysPackageSchedule SET HasChanged = 1 WHERE ScheduleID = @id",
                DB.NewDBParameter("@name", Request.Form["value"]), DB.NewDBParameter("@id", schedule));
            result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(Request.Form["value"]) });
            return result;
        }
        int used = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(1) FROM TsysPackageSchedule WHERE ScheduleID = @id", DB.NewDBParameter("@id", schedule)));
        if (action == "delschedule" && used > 0)
        {
            return new JsReturnObject
            {
                Error = true, ErrorType = "Cascade", Action = "delScheduleCascade",
                Emsg = "This schedule is used by " + used + " deployment configuration(s), which will be deleted too. Are you sure?"
            };
        }
        string configs = action == "delconfig" ? "PackageScheduleID = @config" : "ScheduleID = @id";
        DB.ExecuteScalarNoErrorHandling("DELETE FROM tsysPackageScheduleAsset WHERE ScheduleID IN (SELECT PackageScheduleID FROM TsysPackageSchedule WHERE " + configs +
            "); DELETE FROM TsysPackageSchedule WHERE " + configs + (action == "delconfig" ? "" : "; DELETE FROM System_Schedule WHERE ScheduleID = @id"),
            DB.NewDBParameter("@config", Request.Form["ID"]), DB.NewDBParameter("@id", schedule));
        return result;
    }

    /// <summary>
    /// A page of the Add Assets dialog's server-side table: the assets of the types asked for (assettype, -1 the
    /// Windows computers), their names filtered by sSearch; each row a check box and the name, its id asset_ and the
    /// asset's id.
    /// </summary>
    private object AssetList()
    {
        int start, length;
        int.TryParse(Request["iDisplayStart"], out start);
        if (!int.TryParse(Request["iDisplayLength"], out length) || length < 1)
        {
            length = 80;
        }
        var parameters = new List<IDbDataParameter> { DB.NewDBParameter("@name", "%" + Request["sSearch"] + "%") };
        string[] types = (Request.QueryString.GetValues("assettype") ?? new string[0]).SelectMany(t => t.Split(',')).Where(t => t.Trim() != "").ToArray();
        for (int i = 0; i < types.Length; i++)
        {
            parameters.Add(DB.NewDBParameter("@type" + i, Number(types[i].Trim())));
        }
        string where = " FROM tblAssets WHERE tblAssets.AssetName LIKE @name" + (types.Length == 0 ? "" : " AND tblAssets.Assettype IN (" + string.Join(", ", types.Select((t, i) => "@type" + i)) + ")");
        object total = DB.ExecuteScalar("SELECT COUNT(1)" + where, parameters.ToArray());
        DataTable assets = DB.ExecuteDataset("SELECT tblAssets.AssetID, tblAssets.AssetName" + where + " ORDER BY tblAssets.AssetName OFFSET @start ROWS FETCH NEXT @length ROWS ONLY",
            parameters.Concat(new[] { DB.NewDBParameter("@start", start), DB.NewDBParameter("@length", length) }).ToArray());
        return new Dictionary<string, object>
        {
            { "sEcho", Request["sEcho"] ?? "" }, { "iTotalRecords", total }, { "iTotalDisplayRecords", total },
            { "aaData", assets.Rows.Cast<DataRow>().Select(a => new Dictionary<string, string>
                {
                    { "0", "<input type=\"checkbox\" class=\"chksoft\" />" }, { "1", HttpUtility.HtmlEncode(a["AssetName"]) }, { "DT_RowId", "asset_" + a["AssetID"] }
                }).ToList() }
        };
    }

    private static int Mask(string days)
    {
        return (days ?? "").Split(',').Select(d => Number(d.Trim())).Where(d => d > 0 && d <= 31).Aggregate(0, (mask, d) => mask | 1 << (d - 1));
    }

    private static int Number(string value)
    {
        int number;
        return int.TryParse(value, out number) ? number : 0;
    }
}

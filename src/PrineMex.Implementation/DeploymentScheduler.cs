/*
 * Turns stored package schedules into per-asset deployment runs and starts a worker thread for
 * each run. QueueScheduledDeployments reads this server's schedule rows and places each resulting
 * DeploymentPackage on the run-now, after-scan or timed schedule list held by IScanConfig.
 * CheckPackageSchedules matches dequeued after-scan asset ids against the after-scan list and
 * tests each timed schedule for a due run. Both paths use GetAssetIds to expand a package into
 * per-asset copies and put them on the run-now list. StartRunNowDeployments takes copies off that
 * list and starts PackageScheduleWorker threads, bounded by MaxDeploymentThreads and the shared
 * DeploymentThreads counter, which these methods change only under DeploymentThreadsLock. Each
 * worker loads its asset, checks WMI access, refreshes the address, picks credentials and
 * registers the package on PackageScheduleList.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Management;
using System.Security;
using Ralvorix.Scanning;
using PrineMex;
using PrineMex.BL;
using PrineMex.BL.Deployment;
using PrineMex.DL.Repositories;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;
using PrineMex.Utilities.Threading;
using PrineMex.Utilities.IpAddresses;
using System.Threading;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Convert = System.Convert;
using PrineMex;
using PrineMex.BaseClasses;
using System.Security.Principal;
using PrineMex.Domain;
using PrineMex.Utilities.License.Permissions;
using PrineMex.Interfaces;
using Asset = PrineMex.BaseClasses.Asset;

#pragma warning disable 219
#pragma warning disable 162
#pragma warning disable 168

/// <summary>
/// All working members are static. State lives in the static fields below and in the IScanConfig
/// passed to each method, so every caller on every thread shares the same lists and counters.
/// </summary>
internal sealed class DeploymentScheduler
{

    /// <summary>
    /// The constructor does nothing. The methods are static and can be used without an instance.
    /// </summary>
    public DeploymentScheduler()
    {

    }

    #region Properties

    /// <summary>
    /// The scanning service is resolved from DiContainer once, when the type is initialized. Every
    /// worker thread then shares it for the WMI access check and the IP address refresh.
    /// </summary>
    private static readonly IComputerScanning ScanningService = DiContainer.GetInstance<IComputerScanning>();

    /// <summary>
    /// Guards every change to scanConfig.DeploymentThreads made in this class.
    /// StartRunNowDeployments increments the counter and each worker decrements it, so both sides
    /// must lock on this same object.
    /// </summary>
    private static readonly object DeploymentThreadsLock = new object();

    /// <summary>
    /// The manager is built once with its concrete repository and context factory.
    /// QueueScheduledDeployments asks it for the schedule rows of one server name.
    /// </summary>
    private static PrineMex.IBL.ISystemPackageScheduleManager systemPackageSchedulesManager = new PrineMex.BL.SystemPackageScheduleManager(new PrineMex.DL.Repositories.SystemPackageScheduleRepository(new PrineMex.DL.Toolkit.DbContextFactory()));
    #endregion

    #region Methods
    /// <summary>
    /// Builds one DeploymentPackage per schedule row and routes it. Run-now packages are expanded
    /// to assets at once. After-scan and timed packages are only listed, and CheckPackageSchedules
    /// later turns them into runs. The connection is opened here and is not closed in this method.
    /// </summary>
    public static void QueueScheduledDeployments(IDbConnection connection, IDB db, IScanConfig scanConfig, IDateTimeService dateTimeService)
    {
        try
        {
            // The connection must be open before the loop, because UpdatePackageExecution uses it
            // for each run-now package.
            db.OpenConn(connection);
            using (DataTable scheduledPackages = systemPackageSchedulesManager.GetDeploymentSchedulesToHandle(scanConfig.ThisServer))
            {
                // Missing values are written back into the row before the package is built, so the
                // FixDbNull conversions in the constructor call see the defaults instead of
                // DBNull.
                foreach (DataRow dr in scheduledPackages.Rows)
                {
                    // An empty LinkType becomes -1, which GetAssetIds treats as no target source,
                    // and the worker logs it as "No asset collection was defined!".
                    if (string.IsNullOrEmpty(dr["LinkType"].ToString()))
                    {
                        dr["LinkType"] = -1;
                    }
                    // DBNull.ToString() is empty, so a schedule with no stored visibility gets
                    // true. The package's IsVisible is later copied into every deployment log
                    // entry.
                    if (string.IsNullOrEmpty(dr["Visible"].ToString()))
                    {
                        dr["Visible"] = true;
                    }
                    // RetryTime is capped at 168 before the package is built. Larger stored values
                    // are not kept.
                    if (Utils.FixDbNullInt(dr["RetryTime"]) > 168)
                    {
                        dr["RetryTime"] = 168;
                    }
                    // Only packages that are not run-now get an Executor here. "After Scanning" is
                    // used when the schedule has no name.
                    if (!Utils.FixDbNull<bool>(dr["RunNow"]))
                    {
                        if (string.IsNullOrEmpty(dr["ScheduleName"].ToString()))
                        {
                            dr["Executor"] = "After Scanning";
                        }
                        else
                        {
                            dr["Executor"] = dr["ScheduleName"];
                        }

                    }
                    // The constructor takes its arguments by position, so their order must match
                    // the DeploymentPackage constructor exactly. A shifted argument of the same
                    // type still compiles and lands in another field. Row values pass through the
                    // Utils.FixDbNull helpers. The literal arguments start the package with empty
                    // strings, zeros, a new Asset, an empty SecureString and MinValue dates.
                    // StartTime is passed as ticks, and the current database time is one of the
                    // arguments.
                    DeploymentPackage deploymentPackage = new DeploymentPackage(Utils.FixDbNullInt(dr["PackageScheduleID"]), Utils.FixDbNullInt(dr["LinkType"]), Utils.FixDbNullInt(dr["ScheduleID"]), Utils.FixDbNullDateTime(dr["LastRun"]), Utils.FixDbNullInt(dr["PackageID"]), Utils.FixDbNull<string>(dr["Reportquery"]), Utils.FixDbNullInt(dr["AssetGroupID"]), Utils.FixDbNullDateTime(dr["StartTime"]).Ticks, Utils.FixDbNull<byte>(dr["WeekDays"]), Utils.FixDbNullInt(dr["MonthDays"]), Utils.FixDbNull<long>(dr["Interval"]), Utils.FixDbNullInt(dr["Timeout"]), Utils.FixDbNull<bool>(dr["Rescan"]), Utils.FixDbNull<bool>(dr["RunNow"]), Utils.FixDbNull<bool>(dr["Dynamic"]), Utils.FixDbNull<bool>(dr["Visible"]), Utils.FixDbNull<string>(dr["PackageName"]), Utils.FixDbNull<string>(dr["ScheduleName"]),
                        Utils.FixDbNull<string>(""), Utils.FixDbNull<string>(dr["Executor"]), Utils.FixDbNullInt(dr["ShutdownOption"]), Utils.FixDbNullInt(dr["ShutdownTime"]),
                        Utils.FixDbNull<string>(""), Utils.FixDbNull<bool>(dr["WOL"]), Utils.FixDbNullInt(dr["WOLTime"]), Utils.FixDbNullDateTime(DateTime.MinValue),
                        Utils.FixDbNull<bool>(false), Utils.FixDbNull<string>(dr["ReportParams"]), Utils.FixDbNull<string>(dr["Filters"]),
                        Utils.FixDbNull<bool>(dr["DeployAfterScan"]),
                        Utils.FixDbNullInt(dr["RetryTime"]),
                        Utils.FixDbNullDateTime(dateTimeService.GetDatabaseDateTime()),
                        Utils.FixDbNullDateTime(DateTime.MinValue),
                        Utils.FixDbNull<ExecutionMode>(dr["RunMode"]),
                        Utils.FixDbNullInt( 0 ),
                        Utils.FixDbNullInt( 0 ),
                        Utils.FixDbNull<IAsset>( new Asset() ),
                        Utils.FixDbNull<string>( "" ),
                        Utils.FixDbNull<string>( "" ),
                        Utils.FixDbNull<string>( "" ),
                        Utils.FixDbNull<string>( "" ),
                        Utils.FixDbNull<SecureString>( MyStrings.StringToSecureString( "" ) ),
                        Utils.FixDbNull<string>( "" ),
                        Utils.FixDbNull<string>( "" ),
                        Utils.FixDbNullInt( 0 ),
                        Utils.FixDbNull<string>( "" ),
                        Utils.FixDbNull<string>( "" ),
                        Utils.FixDbNull<string>( "" ),
                        Utils.FixDbNull<string>( "" ),
                        Utils.FixDbNull<bool>( dr["HasChanged"] ),
                        Utils.FixDbNullInt( 0 ),
                        Utils.FixDbNullInt( 0 ),
                        new Dictionary<int,string>());
                    // Run-now packages go straight to the run-now list, one copy per asset. The
                    // AssetID on the shared package is overwritten each time, so each copy must be
                    // taken before the next assignment.
                    if (deploymentPackage.RunNow)
                    {
                        // LastRun is set to the database time before UpdatePackageExecution, so
                        // the execution record written next carries this run's time.
                        deploymentPackage.LastRun = dateTimeService.GetDatabaseDateTime();

                        // This call uses the connection opened at the top of the method.
                        DeploymentConfig.UpdatePackageExecution(connection, deploymentPackage, 0, db, scanConfig, dateTimeService);
                        // Passing false asks for the full target list, not one asset, and returns
                        // this server's and other servers' ids separately.
                        DeploymentGetId dt = GetAssetIds(deploymentPackage, false, db, scanConfig);
                        if (dt.Ids.Rows.Count > 0)
                        {
                            Logging.LogSection(LogSection.PackageScheduler, LogLevel.Debug, "Type: Run Now");
                            foreach (DataRow raId in dt.Ids.Rows)
                            {
                                // Every per-asset copy gets the same totals. Example: 3 local rows
                                // and 2 rows on other servers give three copies, each with
                                // AssetCount 3 and OtherAssetCount 2.
                                deploymentPackage.AssetCount = dt.Ids.Rows.Count;
                                deploymentPackage.OtherAssetCount = dt.OtherIds.Rows.Count;
                                deploymentPackage.AssetID = Convert.ToInt32(raId["AssetID"]);
                                // The copy constructor snapshots the package with the current
                                // AssetID before it goes to CheckList.
                                DeploymentPackage deploymentPackageTwo = new DeploymentPackage(deploymentPackage);
                                DeploymentConfig.CheckList(scanConfig.DeploymentRunNowList, deploymentPackageTwo, scanConfig);
                            }
                        }
                        else
                        {
                            // With no local targets, the run is only ended quietly when other
                            // servers have targets or the group is dynamic. Otherwise a reason is
                            // logged first: either no AssetID column, or no assets.
                            if (dt.OtherIds.Rows.Count > 0 || deploymentPackage.IsDynamic)
                            {
                                DeploymentConfig.EndDeployment(deploymentPackage, db, scanConfig, dateTimeService);
                            }
                            else if (!dt.HasAssetIdColumn)
                            {
                                DeploymentConfig.NoAssetId(deploymentPackage, db, scanConfig);
                                DeploymentConfig.EndDeployment(deploymentPackage, db, scanConfig, dateTimeService);
                            }
                            else
                            {
                                DeploymentConfig.NoAssets(deploymentPackage, db, scanConfig);
                                DeploymentConfig.EndDeployment(deploymentPackage, db, scanConfig, dateTimeService);
                            }
                        }
                    }
                    else if(deploymentPackage.DeployAfterScan)
                    {
                        // A package already on the after-scan or process list is not added again.
                        // This relies on the DeploymentPackage equality used by Contains.
                        if (!scanConfig.DeploymentAfterScanList.Contains(deploymentPackage) && !scanConfig.PackageProcessList.Contains(deploymentPackage))
                        {
                            scanConfig.DeploymentAfterScanList.Add(deploymentPackage);
                        }
                        else
                        {
                            Logging.LogSection(LogSection.PackageScheduler, LogLevel.Debug, "Package was already contained in the 'Deployment After Scan' or 'Package Process' List");
                        }
                    }
                    else
                    {
                        // Timed packages are only listed here. CheckPackageSchedules computes
                        // their next run and expands them when they are due.
                        if (!scanConfig.DeploymentScheduleList.Contains(deploymentPackage) && !scanConfig.PackageProcessList.Contains(deploymentPackage))
                        {
                            scanConfig.DeploymentScheduleList.Add(deploymentPackage);
                        }
                        else
                        {
                            Logging.LogSection(LogSection.PackageScheduler, LogLevel.Debug, "Package was already contained in the 'Deployment Schedule' or 'Package Process' List");
                        }
                    }
                }
            }
        }
        catch (System.Exception ex)
        {
            // Any failure stops the rest of this batch, and it is only logged as info.
            Logging.Info(ex, "Scheduling Error: ");
        }
    }

    /// <summary>
    /// Runs one pass in two phases. The first drains AfterScanDeployQueue against the after-scan
    /// list. The second tests every timed schedule for a due run. Both put per-asset copies on
    /// DeploymentRunNowList, where StartRunNowDeployments picks them up.
    /// </summary>
    public static void CheckPackageSchedules(IDB db, IScanConfig scanConfig, IDateTimeService dateTimeService)
    {
        // With the invariant culture set on this thread, the Convert.ToInt32 and date formatting
        // calls below do not depend on the machine's regional settings.
        System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
        ThreadExceptionHandler exHandler = new ThreadExceptionHandler();

        try
        {
            // Without a deployment license neither phase runs, and the queue and the lists are
            // left as they are.
            if (scanConfig.LicenseCache.License.IsDeploymentAllowed())
            {
                // queueCount is refreshed from the live queue after each asset. Ids added during
                // the pass are therefore handled in this same pass.
                int queueCount = scanConfig.AfterScanDeployQueue.Count;
                int afterScanCount = scanConfig.DeploymentAfterScanList.Count;
                // afterScanCount is read only once, so if the after-scan list is emptied during
                // the loop, queued asset ids are still dequeued here and matched against an empty
                // list.
                while (queueCount > 0 && afterScanCount > 0)
                {
                    string assetId = string.Empty;
                    // If TryDequeue fails because another consumer took the item, assetId stays
                    // empty and Convert.ToInt32 throws. The outer catch then ends this pass.
                    scanConfig.AfterScanDeployQueue.TryDequeue(out assetId);

                    // Iterating over a copy means that other threads adding to or removing from
                    // the after-scan list do not break this foreach. Changes made during the loop
                    // are only seen on the next asset.
                    List<DeploymentPackage> deploymentPackageList = new List<DeploymentPackage>(scanConfig.DeploymentAfterScanList);

                    foreach (DeploymentPackage deploymentPackage in deploymentPackageList)
                    {
                        // Each package gets a fresh copy per asset, so the entry on the after-scan
                        // list keeps its own AssetID and stays available for later assets.
                        DeploymentPackage deploymentPackageBase = new DeploymentPackage(deploymentPackage);
                        deploymentPackageBase.AssetID = Convert.ToInt32(assetId);
                        // With true, GetAssetIds narrows the targets to this one asset. Example:
                        // dequeued "42" returns a row for 42 only if 42 is among the package's
                        // targets on this server.
                        DeploymentGetId dt = GetAssetIds(deploymentPackageBase, true, db, scanConfig);
                        if (dt.Ids.Rows.Count > 0)
                        {
                            foreach (DataRow row in dt.Ids.Rows)
                            {
                                // Only the dequeued asset is queued, even though GetAssetIds may
                                // return more than one row.
                                if (assetId == row["AssetID"].ToString())
                                {
                                    deploymentPackageBase.LastRun = dateTimeService.GetDatabaseDateTime();
                                    DeploymentConfig.CheckList(scanConfig.DeploymentRunNowList, deploymentPackageBase, scanConfig);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                    // The count is read again here, so the loop ends as soon as the queue is
                    // empty.
                    queueCount = scanConfig.AfterScanDeployQueue.Count;
                }
                // The copy holds the same package objects as DeploymentScheduleList. Changes to
                // LastRun, HasChanged and AssetID below are therefore seen by later passes, while
                // the list itself is not emptied here.
                List<DeploymentPackage> dsp = new List<DeploymentPackage>(scanConfig.DeploymentScheduleList);
                while (dsp.Count > 0)
                {
                    // Packages are taken from the head of the working copy one at a time until it
                    // is empty.
                    var deploymentPackage = dsp.First();
                    dsp.Remove(deploymentPackage);
                    if (deploymentPackage != null)
                    {
                        // The database time is read once per package and serves both as the
                        // due-check reference and as the new LastRun.
                        DateTime now = dateTimeService.GetDatabaseDateTime();
                        DateTime nextSchedule;
                        // Interval 0 (a single run) or a changed schedule is worked out from
                        // LastRun alone. Any other schedule also passes now, so missed intervals
                        // are not all replayed.
                        if (deploymentPackage.Interval == 0 || deploymentPackage.HasChanged)
                        {
                            // The cast of MonthDays to UInt32 is unchecked unless the project
                            // compiles in checked mode, so a negative value would wrap to a very
                            // large number instead of throwing.
                            nextSchedule = Schedule.CreateSchedule(deploymentPackage.StartTime, deploymentPackage.Interval, deploymentPackage.WeekDays, (UInt32)deploymentPackage.MonthDays).getNextSchedule(deploymentPackage.LastRun);
                        }
                        else
                        {
                            // Here the schedule is computed from both LastRun and now.
                            nextSchedule = Schedule.CreateSchedule(deploymentPackage.StartTime, deploymentPackage.Interval, deploymentPackage.WeekDays, (UInt32)deploymentPackage.MonthDays).getNextSchedule(deploymentPackage.LastRun, now);
                        }

                        if (deploymentPackage.HasChanged)
                        {
                            deploymentPackage.HasChanged = false;
                            // The flag is cleared in memory and in tsysPackageSchedule before the
                            // due check, so the next pass computes the schedule with the now-based
                            // overload.
                            db.ExecuteDataset("update [tsysPackageSchedule] set HasChanged = @haschanged where PackageScheduleID = @PackageScheduleID", db.NewDBParameter("@haschanged", 0), db.NewDBParameter("@PackageScheduleID", deploymentPackage.PackageScheduleID));
                        }

                        // A zero-tick result means no next run exists and is never treated as due.
                        if (nextSchedule <= now && nextSchedule.Ticks != 0)
                        {
                            // LastRun is set before the assets are looked up, so a failed lookup
                            // still counts as a run, and UpdatePackageExecution below saves it.
                            deploymentPackage.LastRun = now;
                            Logging.LogSection(LogSection.PackageScheduler, LogLevel.Debug, "Schedule 'OK' or 'Run Now'.");
                            // The full target list is fetched. The per-asset copies below go to
                            // the run-now list in the order the ids are returned.
                            DeploymentGetId dt = GetAssetIds(deploymentPackage, false, db, scanConfig);
                            if (dt.Ids.Rows.Count > 0)
                            {
                                foreach (DataRow ras in dt.Ids.Rows)
                                {
                                    // AssetID is written on the list's own package object, so
                                    // after the loop it holds the last asset's id. Unlike the
                                    // run-now path in QueueScheduledDeployments, AssetCount and
                                    // OtherAssetCount are not set on these copies.
                                    deploymentPackage.AssetID = Convert.ToInt32(ras["AssetID"]);
                                    DeploymentPackage deploymentPackageTwo = new DeploymentPackage(deploymentPackage);
                                    DeploymentConfig.CheckList(scanConfig.DeploymentRunNowList, deploymentPackageTwo, scanConfig);
                                }
                            }
                            else
                            {
                                //Check if there are any assets to be found on other scanservers
                                if (dt.OtherIds.Rows.Count > 0 || deploymentPackage.IsDynamic)
                                {
                                    DeploymentConfig.EndDeployment(deploymentPackage, db, scanConfig, dateTimeService);
                                }
                                else if (!dt.HasAssetIdColumn)
                                {
                                    DeploymentConfig.NoAssetId(deploymentPackage, db, scanConfig);
                                    DeploymentConfig.EndDeployment(deploymentPackage, db, scanConfig, dateTimeService);
                                }
                                else
                                {
                                    DeploymentConfig.NoAssets(deploymentPackage, db, scanConfig);
                                    DeploymentConfig.EndDeployment(deploymentPackage, db, scanConfig, dateTimeService);
                                }
                            }

                            // A separate connection is opened here so the execution update does
                            // not depend on any connection the caller holds.
                            using (IDbConnection conExecution = db.NewDbConnection(scanConfig.ConnectionString))
                            {
                                db.OpenConn(conExecution);
                                // The 0 argument is passed exactly as in
                                // QueueScheduledDeployments. The saved record includes the LastRun
                                // set above.
                                DeploymentConfig.UpdatePackageExecution(conExecution, deploymentPackage, 0, db, scanConfig, dateTimeService);
                            }
                        }
                    }
                    // This short pause between schedules keeps the loop from using a whole core
                    // when the list is long.
                    System.Threading.Thread.Sleep(10);
                }
            }
            else
            {
                // Without a deployment license, the pass sleeps a minute so the calling loop does
                // not spin.
                Thread.Sleep(60000);
            }
        }
        catch (System.Exception ex)
        {
            // Any exception ends the whole pass. Packages still in the working copy wait for the
            // next call, and an asset id that was already dequeued is not put back.
            Logging.LogSection(LogSection.PackageScheduler, LogLevel.Debug, ex, "Deployment CheckPackageSchedule: ");
        }
    }

    /// <summary>
    /// Doubles single quotes so the value stays inside the quoted literal of the DataTable.Select
    /// LIKE expression. Null is passed through unchanged.
    /// </summary>
    private static string EscapeFilterValue(string value)
    {
        // Example: O'Brien becomes O''Brien, which the filter expression reads back as the single
        // text O'Brien.
        return value == null ? null : value.Replace("'", "''");
    }

    /// <summary>
    /// Resolves targets by LinkType: 0 is a report, 1 is an asset group, 2 is an explicit
    /// selection. Ids holds this server's assets and OtherIds holds other servers' assets. With
    /// deployOnAssetId set, the result is narrowed to the single AssetID on the package. Both
    /// tables are never null on return, even after an error.
    /// </summary>
    private static DeploymentGetId GetAssetIds(DeploymentPackage deploymentPackage, bool deployOnAssetId, IDB db, IScanConfig powConfig)
    {
        // Both tables exist from the start. An unknown LinkType, such as -1, falls through every
        // branch and returns them empty with HasAssetIdColumn at its default.
        DeploymentGetId ret = new DeploymentGetId();
        ret.Ids = new DataTable();
        ret.OtherIds = new DataTable();
        DataTable reportResult = null;
        // LinkType is compared through ToString against "0", "1" and "2", which gives the same
        // result as comparing the integers.
        int link = deploymentPackage.LinkType;

        try
        {
            //Get Ids from report
                if (link.ToString() == "0")
                {
                    // Destination is set on the package passed in. Copies made from it afterwards
                    // and the deployment logs carry this value.
                    deploymentPackage.Destination = "Report";
                    string report = string.Empty;
                    //Get report query
                    if (!string.IsNullOrEmpty(deploymentPackage.Reportquery))
                    {
                        // specificit collects ids that pass the text filters. endit is the final
                        // report id list and stays empty when the report returns no rows.
                        List<int> specificit = new List<int>();
                        List<int> endit = new List<int>();
                        List<IDbDataParameter> reportArgs = new List<IDbDataParameter>();


                        // The report query is checked as lowercase text. Only names containing
                        // these three markers go through GetReportSQL. All others need
                        // ReportParams, or report stays empty.
                        if (!deploymentPackage.Reportquery.ToLower().Contains("web30rep")
                            && !deploymentPackage.Reportquery.ToLower().Contains("web40rep")
                            && !deploymentPackage.Reportquery.ToLower().Contains("web50rep"))
                        {
                            //add parameters for no report queries
                            string[] RepSplit = new string[] { ";-;" };
                            if (deploymentPackage.ReportParams != null)
                            {
                                // Each parameter is a "key=value" pair, and pairs are separated by
                                // ";-;". Everything after the first '=' is the value. Example:
                                // "@a=x=1" gives key "@a" and value "x=1".
                                foreach (string reportParam in deploymentPackage.ReportParams.Split(RepSplit, StringSplitOptions.RemoveEmptyEntries))
                                {
                                    // A pair without '=' gives the whole text as the key and an
                                    // empty value, since Split then returns one part and the loop
                                    // below does not run.
                                    string reportParamKey = reportParam.Split('=')[0];
                                    string reportParamValue = string.Empty;
                                    bool isFirstPart = true;
                                    for (int i = 1; i < reportParam.Split('=').Count(); i++)
                                    {
                                        if (isFirstPart)
                                        {
                                            reportParamValue = reportParamValue + reportParam.Split('=')[i];
                                            isFirstPart = false;
                                        }
                                        else
                                        {
                                            reportParamValue = reportParamValue + "=" + reportParam.Split('=')[i];
                                        }
                                    }
                                    reportArgs.Add(db.NewDBParameter(reportParamKey, reportParamValue));
                                }
                                //Add server paramater : This parameter must be defined
                                reportArgs.Add(db.NewDBParameter("@server", powConfig.ThisServer));
                                // The SQL is looked up from the report query name, while the
                                // parameters collected above are passed when it runs.
                                report = db.GetNoReportSQL(deploymentPackage.Reportquery);
                            }
                        }
                        else
                        {
                            //if report is one of an ralvorix report
                            report = db.GetReportSQL(deploymentPackage.Reportquery);
                        }

                        //get assetids in report
                        if (deployOnAssetId)
                        {
                            // The AssetID is an int and is appended to the SQL as a number. The
                            // report itself runs as a derived table.
                            reportResult = db.ExecuteDataset("select tblassets.Assetid from (" + report + ") as tblassets where tblassets.assetid = " + deploymentPackage.AssetID, reportArgs.ToArray());
                        }
                        else
                        {
                            // Without deployOnAssetId the report runs as it is, and every id it
                            // returns is filtered below.
                            reportResult = db.ExecuteDataset(report, reportArgs.ToArray());
                        }

                        //if assetid not in report
                        if (deployOnAssetId && reportResult.Rows.Count == 0)
                        {
                            // The single asset is not in the report, so empty tables are returned
                            // and the caller skips this package for that asset.
                            return ret;
                        }

                        // An empty filter text makes DataTable.Select return every row.
                        string reportFilterText = string.Empty;
                        List<int> filteredAssetResult = null;
                        // When the report returns no rows, endit stays empty and the code below
                        // reports either a missing AssetID column or no assets.
                        if (reportResult.Rows.Count > 0)
                        {
                            // Reports that return computername but no AssetID get that column
                            // renamed, so the AssetID lookups below still work.
                            if (reportResult.Columns["computername"] != null &&
                                !reportResult.Columns.Contains("AssetID"))
                            {
                                try
                                {
                                    // A failed rename is swallowed, and the table keeps its
                                    // original column names.
                                    reportResult.Columns["computername"].ColumnName = "AssetID";
                                }
                                catch
                                {
                                }
                            }
                            // The rename lets rows be addressed by assetname when the report has
                            // only assetunique. A failed rename is swallowed, as above.
                            if (reportResult.Columns["assetunique"] != null &&
                                reportResult.Columns.Contains("assetunique")
                                && !reportResult.Columns.Contains("assetname")
                                   )
                            {
                                try
                                {
                                    reportResult.Columns["assetunique"].ColumnName = "assetname";
                                }
                                catch
                                {
                                }
                            }


                            if (deploymentPackage.Filters != null)
                            {
                                List<string> listColumns = new List<string>();
                                // Filters is JSON with a "filters" object of column-to-text pairs
                                // and a "dateFomat" key (spelled this way). A missing key throws
                                // and ends the lookup through the outer catch.
                                Dictionary<string, object> filterDictionary = JsonConvert.DeserializeObject<Dictionary<string, object>>(deploymentPackage.Filters);
                                if (filterDictionary != null)
                                {
                                    // A nested JSON object comes back from Newtonsoft as a
                                    // JObject. If "filters" holds anything else, this cast throws
                                    // and the outer catch ends the lookup.
                                    Dictionary<string, string> filterObject = ((JObject) filterDictionary["filters"]).ToObject<Dictionary<string, string>>();
                                    string DateFormat = filterDictionary["dateFomat"].ToString();

                                    // Only columns typed DateTime are matched by formatted text.
                                    // Every other column goes into the LIKE expression.
                                    foreach (DataColumn column in reportResult.Columns)
                                    {
                                        if (column.DataType == typeof(DateTime))
                                        {
                                            listColumns.Add(column.ColumnName);
                                        }
                                    }

                                    bool isfirst = true;
                                    if (filterObject != null)
                                        foreach (var filter in filterObject)
                                        {
                                            // Date columns are matched in memory against the
                                            // formatted date. Each date filter replaces the
                                            // earlier result, so only the last one takes effect.
                                            // All other columns are ANDed into a single LIKE
                                            // expression.
                                            if (listColumns.Contains(filter.Key))
                                            {
                                                // Each row's date is formatted with DateFormat, and
                                                // the filter text must occur anywhere inside that
                                                // string. Rows with DBNull are dropped. The (int)
                                                // unboxing needs an Int32 assetid column, and the
                                                // column lookup ignores case. Any other column type
                                                // throws, and the outer catch ends the lookup.
                                                filteredAssetResult = reportResult.AsEnumerable().Where((DataRow r) => (r[filter.Key] != DBNull.Value) && (((DateTime)r[filter.Key]).ToString(DateFormat).Contains(filter.Value))).Select(r => (int)r["assetid"]).ToList();
                                            }
                                            else
                                            {
                                                if (isfirst)
                                                {
                                                    // Example: filters Domain=corp and OS=10 build "
                                                    // Convert([Domain], 'System.String') like '%corp%'
                                                    // and Convert([OS], 'System.String') like '%10%'".
                                                    // Only the first term has no leading "and".
                                                    reportFilterText = reportFilterText + " Convert([" + filter.Key + "], 'System.String') like '%" + EscapeFilterValue(filter.Value) + "%'";
                                                }
                                                else
                                                {
                                                    reportFilterText = reportFilterText + " and Convert([" + filter.Key + "], 'System.String') like '%" + EscapeFilterValue(filter.Value) + "%'";
                                                }
                                                isfirst = false;
                                            }
                                        }
                                }
                            }

                            // An empty filter string selects every row. The result is then
                            // intersected with the date filter matches, but only when a date
                            // filter was given.
                            specificit = reportResult.Select(reportFilterText).Select(r => (int)r["assetid"]).ToList();
                            // Example: text filters keep 3, 5 and 8, and the date filter keeps 5
                            // and 9. The intersection leaves only 5. With no date filter, the text
                            // result is used as it is.
                            endit = filteredAssetResult != null ? specificit.Intersect(filteredAssetResult).ToList() : specificit;
                        }

                        //add ids
                        if (endit.Count > 0)
                        {
                            // serverAssetIds holds this server's candidate assets in ascending id
                            // order, as the query sorts them.
                            List<int> serverAssetIds = new List<int>();
                            // Only workstation-type assets (assettype -1) on this server are kept,
                            // whatever the report returned.
                            using (System.Data.DataTable dt = db.ExecuteDataset("SELECT AssetID from tblassets where scanserver = @server and assettype = -1 order by assetid", db.NewDBParameter("@server", powConfig.ThisServer)))
                            {
                                serverAssetIds.AddRange(dt.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["AssetID"])));
                            }


                            endit.Sort();


                            // Intersect keeps the order of serverAssetIds and drops duplicates.
                            // Example: a report listing 5, 7, 9 and 5 on a server with 3, 5 and 9
                            // gives Ids 5 and 9.
                            List<int> serverIds = serverAssetIds.Intersect(endit).ToList();
                            // The column is added without a type, so it holds strings. Callers
                            // read the ids through Convert.ToInt32 or ToString, which works with
                            // string values.
                            ret.Ids.Columns.Add("AssetID");

                            foreach (int id in serverIds)
                            {
                                ret.Ids.Rows.Add(id);
                            }

                            //Scanservers
                            if (powConfig.LicenseCache.License.GetScanServerLimit() > 1 &&
                                powConfig.TsysAsServersCache.GetData().Any())
                            {
                                using (System.Data.DataTable otherdtids = db.ExecuteDataset("SELECT AssetID from tblassets where scanserver <> @server and assettype = -1 order by assetid", db.NewDBParameter("@server", powConfig.ThisServer)))
                                {
                                    List<int> list1 = new List<int>();
                                    list1.AddRange(otherdtids.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["AssetID"])));
                                    endit.Sort();

                                    // This uses the same intersection as for this server but
                                    // against other servers' assets, so a report id appears in at
                                    // most one of the two tables.
                                    List<int> list2 = list1.Intersect(endit).ToList();
                                    ret.OtherIds.Columns.Add("AssetID");
                                    foreach (int id in list2)
                                    {
                                        ret.OtherIds.Rows.Add(id);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // An empty result is reported as either a missing AssetID column or no
                            // matching assets, so the callers can log the right reason.
                            if (!reportResult.Columns.Contains("AssetID"))
                            {
                                ret.HasAssetIdColumn = false;
                                return ret;
                            }
                            else if (reportResult.Columns.Contains("AssetID"))
                            {
                                // Ids is returned with no rows and no columns. The callers only
                                // count rows and then log that no assets were found.
                                ret.HasAssetIdColumn = true;
                            }
                        }
                    }
                    else
                    {
                            // With no report query, nothing is queried and both tables come back
                            // empty, with HasAssetIdColumn at its default.
                            Logging.LogSection(LogSection.PackageScheduler, LogLevel.Debug, "Report has no query. Link: " + link.ToString());
                    }
                }
                else if (link.ToString() == "1")
                {
                    //Get Ids from assetgroup
                    List<int> assetIdsInAssetGroup = new List<int>();
                    List<int> assetIdsFilter = new List<int>();
                    // For asset groups, the static queries return display columns as well as
                    // AssetID. Those columns are what a filter key can match.
                    deploymentPackage.Destination = "Group";

                    if (!string.IsNullOrEmpty(deploymentPackage.AssetGroupID.ToString()))
                    {
                        if (deploymentPackage.IsDynamic)
                        {
                            // Dynamic groups are resolved by the repository, and the last argument
                            // picks this server or other servers. Passing 0 means no single-asset
                            // narrowing.
                            ret.Ids = new DynamicGroupRepository().Querybuilder(deploymentPackage.AssetGroupID, powConfig.ThisServer, deployOnAssetId? deploymentPackage.AssetID :0, true);

                            if (powConfig.LicenseCache.License.GetScanServerLimit() > 1 &&
                                powConfig.TsysAsServersCache.GetData().Any())
                            {
                                ret.OtherIds = new DynamicGroupRepository().Querybuilder(deploymentPackage.AssetGroupID, powConfig.ThisServer, deployOnAssetId ? deploymentPackage.AssetID : 0, false);
                            }
                        }
                        else
                        {
                            // A single-asset lookup for a static group queries only this server,
                            // so OtherIds stays empty.
                            if (deployOnAssetId)
                            {
                                ret.Ids = db.ExecuteDataset(@"select A.AssetName, A.AssetID, tsysAssetTypes.AssetTypeIcon10 As icon,  A.Ipaddress AS [IP Address], tsysAssetTypes.AssetTypename AS Type, A.Domain, A.Description,tblACus.Manufacturer, tblACus.Model, tblACus.Location, tsysIPLocations.IPLocation,tblACus.State AS Thestate, A.Lastseen from tblAssetGroupLink AGL inner join tblAssets A on AGL.AssetID = A.AssetID
                                LEFT OUTER JOIN tsysIPLocations ON A.LocationID = tsysIPLocations.LocationID
                                inner join tblAssetCustom as tblACus on A.AssetID = tblACus.AssetID 
                                Inner Join tsysAssetTypes On A.Assettype = tsysAssetTypes.AssetType 
                                where AGL.AssetGroupID = @AssetGroupID and A.Assettype = @Assettype and Scanserver = @Scanserver and A.AssetID = @AssetID",
                                    db.NewDBParameter("@AssetGroupID", deploymentPackage.AssetGroupID.ToString()),
                                    db.NewDBParameter("@Scanserver", powConfig.ThisServer),
                                    db.NewDBParameter("@Assettype", -1),
                                    db.NewDBParameter("@Assetid", deploymentPackage.AssetID));
                            }
                            else
                            {
                                // The full lookup returns every workstation in the group on this
                                // server, and filtering happens afterwards in memory.
                                ret.Ids = db.ExecuteDataset(@"select A.AssetName, A.AssetID, tsysAssetTypes.AssetTypeIcon10 As icon,  A.Ipaddress AS [IP Address], tsysAssetTypes.AssetTypename AS Type, A.Domain, A.Description,tblACus.Manufacturer, tblACus.Model, tblACus.Location, tsysIPLocations.IPLocation,tblACus.State AS Thestate, A.Lastseen from tblAssetGroupLink AGL inner join tblAssets A on AGL.AssetID = A.AssetID
                                LEFT OUTER JOIN tsysIPLocations ON A.LocationID = tsysIPLocations.LocationID
                                inner join tblAssetCustom as tblACus on A.AssetID = tblACus.AssetID 
                                Inner Join tsysAssetTypes On A.Assettype = tsysAssetTypes.AssetType 
                                where AGL.AssetGroupID = @AssetGroupID and A.Assettype = @Assettype and Scanserver = @Scanserver",
                                    db.NewDBParameter("@AssetGroupID", deploymentPackage.AssetGroupID.ToString()),
                                    db.NewDBParameter("@Scanserver", powConfig.ThisServer),
                                    db.NewDBParameter("@Assettype", -1));

                                // Other servers' group members are fetched with the same columns,
                                // so the same filter keys can be applied to them further down.
                                if (powConfig.LicenseCache.License.GetScanServerLimit() > 1 && powConfig.TsysAsServersCache.GetData().Any())
                                {
                                    ret.OtherIds = db.ExecuteDataset(@"select A.AssetName, A.AssetID, tsysAssetTypes.AssetTypeIcon10 As icon,  A.Ipaddress AS [IP Address], tsysAssetTypes.AssetTypename AS Type, A.Domain, A.Description,tblACus.Manufacturer, tblACus.Model, tblACus.Location, tsysIPLocations.IPLocation,tblACus.State AS Thestate, A.Lastseen from tblAssetGroupLink AGL inner join tblAssets A on AGL.AssetID = A.AssetID
                                LEFT OUTER JOIN tsysIPLocations ON A.LocationID = tsysIPLocations.LocationID 
                                inner join tblAssetCustom as tblACus on A.AssetID = tblACus.AssetID 
                                Inner Join tsysAssetTypes On A.Assettype = tsysAssetTypes.AssetType 
                                where AGL.AssetGroupID = @AssetGroupID and A.Assettype = @Assettype and Scanserver <> @Scanserver",
                                        db.NewDBParameter("@AssetGroupID", deploymentPackage.AssetGroupID.ToString()),
                                        db.NewDBParameter("@Scanserver", powConfig.ThisServer),
                                        db.NewDBParameter("@Assettype", -1));
                                }
                            }
                        }

                        // filterText and filteredAssetResult are shared by this server's pass and
                        // the other-server pass below, which resets them first.
                        string filterText = string.Empty;
                        //Return full data table when first run on single deployment

                        List<int> deploymentPackageIds = new List<int>();
                        List<int> filteredAssetResult = null;
                        // Filters are applied only on full runs. A single-asset after-scan lookup
                        // keeps the raw group row.
                        if (!deployOnAssetId)
                        {
                            if (ret.Ids.Rows.Count > 0)
                            {
                                if (ret.Ids.Columns["assetunique"] != null &&
                                    ret.Ids.Columns.Contains("assetunique")
                                    && !ret.Ids.Columns.Contains("assetname")
                                    )
                                {
                                    try
                                    {
                                        ret.Ids.Columns["assetunique"].ColumnName = "assetname";
                                    }
                                    catch
                                    {
                                    }
                                }

                                if (deploymentPackage.Filters != null)
                                {
                                    List<string> listColumns = new List<string>();
                                    Dictionary<string, object> filterDictionary = JsonConvert.DeserializeObject<Dictionary<string, object>>(deploymentPackage.Filters);
                                    if (filterDictionary != null)
                                    {
                                        Dictionary<string, string> filterObject = ((JObject)filterDictionary["filters"]).ToObject<Dictionary<string, string>>();
                                        string DateFormat = filterDictionary["dateFomat"].ToString();

                                        foreach (DataColumn column in ret.Ids.Columns)
                                        {
                                            if (column.DataType == typeof(DateTime))
                                            {
                                                listColumns.Add(column.ColumnName);
                                            }
                                        }

                                        bool isfirst = true;
                                        if (filterObject != null)
                                            foreach (var filter in filterObject)
                                            {
                                                if (listColumns.Contains(filter.Key))
                                                {
                                                    filteredAssetResult = ret.Ids.AsEnumerable().Where((DataRow r) => (r[filter.Key] != DBNull.Value) && (((DateTime)r[filter.Key]).ToString(DateFormat).Contains(filter.Value))).Select(r => (int)r["assetid"]).ToList();
                                                }
                                                else
                                                {
                                                    if (isfirst)
                                                    {
                                                        filterText = filterText + " Convert([" + filter.Key + "], 'System.String') like '%" + EscapeFilterValue(filter.Value) + "%'";
                                                    }
                                                    else
                                                    {
                                                        filterText = filterText + " and Convert([" + filter.Key + "], 'System.String') like '%" + EscapeFilterValue(filter.Value) + "%'";
                                                    }
                                                    isfirst = false;
                                                }
                                            }
                                    }
                                }

                                // The same rules hold as for reports: an empty filterText selects
                                // all rows, and assetid must be an Int32 column.
                                deploymentPackageIds = ret.Ids.Select(filterText).Select(r => (int)r["assetid"]).ToList();
                                // Example: group members 4, 6 and 8, with text filters keeping 4
                                // and 8 and a date filter keeping 8, give 8.
                                assetIdsInAssetGroup = filteredAssetResult != null ? deploymentPackageIds.Intersect(filteredAssetResult).ToList() : deploymentPackageIds;
                            }
                        }

                        // The filtered ids replace the wide group result with a single AssetID
                        // column. On full runs this happens even when nothing matches the filter.
                        if (!deployOnAssetId && ret.Ids.Rows.Count > 0)
                        {
                            // The wide group table is dropped here, and callers only see the
                            // AssetID column.
                            ret.Ids = new DataTable();
                            ret.Ids.Columns.Add("AssetID");
                            foreach (int id in assetIdsInAssetGroup)
                            {
                                ret.Ids.Rows.Add(id);

                            }
                        }

                        // The other-server pass runs only under the same license and server-cache
                        // condition used when OtherIds was fetched.
                        if (powConfig.LicenseCache.License.GetScanServerLimit() > 1 && powConfig.TsysAsServersCache.GetData().Any())
                        {
                            if (ret.OtherIds.Rows.Count > 0)
                            {
                                if (ret.OtherIds.Columns["assetunique"] != null &&
                                    ret.OtherIds.Columns.Contains("assetunique")
                                    && !ret.OtherIds.Columns.Contains("assetname")
                                    )
                                {
                                    try
                                    {
                                        ret.OtherIds.Columns["assetunique"].ColumnName = "assetname";
                                    }
                                    catch
                                    {
                                    }
                                }

                                // The filter state is reset so the other-server pass does not
                                // reuse this server's filter results.
                                filterText = string.Empty;
                                filteredAssetResult = null;
                                if (deploymentPackage.Filters != null)
                                {
                                    List<string> listColumns = new List<string>();
                                    Dictionary<string, object> filterDictionary = JsonConvert.DeserializeObject<Dictionary<string, object>>(deploymentPackage.Filters);
                                    if (filterDictionary != null)
                                    {
                                        Dictionary<string, string> filterObject = ((JObject)filterDictionary["filters"]).ToObject<Dictionary<string, string>>();
                                        string DateFormat = filterDictionary["dateFomat"].ToString();

                                        foreach (DataColumn column in ret.OtherIds.Columns)
                                        {
                                            if (column.DataType == typeof(DateTime))
                                            {
                                                listColumns.Add(column.ColumnName);
                                            }
                                        }

                                        bool isfirst = true;
                                        if (filterObject != null)
                                            foreach (var filter in filterObject)
                                            {
                                                if (listColumns.Contains(filter.Key))
                                                {
                                                    filteredAssetResult = ret.OtherIds.AsEnumerable().Where((DataRow r) => (r[filter.Key] != DBNull.Value) && (((DateTime)r[filter.Key]).ToString(DateFormat).Contains(filter.Value))).Select(r => (int)r["assetid"]).ToList();
                                                }
                                                else
                                                {
                                                    if (isfirst)
                                                    {
                                                        filterText = filterText + " Convert([" + filter.Key + "], 'System.String') like '%" + EscapeFilterValue(filter.Value) + "%'";
                                                    }
                                                    else
                                                    {
                                                        filterText = filterText + " and Convert([" + filter.Key + "], 'System.String') like '%" + EscapeFilterValue(filter.Value) + "%'";
                                                    }
                                                    isfirst = false;
                                                }
                                            }
                                    }
                                }

                                // The other servers' rows go through the same text and date
                                // filtering as this server's rows.
                                deploymentPackageIds = ret.OtherIds.Select(filterText).Select(r => (int)r["assetid"]).ToList();
                                assetIdsInAssetGroup = filteredAssetResult != null ? deploymentPackageIds.Intersect(filteredAssetResult).ToList() : deploymentPackageIds;

                                // OtherIds is replaced even when nothing on other servers matches
                                // the filter.
                                ret.OtherIds = new DataTable();
                                ret.OtherIds.Columns.Add("AssetID");
                                foreach (int id in assetIdsInAssetGroup)
                                {
                                    ret.OtherIds.Rows.Add(id);

                                }
                            }
                        }
                    }
                }
                else if (link.ToString() == "2")
                {
                    //Get Ids from selected assets
                    deploymentPackage.Destination = "Selection";
                    // Selected assets are read from the schedule's own asset list. A single-asset
                    // lookup checks only this server.
                    if (deployOnAssetId)
                    {
                        ret.Ids =
                        db.ExecuteDataset(
                            "select tsysPackageScheduleAsset.AssetID from tsysPackageScheduleAsset inner join " +
                            "tblAssets on tsysPackageScheduleAsset.AssetID = tblAssets.AssetID where " +
                            "ScheduleID = @PackageScheduleID and tblAssets.Assettype = @Assettype and tblAssets.Scanserver = @Scanserver and tblAssets.assetid = @Assetid",
                            db.NewDBParameter("@PackageScheduleID", deploymentPackage.PackageScheduleID),
                            db.NewDBParameter("@Scanserver", powConfig.ThisServer),
                            db.NewDBParameter("@Assettype", -1),
                            db.NewDBParameter("@Assetid", deploymentPackage.AssetID));
                    }
                    else
                    {
                        // The full lookup returns the selected assets that belong to this server.
                        ret.Ids = db.ExecuteDataset("select tsysPackageScheduleAsset.AssetID from tsysPackageScheduleAsset inner join " +
                        "tblAssets on tsysPackageScheduleAsset.AssetID = tblAssets.AssetID where " +
                        "ScheduleID = @PackageScheduleID and tblAssets.Assettype = @Assettype and tblAssets.Scanserver = @Scanserver",
                        db.NewDBParameter("@PackageScheduleID", deploymentPackage.PackageScheduleID),
                        db.NewDBParameter("@Scanserver", powConfig.ThisServer),
                        db.NewDBParameter("@Assettype", -1));

                        if (powConfig.LicenseCache.License.GetScanServerLimit() > 1 && powConfig.TsysAsServersCache.GetData().Any())
                        {
                            ret.OtherIds =
                             db.ExecuteDataset(
                                 "select tsysPackageScheduleAsset.AssetID from tsysPackageScheduleAsset inner join " +
                                 "tblAssets on tsysPackageScheduleAsset.AssetID = tblAssets.AssetID where " +
                                 "ScheduleID = @PackageScheduleID and tblAssets.Assettype = @Assettype and tblAssets.Scanserver <> @Scanserver",
                                 db.NewDBParameter("@PackageScheduleID", deploymentPackage.PackageScheduleID),
                                 db.NewDBParameter("@Scanserver", powConfig.ThisServer),
                                 db.NewDBParameter("@Assettype", -1));
                        }
                    }
                }
        }
        catch (System.Exception ex)
        {
            // Whatever was assigned before the exception is still returned. For example, Ids may
            // be filled while OtherIds is empty.
            Logging.LogSection(LogSection.PackageScheduler, LogLevel.Debug, ex, "Error getting assetids. Link: " + deploymentPackage.LinkType.ToString());
        }
        finally
        {
            // Even after an exception both tables exist, so callers can read Rows.Count without
            // null checks.
            if (ret.Ids == null)
            {
                ret.Ids = new DataTable();
            }
            if (ret.OtherIds == null)
            {
                ret.OtherIds = new DataTable();
            }
        }
        // Ids holds this server's targets, and OtherIds holds matches on other scan servers when
        // those were looked up.
        return ret;
    }



	/// <summary>
	/// Runs one dispatch pass. Packages are taken from DeploymentRunNowList up to the free thread
	/// slots. Wake-on-lan and retry holds are handled by putting packages back on the list. A
	/// background PackageScheduleWorker is started for each package that is ready.
	/// </summary>
	public static void StartRunNowDeployments(IDB db, IScanConfig scanConfig, IDateTimeService dateTimeService)
	{
		// With the invariant culture set on this dispatch thread, the conversions and formatting
		// below do not depend on the machine's regional settings.
		System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
		var exHandler = new ThreadExceptionHandler();

        // The limit is read once, so a change in scanConfig takes effect on the next pass.
        int MaxDeploymentThreads = scanConfig.MaxDeploymentThreads;
	    if (scanConfig.LicenseCache.License.IsDeploymentAllowed())
	    {
	        try
	        {
	            int DeploymentRunNowcount = scanConfig.DeploymentRunNowList.Count;
	            // The counter is read here as a snapshot. Workers that finish during this pass
	            // free slots that only a later pass will use.
	            int activedeploymentthreads = scanConfig.DeploymentThreads;
	            // Two slots below MaxDeploymentThreads are always held back, so with a maximum of
	            // 2 or less no run-now package is ever started here.
	            if (activedeploymentthreads < MaxDeploymentThreads - 2 && DeploymentRunNowcount > 0)
	            {
	                Logging.LogSection(LogSection.PackageScheduler, LogLevel.Debug,
	                    string.Format("Active Threads: {0} Max Threads: {1}  To Do: {2}", activedeploymentthreads,
	                        MaxDeploymentThreads, DeploymentRunNowcount));
	                int freeThreads = MaxDeploymentThreads - 2 - activedeploymentthreads;
	                // Starts min(freeThreads, DeploymentRunNowcount) workers, since a negative
	                // difference means fewer free slots than queued packages. Example: max 10, 3
	                // active, 9 queued gives 10 - 2 - 3 = 5 free slots, so five packages start now
	                // and four stay queued.
	                for (int i = 0; i < ((freeThreads - DeploymentRunNowcount) < 0 ? freeThreads : DeploymentRunNowcount); i++)
	                {
	                    // The head of the list is taken. If another thread has emptied the list
	                    // below the counted size, First throws and the catch ends the pass.
	                    var deploymentPackage = scanConfig.DeploymentRunNowList.First();
	                    scanConfig.DeploymentRunNowList.Remove(deploymentPackage);
	                    // The worker gets a copy, so requeued or changed list entries do not
	                    // affect the package being prepared here.
	                    var deploymentPackageBase = new DeploymentPackage(deploymentPackage);
	                    // createnew stays true unless wake-on-lan holds the package back. Only
	                    // when it is true does the retry check and thread start below run.
	                    bool createnew = true;
	                    // Only the first start of a package gets a Guid and a start log entry.
	                    // Packages requeued for wake-on-lan or retry keep their Guid, so all their
	                    // log rows stay under one deployment.
	                    if (string.IsNullOrWhiteSpace(deploymentPackageBase.Guid))
	                    {
	                        deploymentPackageBase.Guid = Guid.NewGuid().ToString();
	                        DeploymentConfig.StartDeploymentLog(new DeploymentLogging
	                        {
	                            AssetID = Convert.ToInt32(deploymentPackageBase.AssetID),
	                            Errorcode = 0,
	                            LastStepID = 0,
	                            PackageID = deploymentPackageBase.PackageID,
	                            TypeID = Convert.ToInt32(DeploymentConfig.Type.Service),
	                            Servername = scanConfig.ThisServer,
	                            Ipaddress = "",
	                            Guid = deploymentPackageBase.Guid,
	                            Version = "",
	                            Success = true,
	                            Errormessage = "Starting Deployment...",
	                            IsVisible = deploymentPackageBase.IsVisible,
	                            PackageScheduleID = deploymentPackageBase.PackageScheduleID,
	                            Executor = deploymentPackageBase.Executor,
	                            ScheduleName = deploymentPackageBase.ScheduleName,
	                            Destination = deploymentPackageBase.Destination,
	                            RunMode = (int)deploymentPackageBase.ExecutionMode
	                        }, db, scanConfig);
	                    }
	                    Logging.LogSection(LogSection.PackageScheduler, LogLevel.Debug,
	                        string.Format("Guid: {0}  Name: {1}  AssetId: {2}  Sharepath: {3}", deploymentPackageBase.Guid,
	                            deploymentPackageBase.PackageName, deploymentPackageBase.AssetID,
	                            deploymentPackageBase.SharePath));
	                    if (deploymentPackageBase.WakeOnLan)
	                    {
	                        // Wake-on-lan packages go through three states. Not yet sent: log,
	                        // queue the wake request and requeue the package. Sent and not yet
	                        // expired: requeue the package. Expired: start the deployment.
	                        createnew = false;
	                        if (deploymentPackageBase.WakeOnLanSend)
	                        {
	                            if (deploymentPackageBase.WakeOnLanEndTime.Equals(DateTime.MinValue))
	                            {
	                                // WakeOnLanTime is in minutes. Example: 5 with a database time
	                                // of 10:00 gives an end time of 10:05, and the package is
	                                // requeued until then.
	                                deploymentPackageBase.WakeOnLanEndTime = dateTimeService.GetDatabaseDateTime().AddMinutes(Utils.FixDbNullInt(deploymentPackageBase.WakeOnLanTime));
	                            }
	                            // The check is strictly earlier than now, so the package is still
	                            // held back at the exact end time.
	                            if (deploymentPackageBase.WakeOnLanEndTime < dateTimeService.GetDatabaseDateTime())
	                            {
	                                createnew = true;
	                            }
	                            else
	                            {
	                                DeploymentConfig.CheckList(scanConfig.DeploymentRunNowList, deploymentPackageBase, scanConfig);
	                            }
	                        }
	                        else
	                        {
	                            // The flag is set on the copy that is requeued, so the next pass
	                            // takes the waiting branch instead of sending again.
	                            deploymentPackageBase.WakeOnLanSend = true;
	                            DeploymentConfig.WriteDeploymentLog(new DeploymentLogging
	                            {
	                                AssetID = Convert.ToInt32(deploymentPackageBase.AssetID),
	                                Errorcode = 0,
	                                LastStepID = 0,
	                                PackageID = deploymentPackageBase.PackageID,
	                                TypeID = Convert.ToInt32(DeploymentConfig.Type.Service),
	                                Servername = scanConfig.ThisServer,
	                                Ipaddress = "",
	                                Guid = deploymentPackageBase.Guid,
	                                Version = "",
	                                Success = true,
	                                Errormessage = "Starting 'Wake On Lan'. Deployment on hold for: " + deploymentPackageBase.WakeOnLanTime + " Minute(s).",
	                                IsVisible = deploymentPackageBase.IsVisible,
	                                PackageScheduleID = deploymentPackageBase.PackageScheduleID,
	                                Executor = deploymentPackageBase.Executor,
	                                ScheduleName = deploymentPackageBase.ScheduleName,
	                                Destination = deploymentPackageBase.Destination,
	                                RunMode = (int)deploymentPackageBase.ExecutionMode
	                            }, db, scanConfig, dateTimeService);
	                            // Type 5 in tsysscanqueue is the request this server puts in to
	                            // wake the asset. The deployment itself stays on hold.
	                            db.ExecuteNonQuery("insert into tsysscanqueue (Servername,Type,Scantarget) values (@Servername,@Type,@Scantarget)",
	                                db.NewDBParameter("@Servername", scanConfig.ThisServer),
	                                db.NewDBParameter("@Type", 5),
	                                db.NewDBParameter("@Scantarget", deploymentPackageBase.AssetID));
	                            // The package goes back on the list, and from the next pass on it
	                            // waits for WakeOnLanEndTime.
	                            DeploymentConfig.CheckList(scanConfig.DeploymentRunNowList, deploymentPackageBase,
	                                scanConfig);
	                        }
	                    }
	                    if (createnew)
	                    {
	                        // A package without a retry window starts at once. With a window, it
	                        // is held until RetryDate has passed.
	                        if (deploymentPackageBase.RetryTime > 0)
	                        {
	                            // A package with a retry window only starts once RetryDate has
	                            // passed. Until then it is put back on the list and checked again
	                            // on a later pass.
	                            if (deploymentPackageBase.RetryDate < dateTimeService.GetDatabaseDateTime())
	                            {
	                                // The counter goes up before the thread starts and only comes
	                                // down in the worker's finally block. Any path that starts a
	                                // thread without this increment would make the free-slot count
	                                // too high.
	                                lock (DeploymentThreadsLock) { scanConfig.DeploymentThreads += 1; }
                                    // The lambda captures deploymentPackageBase, and the worker
                                    // gets its own copy, so later changes to the loop variable
                                    // cannot reach a running worker.
                                    Thread th = new System.Threading.Thread(() => PackageScheduleWorker(new DeploymentPackage(deploymentPackageBase), db, scanConfig, dateTimeService));
                                    // Every worker thread has the same name, which lets them be
                                    // told apart from other threads in debuggers and dumps.
                                    th.Name = "DeploymentScheduleThread";
	                                // As a background thread, the worker does not keep the process
	                                // running when the foreground threads end.
	                                th.IsBackground = true;
	                                th.Start();
	                            }
	                            else
	                            {
	                                // The package is put back unchanged, so it is checked again on
	                                // every later pass until RetryDate has passed.
	                                DeploymentConfig.CheckList(scanConfig.DeploymentRunNowList, deploymentPackageBase, scanConfig);
	                            }
	                        }
	                        else
	                        {
	                            // This path takes the same counter step and starts the worker the
	                            // same way as the retry path above.
	                            lock (DeploymentThreadsLock) { scanConfig.DeploymentThreads += 1; }
                                Thread th = new System.Threading.Thread(() => PackageScheduleWorker(new DeploymentPackage(deploymentPackageBase), db, scanConfig, dateTimeService));
                                th.Name = "DeploymentScheduleThread";
	                            th.IsBackground = true;
	                            th.Start();
	                        }
	                    }
	                    // A short pause between starts spreads out the thread launches and their
	                    // first database calls.
	                    Thread.Sleep(10);
	                }
	            }
	        }
	        catch (System.Exception ex)
	        {
	            // A package removed from the list before the exception is not put back, and the
	            // pass ends.
	            Logging.Info("Deployment: " + ex);
	        }
	    }
	    else
	    {
	        // Without a deployment license, the pass sleeps a minute so the calling loop does not
	        // spin.
	        Thread.Sleep(60000);
	    }
	}

	/// <summary>
	/// Carries one package for one asset through the pre-deployment steps: load the asset, log,
	/// check WMI access, check the Windows version, refresh the IP address, choose credentials and
	/// register on PackageScheduleList. The finally block releases the thread slot taken by the
	/// dispatcher.
	/// </summary>
	private static void PackageScheduleWorker(DeploymentPackage deploymentPackage, IDB db, IScanConfig scanConfig, IDateTimeService dateTimeService)
	{
		// Each worker thread sets its own culture, since the setting applies only to the current
		// thread.
		System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
		var exHandler = new ThreadExceptionHandler();

		// One logging object is reused for every step. Each WriteDeploymentLog call writes its
		// current fields, so a field changed for one message stays changed for the later ones.
		var deploymentLogging = new DeploymentLogging();

		try
		{
			var asset = new Asset();
            // Only workstation-type assets are loaded. An unknown id takes the "Does Not Contain
            // AssetID's" branch, which logs the failure and ends the run.
            using (DataTable dt = db.ExecuteDataset("SELECT IPAddress,FQDN,Username,Domain,AssetName,AssetUnique,Assettype FROM tblAssets WHERE AssetID = @AssetID and Assettype = @Assettype", db.NewDBParameter("@AssetID", deploymentPackage.AssetID), db.NewDBParameter("@Assettype", "-1")))
			{
				if (dt.Rows.Count > 0)
				{
					asset.IpAddress = dt.Rows[0]["IPAddress"].ToString();
					asset.FQDN = dt.Rows[0]["FQDN"].ToString();
					asset.UserName = dt.Rows[0]["Username"].ToString();
					asset.Domain = dt.Rows[0]["Domain"].ToString();
					asset.AssetName = dt.Rows[0]["AssetName"].ToString();
					asset.AssetUnique = dt.Rows[0]["AssetUnique"].ToString();
					// The asset keeps its id as text. AssetIdNumeric is used wherever a number is
					// needed, as in the log and the address update.
					asset.AssetID = deploymentPackage.AssetID.ToString();
					asset.ScanMethod = ScanMethod.Deployment;
					asset.ScanMethodDescription = "Deployment";

					deploymentLogging.AssetID = asset.AssetIdNumeric;
					deploymentLogging.Errorcode = 0;
					deploymentLogging.LastStepID = 0;
					deploymentLogging.PackageID = deploymentPackage.PackageID;
					deploymentLogging.TypeID = Convert.ToInt32(DeploymentConfig.Type.Service);
					deploymentLogging.Servername = scanConfig.ThisServer;
					deploymentLogging.Ipaddress = asset.IpAddress;
					deploymentLogging.Guid = deploymentPackage.Guid;
					deploymentLogging.Version = "";
					deploymentLogging.Success = true;
					deploymentLogging.Errormessage = "Gathering information.";
					deploymentLogging.IsVisible = deploymentPackage.IsVisible;
					deploymentLogging.PackageScheduleID = deploymentPackage.PackageScheduleID;
					deploymentLogging.Executor = deploymentPackage.Executor;
					deploymentLogging.ScheduleName = deploymentPackage.ScheduleName;
					deploymentLogging.Destination = deploymentPackage.Destination;
					deploymentLogging.RunMode = (int)deploymentPackage.ExecutionMode;

					// The first log entry for this worker is written with the message "Gathering
					// information."
					DeploymentConfig.WriteDeploymentLog(deploymentLogging, db, scanConfig, dateTimeService);

					asset.Credentials.ClearAll();
					// Credentials are cleared first, so only those the credential manager returns
					// for this asset are tried.
					asset.Credentials.AddAll(scanConfig.CredentialManager.GetAllCredentialsForAsset(asset, asset.OldIpAddress, false));
					// These System.Management connection options are used for the WMI connections
					// made for this asset.
					asset.Options = new ConnectionOptions();
					// WMI calls for this deployment time out after ten minutes.
					asset.Options.Timeout = new TimeSpan(0, 10, 0);
					asset.Is64Bit = false;

					DeploymentAccess deploymentAccess;
                    // The access check runs on its own connection, which is closed here. The
                    // credential found is used below.
                    using (System.Data.IDbConnection only = db.NewDbConnection())
					{
						db.OpenConn(only);
						// The check returns whether access worked and, when it did, the user name
						// and password that worked. Those are copied onto the package below.
						deploymentAccess = ScanningService.DeploymentCheckWMI(@"root\cimv2", asset, only, ScanningService.CheckWMIInitialAccessOK, deploymentPackage, deploymentLogging);
						// The connection is closed before the using block disposes of it.
						db.CloseConn(only);
                    }
					//AccessOk
					if (deploymentAccess.AccessOk)
					{
						Logging.LogSection(LogSection.PackageScheduler, LogLevel.Debug, asset, "Check Wmi: OK");
                        using (System.Data.IDbConnection onca = db.NewDbConnection())
						{
							db.OpenConn(onca);

							try
							{
								string osVersion;
								string osMinor = "";
								// A failed version lookup is only logged and the deployment goes
								// on. Only a detected Windows 2000 stops it.
								DeviceHelpers.GetOsVersionInfo(asset.ScanDestination, out osVersion, out osMinor);
								// The two parts are joined with a dot. For example, "6" and "1"
								// give "6.1", which is passed to GetWindowsVersion.
								asset.WindowsVersion = PrineMex.Utilities.Utils.GetWindowsVersion(osVersion + "." + osMinor);

								Logging.LogSection(LogSection.PackageScheduler, LogLevel.Debug, asset, "Successfully checked Windows version");

								// NOT SUPPORTED: W2K
								if (asset.IsWin2000)
								{
									deploymentLogging.Errorcode = -1;
									deploymentLogging.Success = false;
									deploymentLogging.Errormessage = "Deployment canceled. Deploying on Windows 2000 is not supported.";

									// Note that this return skips CloseConn, so disposal of the
									// using block is what closes the connection.
									DeploymentConfig.EndDeployment(deploymentPackage, db, scanConfig, dateTimeService);
									DeploymentConfig.WriteDeploymentLog(deploymentLogging, db, scanConfig, dateTimeService);

									return;
								}
							}
							catch (Exception ex)
							{
								// The failure is logged and the worker goes on to the address
								// refresh with an unknown Windows version.
								Logging.LogSection(LogSection.PackageScheduler, LogLevel.Debug, asset, "Get windows version error. " + ex);
							}

							db.CloseConn(onca);
						}

					    // A failed refresh is only logged, and the deployment goes on with the
					    // address loaded from tblAssets.
					    try
					    {
					        // A refreshed address replaces the stored one, so the deployment
					        // targets where the asset is now.
					        string assetipaddress = ScanningService.RefreshIpAddress(asset);

					        if (!string.IsNullOrWhiteSpace(assetipaddress))
					        {
					            if (asset.IpAddress != assetipaddress)
					            {
					                asset.IpAddress = assetipaddress;
					                // If the address cannot be turned into a number, IPNumeric is
					                // stored as NULL.
					                object ipadresnumeric = (object)IpTools.IPtoIPnumeric(asset.IpAddress) ?? DBNull.Value;
					                // The stored record is updated in the same step, so tblAssets
					                // matches the address used for this deployment.
					                db.ExecuteNonQuery(
					                    "Update tblAssets SET IPAddress = @IPAddress, IPNumeric = @IPNumeric  WHERE AssetID = @AssetID",
					                    db.NewDBParameter("@IPAddress", asset.IpAddress),
					                    db.NewDBParameter("@IPNumeric", ipadresnumeric),
					                    db.NewDBParameter("@AssetID", asset.AssetIdNumeric));
					            }
					        }
					    }
					    catch (Exception ex)
					    {
					        Logging.Info(ex, "Check IP Falure");
					    }

						// The loaded asset goes with the package from here on.
						deploymentPackage.ThisAsset = asset;
						// The display name defaults to the service account plus the current
						// Windows identity. It is replaced below when the access check returned a
						// user name.
						deploymentPackage.CredShowName = "Service account" + (WindowsIdentity.GetCurrent() != null ? " - " + WindowsIdentity.GetCurrent().Name : "");
						if (deploymentAccess.UserName != null)
						{
							if (deploymentAccess.UserName.Contains('\\'))
							{
								// Only the first two parts are used. Example: "CORP\admin" gives
								// domain "CORP" and user "admin", and "a\b\c" gives "a" and "b".
								deploymentPackage.DomainName = deploymentAccess.UserName.Split('\\')[0];
								deploymentPackage.UserName = deploymentAccess.UserName.Split('\\')[1];

								if (deploymentPackage.DomainName == ".")
								{
									// A "." domain means a local account. Example: ".\admin" on
									// asset PC1 becomes "PC1\admin".
									deploymentPackage.DomainName = deploymentPackage.ThisAsset.AssetName;
								}

								deploymentPackage.Password = deploymentAccess.Password;
								deploymentPackage.CredShowName = deploymentAccess.UserName;
								deploymentPackage.UserName = deploymentPackage.DomainName + "\\" + deploymentPackage.UserName;
							}
							else
							{
								// A name without a backslash is used as it is, with no domain
								// part.
								deploymentPackage.UserName = deploymentAccess.UserName;
								deploymentPackage.Password = deploymentAccess.Password;
								deploymentPackage.CredShowName = deploymentAccess.UserName;
							}
						}

						// The package may only be on the schedule list once and must not already
						// be in process. Each refusal logs a cancel and ends the run.
						if (DeploymentConfig.CheckListBool(scanConfig.PackageScheduleList, deploymentPackage))
						{
							if (DeploymentConfig.CheckListBool(scanConfig.PackageProcessList, deploymentPackage))
							{
								deploymentLogging.Errormessage = "Performing preliminary checks.";

								if (!scanConfig.PackageScheduleList.Contains(deploymentPackage))
								{
									// The package is added to the shared schedule list, and the
									// "Performing preliminary checks." entry is written.
									scanConfig.PackageScheduleList.Add(deploymentPackage);
									DeploymentConfig.WriteDeploymentLog(deploymentLogging, db, scanConfig, dateTimeService);
								}
								else
								{
									Logging.LogSection(LogSection.PackageScheduler, LogLevel.Debug, asset, "Package was already contained in the 'Package Schedule List'");
									deploymentLogging.Errorcode = -1;
									deploymentLogging.Success = false;
									deploymentLogging.Errormessage = "Deployment canceled. Package was already executed by an earlier deployment on this asset.";
									DeploymentConfig.WriteDeploymentLog(deploymentLogging, db, scanConfig, dateTimeService);
									DeploymentConfig.EndDeployment(deploymentPackage, db, scanConfig, dateTimeService);

									return;
								}
							}
							else
							{
								deploymentLogging.Errorcode = -1;
								deploymentLogging.Success = false;
								deploymentLogging.Errormessage = "Deployment canceled. Package was already executed by an earlier deployment on this asset.";
								DeploymentConfig.WriteDeploymentLog(deploymentLogging, db, scanConfig, dateTimeService);
								DeploymentConfig.EndDeployment(deploymentPackage, db, scanConfig, dateTimeService);

								return;
							}
						}
						else
						{
							deploymentLogging.Errorcode = -1;
							deploymentLogging.Success = false;
							deploymentLogging.Errormessage = "Deployment canceled. Package is already being executed by an earlier deployment on this asset.";
							DeploymentConfig.WriteDeploymentLog(deploymentLogging, db, scanConfig, dateTimeService);
							DeploymentConfig.EndDeployment(deploymentPackage, db, scanConfig, dateTimeService);

							return;
						}
					}
					else
					{
						// On failed WMI access only a debug entry is written here. The thread slot
						// is still released in finally.
						Logging.LogSection(LogSection.PackageScheduler, LogLevel.Debug, asset, "Check Wmi: Failure");
					}
				}
				else
				{
					try
					{
						string error = string.Empty;
						// The message depends on LinkType. A value outside -1 to 2 logs an empty
						// message.
						if (deploymentPackage.LinkType == 0)
						{
							error = "Report - Package: " + deploymentPackage.PackageName + "With Schedule: " + deploymentPackage.ScheduleName + " Does Not Contain AssetID's";
						}
						if (deploymentPackage.LinkType == 1)
						{
							error = "AssetGroup - Package: " + deploymentPackage.PackageName + "With Schedule: " + deploymentPackage.ScheduleName + " Does Not Contain AssetID's";
						}
						if (deploymentPackage.LinkType == 2)
						{
							error = "Asset Selection - Package: " + deploymentPackage.PackageName + "With Schedule: " + deploymentPackage.ScheduleName + "Error. " + deploymentPackage.Executor + " did not select any assets";
						}
						if (deploymentPackage.LinkType == -1)
						{
							error = "No asset collection was defined!";
						}

						// This log row has a null AssetID, an empty Guid and the Scheduled type,
						// since no asset could be loaded.
						db.ExecuteNonQuery("INSERT INTO tsysPackageLogs (AssetID,PackageID,Success,Errorcode,Errormessage,LastStepID,TypeID,ServerName,Ipaddress,Guid,Version,Executor,PackageScheduleID,Destination) VALUES (@AssetID,@PackageID,@Success,@Errorcode,@Errormessage,@LastStepID,@TypeID,@servername,@Ipaddress,@Guid,@Version,@Executor,@PackageScheduleID,@Destination)",
							db.NewDBParameter("@AssetID", DBNull.Value),
							db.NewDBParameter("@PackageID", deploymentPackage.PackageID),
							db.NewDBParameter("@Success", false),
							db.NewDBParameter("@Errorcode", -1),
							db.NewDBParameter("@Errormessage", error),
							db.NewDBParameter("@LastStepID", 0),
							db.NewDBParameter("@TypeID", DeploymentConfig.Type.Scheduled),
							db.NewDBParameter("@servername", scanConfig.ThisServer),
							db.NewDBParameter("@Ipaddress", asset.IpAddress),
							db.NewDBParameter("@Guid", ""),
							db.NewDBParameter("@Version", deploymentPackage.Version),
							db.NewDBParameter("@Executor", deploymentPackage.Executor),
							db.NewDBParameter("@PackageScheduleID", deploymentPackage.PackageScheduleID),
							db.NewDBParameter("@Destination", deploymentPackage.Destination));

						// The deployment is ended only after the failure row has been inserted. If
						// the insert throws, the catch below skips this call.
						DeploymentConfig.EndDeployment(deploymentPackage, db, scanConfig, dateTimeService);
					}
					catch (Exception ex)
					{
						// A failure here is logged and the worker ends, and finally still releases
						// the slot.
						Logging.Info(ex, "Error inserting package log during package schedule worker");
					}
				}
			}
		}
		catch (Exception ex)
		{
			// Any other exception is logged as info, and the finally block still gives back the
			// thread slot.
			Logging.Info("Error during package schedule worker: " + ex);
		}
		finally
		{
			// This runs on every exit path, including the early returns, so every started worker
			// gives its slot back exactly once.
			lock (DeploymentThreadsLock) { scanConfig.DeploymentThreads -= 1; }
		}
    }

	#endregion



}

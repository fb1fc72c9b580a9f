/*
 * Drains a database rescan queue and turns each queued request into scan work: asset IDs are
 * loaded from tblAssets and routed by asset and host type, address ranges and hostnames become IP
 * scan requests on a shared wait queue, and other request types trigger wake-on-LAN or a rebuild
 * of the deployment schedule. ProcessRescanQueue reads the rows meant for this server or for no
 * server, dispatches each one, marks it deleted, then writes the deletions back in one update.
 * RescanAsset hands assets to background managers by host type, asset type and scanner flags, and
 * then sends Windows assets to the scan progress manager, Linux/Unix assets under ByThreeBR to an
 * SSH performance-counter scan, and the rest to EnqueueIpScan. A static interrupt flag, set by
 * InterruptRescans and cleared by ResumeRescans, stops the queue loops, and a static lock keeps
 * queue processing and the interrupt's queue deletion from overlapping.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Ralvorix.Scanning;
using Ralvorix.Scanning.DataSource;
using Ralvorix.Scanning.SSH;
using PrineMex.BL;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Domain.PerformanceCounters;
using PrineMex.IBL;
using PrineMex.IBL.AirWatch;
using PrineMex.IBL.Azure;
using PrineMex.IBL.Intune;
using PrineMex.IBL.PerformanceCounters;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;
using PrineMex;
using PrineMex.BaseClasses;
using PrineMex.Helper;
using PrineMex.Queue;
using Rebex.Net;
using HostType = PrineMex.Domain.Enums.HostType;
using ScannedBy = PrineMex.Domain.Enums.ScannedBy;
using Asset = PrineMex.BaseClasses.Asset;

internal sealed class AssetRescanner
{
    #region Variable declarations

    /// <summary>
    /// Checked before each queue row and before each address of a range; while set,
    /// ProcessRescanQueue returns at once or stops its loops early, until ResumeRescans clears it.
    /// </summary>
    private static bool _interrupt;
    /// <summary>
    /// Held for the whole read, dispatch and write-back cycle of ProcessRescanQueue and for the
    /// delete in InterruptRescans, so an interrupt's delete waits until a running batch has written
    /// back its own row deletions.
    /// </summary>
    private static readonly object Lock = new object();

    /// <summary>
    /// These managers are resolved once from the container when the type is first used and are
    /// shared by every call.
    /// </summary>
    private static readonly IPerformanceCountersManager PerformanceCountersManager =
        DiContainer.GetInstance<IPerformanceCountersManager>();

    private static readonly IAzureScanningManager AzureScanningManager =
        DiContainer.GetInstance<IAzureScanningManager>();

    private static readonly IIntuneManager IntuneManager =
        DiContainer.GetInstance<IIntuneManager>();

    private static readonly IAwsManager AwsManager =
        DiContainer.GetInstance<IAwsManager>();

    private static readonly IChromeOsManager ChromeOsManager =
        DiContainer.GetInstance<IChromeOsManager>();

    private static readonly IAirWatchManager AirWatchManager =
        DiContainer.GetInstance<IAirWatchManager>();

    private static readonly IScanConfig ScanConfig =
        DiContainer.GetInstance<IScanConfig>();

    private static readonly ISccmScanningManager SccmScanningManager =
        DiContainer.GetInstance<ISccmScanningManager>();

    private static readonly IScanProgressManager ScanProgressManager =
        DiContainer.GetInstance<IScanProgressManager>();

    #endregion Variable declarations

    #region Public Methods

    /// <summary>
    /// Pending IP scans; EnqueueIpScan locks on its LockObject so the duplicate check and the
    /// enqueue happen as one step.
    /// </summary>
    public static readonly IIpWaitQueue ipWaitQueue = DiContainer.GetInstance<IIpWaitQueue>();
    public static readonly IDateTimeService dateTimeService = DiContainer.GetInstance<IDateTimeService>();

    /// <summary>
    /// The flag is set before taking the lock, so a batch already holding the lock stops at its
    /// next row check; the delete then runs once that batch has finished.
    /// </summary>
    public static void InterruptRescans()
    {
        _interrupt = true;

        lock (Lock)
        {
            using (var dbConn = DB.Instance.NewDbConnection(62, "Interrupt",
                       @"C:\TeamCity\buildAgent\work\b3ba9e5f7c4c8471\RescanAsset.cs"))
            {
                // Removes every queued request for this server or for no server, so nothing from
                // before the interrupt is processed after a resume.
                DB.Instance.ExecuteNonQuery(dbConn,
                    "DELETE FROM tsysscanqueue WHERE servername=@servername OR coalesce(servername,'') = ''",
                    DB.Instance.NewDBParameter("@servername", ServiceStarter.ScanConfig.ThisServer));
            }
        }
    }

    /// <summary>
    /// Only clears the flag; requests removed by InterruptRescans are not restored.
    /// </summary>
    public static void ResumeRescans()
    {
        _interrupt = false;
    }

    /// <summary>
    /// Scan all assets in the RescanQueue.
    /// </summary>
    public static void ProcessRescanQueue()
    {
        // Without a license the method returns before any database connection is opened.
        if (!ServiceStarter.ScanConfig.LicenseCache.HasLicense)
        {
            Logging.LogOnce(LogSection.Scanning, LogLevel.Debug, "Rescan queue: no license, nothing is rescanned");
            return; // Don't scan anymore without the correct license
        }

        if (_interrupt)
        {
            return; // Scanning was interrupted for some reason
        }

        // The finally below disposes the select command and closes the connection on every exit,
        // including the early return when the queue is empty.
        using (var da = DB.Instance.NewDbDataAdapter())
        using (var dbConn = DB.Instance.NewDbConnection(89, "RescanAssets",
                   @"C:\TeamCity\buildAgent\work\b3ba9e5f7c4c8471\RescanAsset.cs"))
            try
            {
                using (var dtQueue = new DataTable())
                {
                    lock (Lock)
                    {
                        // Starts true and is set to false by the first type "3" row; it then stays
                        // false for every later row in the same batch, type "4" rows included, and
                        // is passed as dontping to each enqueued scan.
                        var ignorePendingAfterReboot = true;

                        var selectCommand = DB.Instance.NewDbCommand
                        (
                            "SELECT * from tsysscanqueue where servername=@servername or coalesce(servername,'') = ''", dbConn
                        );
                        da.SelectCommand = selectCommand;
                        DB.Instance.AddParameterWithValue(da.SelectCommand, "@servername",
                            ServiceStarter.ScanConfig.ThisServer);

                        // Clears any earlier rows and schema from the table before it is filled.
                        dtQueue.Reset();
                        da.Fill(dtQueue);

                        if (dtQueue.Rows.Count <= 0)
                        {
                            return;
                        }

                        // Each row is dispatched and then marked deleted whatever the outcome,
                        // because exceptions are caught per row; a failing request is therefore
                        // not retried.
                        foreach (DataRow dr in dtQueue.Rows)
                        {
                            // abort scanning if necessary
                            if (_interrupt)
                            {
                                break;
                            }

                            string scanTarget = dr["scantarget"].ToString().Trim();

                            try
                            {
                                var type = dr["type"].ToString();

                                switch (type)
                                {
                                    // The target is an asset ID; a non-numeric target is skipped,
                                    // but the row is still deleted.
                                    case "1": // asset id
                                    case "2": // asset id, full rescan
                                        if (!int.TryParse(scanTarget, out var assetId))
                                        {
                                            break;
                                        }

                                        // Type "2" forces a full rescan; reboot delay 0, shutdown
                                        // time 15 and all performance metrics are fixed for queued
                                        // rescans.
                                        RescanAsset(assetId, ScanMethod.ByRescan,
                                            dr["type"].ToString() == "2", dbConn, 0, 15,
                                            PerformanceMetrics.All);

                                        break;

                                    // Both steps below run for both types: a target that parses as
                                    // an interval has every address enqueued, and the same target
                                    // is then also resolved through DNS.
                                    case "3": // local range
                                    case "4": // hostname
                                        if (type == "3")
                                        {
                                            ignorePendingAfterReboot = false;
                                        }

                                        var intervals = IPInterval.Parse(scanTarget);

                                        if (intervals != null)
                                        {
                                            foreach (string address in intervals)
                                            {
                                                // abort scanning if necessary
                                                if (_interrupt)
                                                {
                                                    break;
                                                }

                                                EnqueueIpScan(address, ScanMethod.ByIPRescan, scanTarget, true, ignorePendingAfterReboot);
                                            }
                                        }

                                        // DNS failures are swallowed and leave this null, so an
                                        // unresolvable target ends the row quietly.
                                        IPAddress[] addresses = null;

                                        try
                                        {
                                            addresses = Dns.GetHostAddresses(scanTarget);
                                        }
                                        catch
                                        {
                                        }

                                        if (addresses == null || addresses.Length == 0)
                                        {
                                            break;
                                        }

                                        if (addresses.Length == 1)
                                        {
                                            EnqueueIpScan(addresses[0].ToString(), ScanMethod.ByIPRescan,
                                                scanTarget + " => " + addresses[0],
                                                true, ignorePendingAfterReboot);

                                            break;
                                        }

                                        var preferredAddress = addresses.FirstOrDefault(a =>
                                                            a.AddressFamily == AddressFamily.InterNetwork &&
                                                            a.GetAddressBytes()[0] != 127
                                                            && a.GetAddressBytes().Length == 4) ?? addresses[0];

                                        EnqueueIpScan(preferredAddress.ToString(), ScanMethod.ByIPRescan,
                                        scanTarget + " => " + preferredAddress,
                                        true, ignorePendingAfterReboot);
                                        break;

                                    // The target must be a numeric asset ID; otherwise nothing is
                                    // sent.
                                    case "5": // wake on lan
                                        if (!int.TryParse(scanTarget, out var wakeAssetId))
                                        {
                                            break;
                                        }

                                        WOL.WakeOnLan(wakeAssetId, dbConn);
                                        break;

                                    // Any type value not matched here, such as "6", does nothing,
                                    // and its row is simply deleted.
                                    case "7": // deployments
                                        RescanDeployments(dbConn);
                                        break;
                                }
                            }
                            catch (Exception extrie)
                            {
                                Logging.Info(extrie, "Could not rescan " + scanTarget);
                            }

                            // Only marks the row; the delete reaches the database through
                            // UpdateTable below.
                            dr.Delete();
                        }

                        // Writes back all marked deletions at once; if an exception stops the
                        // batch before this line, no row is removed and the whole queue is read
                        // again on the next call.
                        TableUpdater.UpdateTable(da, "rstQueue", dtQueue, dbConn);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so the caller's polling continues.
                Logging.Info(ex, null);
            }
            finally
            {
                if (da.SelectCommand != null)
                {
                    da.SelectCommand.Dispose();
                    da.SelectCommand = null;
                }

                DB.Instance.CloseConn(dbConn);
            }
    }

    /// <summary>
    /// Scan the specified address/hostname.
    /// </summary>
    public static void EnqueueIpScan(string address, ScanMethod method, string methodDescription, bool prioritize, bool dontping)
    {
        // The address must be an IP literal, since IsNoSsh and GetSshPort parse it and throw
        // otherwise, before anything is enqueued; ranges are not ignored, hidden assets are not
        // ignored, pinged IPs are saved and the ping timeout is 4.
        EnqueueIpScan(address, method, methodDescription, dontping, false, false, IsNoSsh(address), GetSshPort(address), true, prioritize, 4);
    }

    /// <summary>
    /// Scan the specified address/hostname.
    /// </summary>
    public static void EnqueueIpScan(string address, ScanMethod method, string methodDescription, bool dontping, bool ignoreRange, bool ignHidd, bool noSsh, int sshPort, bool savePingedIP, bool prioritize, int pingtimeout)
    {
        var ipIn = new IpAddressToScan
        {
            IPToPing = address,
            PingTimeOut = pingtimeout,
            IPIgnoreWindows = ignoreRange,
            IPIgnoreKnownWindows = ignHidd,
            Dontping = dontping,
            NoSsh = noSsh,
            SshPort = sshPort,
            SavePingedIP = savePingedIP,
            ScanMethod = method,
            ScanMethodDescription = methodDescription
        };

        // An address already waiting in the queue or already being processed is dropped; otherwise
        // it is registered with the progress manager and enqueued with priority 0 when
        // prioritized, else 1.
        lock (ipWaitQueue.LockObject)
        {
            if (!EchoListener.ContainsIpAddress(ipWaitQueue, ipIn)
            && !ScanProgressManager.IpProcessList.Contains(ipIn.IPToPing))
            {
                ScanProgressManager.NewScan(ipIn.IPToPing, true, ScanProgressType.IpAddress, ipIn.IPToPing);
                ipWaitQueue.Enqueue(ipIn, prioritize ? 0 : 1);
            }
        }
    }

    public static void RescanAsset(int assetId, ScanMethod method, bool forceFullRescan, IDbConnection dbConn, int rebootDelay, int shutdownTime, PerformanceMetrics metrics)
    {
        // If no row exists, the asset keeps its default values; most paths below then do nothing,
        // and the final branch returns on the empty IP address.
        var asset = new Asset();
        LoadAssetDetails(assetId, asset, dbConn);

        asset.ScanMethod = method;
        asset.ScanMethodDescription = @"AssetId: " + assetId;
        asset.PerformanceMetrics = metrics;

        // These tasks are started and not awaited, so their errors are not seen here; host-type
        // branches exclude each other, but ChromeOS and SCCM are checked separately, so one asset
        // can start up to three tasks and still continue to the branch below.
        if (method != ScanMethod.ByThreeBR)
        {
            if (asset.HostType == HostType.AzureVM)
            {
                Task.Factory.StartNew(() => AzureScanningManager.RescanAsset(asset.AssetIdNumeric));
            }
            else if (asset.HostType == HostType.IntuneWindowsPC)
            {
                Task.Factory.StartNew(() => IntuneManager.RescanAsset(asset.AssetIdNumeric));
            }
            else if (asset.HostType == HostType.AirWatchAndroid)
            {
                Task.Factory.StartNew(() => AirWatchManager.RescanAsset(asset.AssetIdNumeric));
            }
            else if (asset.HostType == HostType.AwsEc2)
            {
                Task.Factory.StartNew(() => AwsManager.Rescan(asset.AssetIdNumeric));
            }

            if (asset.AssetType == AssetTypes.ChromeOS)
            {
                Task.Factory.StartNew(() => ChromeOsManager.RescanAsset(asset.AssetIdNumeric));
            }

            if (asset.ScannedBy.HasFlag(ScannedBy.Sccm))
            {
                Task.Factory.StartNew(() => SccmScanningManager.RescanAsset(asset.AssetIdNumeric));
            }
        }

        // The stored IP is moved to OldIpAddress and cleared, so the queued Windows scan does not
        // carry the stored address; assets without a name are not queued at all.
        if (asset.AssetType == AssetTypes.Windows)
        {
            asset.ForceFullRescan = forceFullRescan;
            asset.ScanMethod = method;
            asset.ScanMethodDescription = @"AssetId: " + assetId;
            asset.LoggedOn = dateTimeService.GetDatabaseDateTime();

            asset.OldIpAddress = asset.IpAddress;
            asset.IpAddress = @"";

            asset.RebootShutdownAfterScan = rebootDelay;
            asset.ShutdownTime = shutdownTime;

            if (!string.IsNullOrEmpty(asset.AssetName))
            {
                ScanProgressManager.AddComputerToQueue(asset, true);
            }
        }
        else if (asset.AssetType == AssetTypes.LinuxUnix && asset.ScanMethod == ScanMethod.ByThreeBR)
        {
            asset.Credentials.ClearAll();
            asset.Credentials.AddAll(ScanConfig.CredentialManager.GetAllCredentialsForIp(asset.IpAddress));

            DoLinuxPerformanceScan(asset, dbConn);
        }
        else
        {
            if (string.IsNullOrEmpty(asset.IpAddress))
            {
                return;
            }

            // The IP address is read again from tblAssets; a missing row or a failed query leaves
            // it empty, and the empty value is still passed on.
            var ip = "";

            try
            {
                using (var dt = DB.Instance.ExecuteDataset(dbConn,
                "select IPAddress, IPNumeric from tblAssets where AssetID = @AssetID",
                DB.Instance.NewDBParameter("@AssetID", assetId)))
                {
                    if (dt.Rows.Count > 0)
                    {
                        ip = dt.Rows[0]["IPAddress"].ToString();
                    }
                }
            }
            catch (Exception exip)
            {
                ip = "";
                Logging.Info(asset, exip, "Error during scan asset id of rescan asset");
            }

            EnqueueIpScan(ip, method, @"AssetId: " + assetId, true, true);
        }
    }

    /// <summary>
    /// Connects once, then tries the SSH credentials in order; the first one that logs in runs the
    /// performance-counter scan, and the loop then ends and the connection is closed.
    /// </summary>
    private static void DoLinuxPerformanceScan(Asset asset, IDbConnection dbConn)
    {
        try
        {
            // Becomes true once any credential logs in; together with success it separates the
            // case where the connection worked but no credential logged in.
            bool attempted= false;
            var credentials = asset.Credentials.Get(CredentialFamily.SSH);

            if (credentials.IsNullOrEmpty())
            {
                Logging.LogSection(LogSection.PerformanceCountersScan, LogLevel.Info,
                    $"No SSH credentials found to scan asset '{asset.AssetUnique}' (AssetID {asset.AssetID})");
                return;
            }
            var success = false;

            // A port of zero or below falls back to 22.
            var port = asset.SshPort <= 0 ? 22 : asset.SshPort;

            using (var ssh = new SshHelper().CreateNewSsh())
            {
                ssh.LogWriter = new RebexLogger(asset, LogSection.SSH);

                ssh.Timeout = 60000;

                try
                {
                    if (!ssh.GetConnectionState().Connected)
                    {
                        ssh.Connect(asset.IpAddress, port);
                    }

                    success = true;
                }
                catch (Exception exc)
                {
                    Logging.LogSection(LogSection.PerformanceCountersScan, LogLevel.Debug,
                        $"Could not connect via SSH to '{asset.AssetUnique}': {exc.Message}");
                }

                // The server identification is recorded whenever a session exists, even if
                // connecting threw.
                if (ssh.Session != null && !string.IsNullOrWhiteSpace(ssh.Session.ServerIdentification))
                {
                    asset.SSHServer = ssh.Session.ServerIdentification;
                }

                if (success)
                {
                    foreach (ICredential credential in credentials)
                    {
                        try
                        {
                            // Password logins use this value directly; for key logins the key text
                            // is ASCII-encoded and this value is passed with it to SshPrivateKey.
                            // Credential types other than the three listed are skipped.
                            var password = credential.Password.SecureStringToString();

                            switch (credential.Type)
                            {
                                case CredentialType.SSH:
                                case CredentialType.SSHSudo:
                                    ssh.Login(credential.Username, password);
                                    break;
                                case CredentialType.SSHKey:
                                    ssh.Login(credential.Username,
                                        new SshPrivateKey(Encoding.ASCII.GetBytes(credential.SSHKey.SecureStringToString()),
                                            password));
                                    break;
                                default:
                                    continue;
                            }
                        }
                        catch (Exception)
                        {
                            Logging.LogSection(LogSection.PerformanceCountersScan, LogLevel.Debug,
                                $"Could not login via SSH to '{asset.AssetUnique}' (AssetID {asset.AssetID}) using credentials for '{credential.Username}'");

                            continue;
                        }

                        asset.LoggedOn = dateTimeService.GetDatabaseDateTime();
                        attempted = true;
                        // The sudo setting is derived from the logged-in credential together with
                        // the full credential list.
                        var sudo = credential.GetSudo(credentials);
                        asset.Sudo = sudo;

                        //Enable compression
                        ssh.Settings.SshParameters.Compression = true;
                        var sds = new SshDataSource(sudo, ssh.UserName, ssh.ServerName, ssh);

                        try
                        {
                            try
                            {
                                // Rescan file doesn't set the timestamps on the asset
                                asset.FillLastScannedTimes(dbConn);

                                var psr = PerformanceCountersManager.Scan(sds, asset.PerformanceMetrics);

                                // An empty result still updates last-seen times before logging the
                                // failure.
                                if (psr.Metrics.IsNullOrEmpty())
                                {
                                    UpdateAssetOnScanComplete(asset, dbConn);
                                    Logging.LogSection(LogSection.PerformanceCountersScan, LogLevel.Info, asset,
                                        $"Could not scan performance counters");
                                    continue;
                                }

                                // The result is stamped with the asset ID and database time before
                                // it is saved.
                                psr.AssetId = asset.AssetIdNumeric;
                                psr.ScanDateTime = dateTimeService.GetDatabaseDateTime();

                                PerformanceCountersManager.Save(psr, dbConn);

                                UpdateAssetOnScanComplete(asset, dbConn);

                                Logging.LogSection(LogSection.PerformanceCountersScan, LogLevel.Info, asset,
                                    "Successfully scanned performance counters");
                            }
                            catch (Exception ex)
                            {
                                Logging.LogSection(LogSection.PerformanceCountersScan, LogLevel.Error, asset,
                                    $"Error executing performance counters scan");
                                Logging.Info(asset, ex, "Error during linux performance scan of rescan asset");
                            }

                            // Reached after any logged-in credential, whether the scan succeeded
                            // or failed, so at most one credential is scanned with.
                            break;
                        }
                        finally
                        {
                            ssh.Disconnect();
                        }
                    }
                }
            }

            // Connected, but no credential logged in.
            if (success == true && attempted == false)
            {
                Logging.LogSection(LogSection.PerformanceCountersScan, LogLevel.Info,
                    $"No valid SSH credentials found to scan asset '{asset.AssetUnique}' (AssetID {asset.AssetID})");
            }
        }
        catch (Exception e)
        {
            Logging.LogSection(LogSection.PerformanceCountersScan, LogLevel.Info, asset, e,
                $"Unable to perform performance scanning");
        }
    }

    /// <summary>
    /// Fills the passed asset from tblAssets and returns the same object; with no row it is
    /// returned unchanged, and on an error the fields set before the failure remain.
    /// </summary>
    public static IAsset LoadAssetDetails(int assetId, IAsset asset, IDbConnection dbConn)
    {
        try
        {
            using (var da = DB.Instance.ExecuteDataset(dbConn,
                "select AssetUnique,Assetname,assettype,ipaddress,domain,fqdn,mac,HostTypeId,ScannedBy from tblAssets where AssetID = @AssetID",
                DB.Instance.NewDBParameter("@AssetID", assetId)))
            {
                if (da.Rows.Count <= 0)
                {
                    return asset;
                }

                //row has data
                asset.AssetID = assetId.ToString(CultureInfo.InvariantCulture);
                asset.AssetUnique = da.Rows[0]["AssetUnique"].ToString();

                asset.Domain = da.Rows[0]["Domain"].ToString();
                asset.AssetName = da.Rows[0]["AssetName"].ToString();
                asset.FQDN = da.Rows[0]["fqdn"].ToString();
                asset.IpAddress = da.Rows[0]["ipaddress"].ToString();

                if (!string.IsNullOrEmpty(da.Rows[0]["mac"].ToString()))
                {
                    asset.MacAddresses.AddFirst(da.Rows[0]["mac"].ToString());
                }

                // AssetType is cast directly and throws on a null column, which the catch below
                // logs; HostType and ScannedBy go through FixDbNullInt instead.
                asset.AssetType = (AssetTypes)((int)da.Rows[0]["AssetType"]);
                asset.HostType = (HostType)Utils.FixDbNullInt(da.Rows[0]["HostTypeId"]);
                asset.ScannedBy = (ScannedBy)Utils.FixDbNullInt(da.Rows[0]["ScannedBy"]);
            }
        }
        catch (Exception exception)
        {
            Logging.Info(asset, exception, "Error during set asset details from asset");
        }

        return asset;
    }

    /// <summary>
    /// True if any configured scan range that contains the address is marked NoSsh.
    /// </summary>
    private static bool IsNoSsh(string address)
    {
        var cachedRows = ServiceStarter.ScanConfig.TsysIpScanRanges.GetData();

        var ipAddr = IPAddress.Parse(address);
        return cachedRows.Any(o => o.NoSsh && o.InRange(ipAddr));
    }

    private static int GetSshPort(string address)
    {
        var cachedRows = ServiceStarter.ScanConfig.TsysIpScanRanges.GetData();

        var ipAddr = IPAddress.Parse(address);
        // Returns the first containing range's port when it is positive and not 22, else 22; with
        // ranges A (port 22) and B (port 2222) both containing the address, the result is 2222.
        return cachedRows.FirstOrDefault(o => o.SshPort > 0 && o.SshPort != 22 && o.InRange(ipAddr))?.SshPort ?? 22;
    }

    /// <summary>
    /// Deletes schedule rows with visible = 0, empties the three in-memory deployment lists, then
    /// queues scheduled deployments again from the database.
    /// </summary>
    private static void RescanDeployments(IDbConnection dbConn)
    {
        DB.Instance.ExecuteNonQuery(dbConn,
            "delete from TsysPackageSchedule where visible = @visible",
            DB.Instance.NewDBParameter("@visible", 0));

        ServiceStarter.ScanConfig.DeploymentScheduleList.Clear();
        ServiceStarter.ScanConfig.DeploymentRunNowList.Clear();
        ServiceStarter.ScanConfig.DeploymentAfterScanList.Clear();

        DeploymentScheduler.QueueScheduledDeployments(dbConn, DB.Instance, ScanConfig, dateTimeService);

        Logging.DBG("Deployment Queue cleared");
    }

    /// <summary>
    /// Sets both lastseen and LastPerformanceScan to asset.LoggedOn; the connection is opened
    /// first, and a failure is only logged at debug level.
    /// </summary>
    private static void UpdateAssetOnScanComplete(IAsset asset, IDbConnection dbConn)
    {
        using (var cmd = DB.Instance.NewDbCommand(@"update tblAssets set lastseen=@lastseen, LastPerformanceScan=@LastPerformanceScan where AssetID=@AssetID", dbConn))
        {
            DB.Instance.AddParameterWithValue(cmd, "@lastseen", asset.LoggedOn);
            DB.Instance.AddParameterWithValue(cmd, "@LastPerformanceScan", asset.LoggedOn);
            DB.Instance.AddParameterWithValue(cmd, "@AssetID", asset.AssetIdNumeric);

            try
            {
                DB.Instance.OpenConn(dbConn);
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Logging.DBG(ex, "Error writing last seen during rescan asset");
            }
        }
    }

    #endregion Public Methods
}

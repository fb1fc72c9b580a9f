/*
 * Runs scheduled IP range scans and asset group scans for this server and lets them be
 * interrupted. StartMaster waits for the first run, checks the license, then runs HandleRanges and
 * then HandleAssetGroups under a shared lock. Each of these decides per row whether it is due,
 * queues addresses through AssetRescanner and then stamps the row's last scan time and tsysupdate.
 * A static stop flag is checked before every range, group and address, so InterruptScans can end a
 * running pass early. ResetInterrupt clears that flag again.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using PrineMex.BaseClasses;
using PrineMex.BL;
using PrineMex.BL.DatabaseCache;
using PrineMex.IBL.Helper;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Threading;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.IpAddresses;

internal sealed class IpScanMaster
{
    /// <summary>
    /// Interrupt a running ip scan master or group scan thread
    /// </summary>
    public static void InterruptScans(IScanConfig scanConfig, IDB dbFunctions)
    {
        // The flag is set before taking the lock, so a pass that holds the lock sees it at its
        // next check, breaks out and releases the lock. Only then do the database writes below
        // run.
        _stopScanning = true;

        lock (_scanLock)
        {
            using (var connection = dbFunctions.NewDbConnection())
            {
                // Clears the scan-now request of this server's row, then the ScanNow flag of every
                // range assigned to this server.
                dbFunctions.ExecuteNonQuery(connection, "UPDATE tsysASServers SET IPscannow=0 WHERE servername=@servername",
                    dbFunctions.NewDBParameter("@servername", scanConfig.ThisServer));

                dbFunctions.ExecuteNonQuery(connection, "UPDATE tsysIPscanranges SET ScanNow=0 WHERE servername=@servername",
                    dbFunctions.NewDBParameter("@servername", scanConfig.ThisServer));

                // Stamps both the AsServers and IpScanRanges columns of tsysupdate with the
                // database's current date expression. This matches how the scan methods stamp
                // tsysupdate after changing rows.
                dbFunctions.ExecuteNonQuery(connection, "UPDATE tsysupdate SET AsServers=" + scanConfig.SqlRepository.GetCurrentDateSql + ", IpScanRanges=" + scanConfig.SqlRepository.GetCurrentDateSql);
            }
        }
    }

    /// <summary>
    /// Once InterruptScans has run, StartMaster returns at once on every call until this clears the
    /// flag.
    /// </summary>
    public static void ResetInterrupt()
    {
        _stopScanning = false;
    }

    /// <summary>
    /// Serializes a scan pass in StartMaster with the database writes in InterruptScans. Only one
    /// of them runs at a time.
    /// </summary>
    private static readonly object _scanLock = new object();

    private static bool _stopScanning;

    public static async void StartMaster(IScanConfig scanConfig, IDB dbFunctions, IDateTimeService dateTimeService, IFirstRunHelper firstRunHelper)
    {
        // Init
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        ThreadExceptionHandler exceptionHandler = new ThreadExceptionHandler();

        // Force low priority
        Thread.CurrentThread.Priority = ThreadPriority.Lowest;

        // Nothing is read from the caches or scanned until the first-run helper completes.
        await firstRunHelper.WaitForFirstRun();

        try
        {
            if (scanConfig.LicenseCache.HasLicense)
            {
                lock (_scanLock)
                {
                    // Inside the lock, a pass stops before scanning anything if an interrupt is
                    // pending or this server has no row in the server cache.
                    if (_stopScanning || (scanConfig.TsysAsServersCache.ThisServer == null))
                    {
                        return;
                    }
                    
                    // Ranges are handled before asset groups in the same locked pass. A long range
                    // scan therefore delays the group check.
                    HandleRanges(scanConfig, dbFunctions, dateTimeService);
                    HandleAssetGroups(scanConfig, dbFunctions, dateTimeService);
                }
            }
            else
            {
                Logging.LogOnce(LogSection.IPMaster, LogLevel.Debug, "IP range and asset group scanning: no license, nothing is scanned");
            }
        }
        catch (Exception ex)
        {
            // Any exception from either handler is logged here and ends the pass without
            // rethrowing.
            Logging.Info(ex, "Error during ipmaster");
        }
    }

    /// <summary>
    /// Trigger all asset group scans on this appserver
    /// </summary>
    private static void HandleAssetGroups(IScanConfig scanConfig, IDB dbFunctions, IDateTimeService dateTimeService)
    {
        foreach (var group in scanConfig.TsysAssetGroupScan.GetData())
        {
            if (_stopScanning)
            {
                break;
            }

            // The time comes from the database, not the local clock, and is read again for every
            // group, so a slow earlier group moves the time later ones are judged by.
            var currentDateTime = dateTimeService.GetDatabaseDateTime();
            var dayOfWeek = currentDateTime.DayOfWeek;

            bool scanGroup = false;

            if (group.ScanNow)
            {
                scanGroup = true;
            }
            else if (group.Recurring && group.RecurringSeconds > 0)
            {
                // Recurring schedule
                TimeSpan interval = new TimeSpan(0, 0, group.RecurringSeconds);
                // Example: with RecurringSeconds 3600, a last scan at 09:00 and a current time of
                // 10:00, 09:00 plus one hour is not after 10:00, so the group is due. A group that
                // was never scanned is always due.
                if (!group.LastScan.HasValue || ((group.LastScan + interval) <= currentDateTime))
                {
                    scanGroup = true;
                }
            }
            else
            {
                // display schedule
                TimeSpan? scheduleComparer = group.GetSchedule(dayOfWeek);
                if (scheduleComparer != null)
                {
                    TimeSpan currentTime = currentDateTime.TimeOfDay;
                    // the schedule for today has passed
                    if (scheduleComparer < currentTime)
                    {
                        // did not scan before today yet
                        if (!group.LastScan.HasValue)
                        {
                            scanGroup = true;
                        }
                        // did not scan in today's schedule yet
                        else if (group.LastScan.Value.Date < currentDateTime.Date || (group.LastScan.Value.TimeOfDay < scheduleComparer))
                        {
                            scanGroup = true;
                        }
                    }
                }
            }

            if (scanGroup)
            {
                using (var connection = dbFunctions.NewDbConnection())
                {
                    try
                    {
                        HandleAssetGroupRange(group, connection, dateTimeService);
                    }
                    catch (Exception)
                    {
                        // Already logged; this group stays due and the other groups still run.
                        continue;
                    }

                    // Runs only after HandleAssetGroupRange returned without throwing. It records
                    // the scan time and clears ScanNow so the group is not picked again until its
                    // schedule says so.
                    dbFunctions.ExecuteNonQuery(connection, "UPDATE tsysAssetGroupScan SET LastAssetTypescan=" + scanConfig.SqlRepository.GetCurrentDateSql + ", ScanNow=0 WHERE AssetGroupScanID=@AssetGroupScanID",
                        dbFunctions.NewDBParameter("@AssetGroupScanID", group.ID));

                    dbFunctions.ExecuteNonQuery(connection, "UPDATE tsysupdate SET AssetGroupScan=" + scanConfig.SqlRepository.GetCurrentDateSql);
                }
            }
        }
    }

    /// <summary>
    /// Trigger all IP scan ranges on this appserver
    /// </summary>
    private static void HandleRanges(IScanConfig scanConfig, IDB dbFunctions, IDateTimeService dateTimeService)
    {
        // Disabled ranges are skipped before any schedule check.
        foreach (var range in scanConfig.TsysIpScanRanges.GetData().Where(x => x.Enabled))
        {
            if (_stopScanning)
            {
                break;
            }

            var currentDateTime = dateTimeService.GetDatabaseDateTime();

            bool scanRange = false;

            if (range.ScanNow)
            {
                scanRange = true;
            }
            else if (range.Recurring && range.RecurringSeconds > 0)
            {
                // Recurring schedule
                TimeSpan interval = new TimeSpan(0, 0, range.RecurringSeconds);
                if (!range.LastScan.HasValue || ((range.LastScan + interval) <= currentDateTime))
                {
                    scanRange = true;
                }
            }
            else
            {
                // display schedule
                scanRange = range.IsScheduledNow(currentDateTime);
            }

            if (scanRange)
            {
                // ScanIpRange swallows its own exceptions and stops early on an interrupt. In both
                // cases the range is still stamped as scanned and its ScanNow is cleared below.
                ScanIpRange(range);

                using (var connection = dbFunctions.NewDbConnection())
                {
                    dbFunctions.ExecuteNonQuery(connection, "UPDATE tsysIPscanranges SET lastipscan=" + scanConfig.SqlRepository.GetCurrentDateSql + ", ScanNow=0 WHERE IprangeID=@IprangeID",
                        dbFunctions.NewDBParameter("@IprangeID", range.ID));

                    dbFunctions.ExecuteNonQuery(connection, "UPDATE tsysupdate SET IpScanRanges=" + scanConfig.SqlRepository.GetCurrentDateSql);
                }
            }
        }
    }

    /// <summary>
    /// Queues every row the group yields on the given connection. Rows with asset type -1 are
    /// queued as asset records; all other rows are queued as IP scans. Errors are logged and
    /// rethrown so the caller leaves the group due.
    /// </summary>
    private static void HandleAssetGroupRange(TsysAssetGroupScanCachedRow scanConfig, IDbConnection connection, IDateTimeService dateTimeService)
    {
        try
        {
            var dnsFallback = scanConfig.UseDns;
            foreach (var row in scanConfig.getRange(connection))
            {
                if (_stopScanning)
                {
                    break;
                }

                if ((int)row.Assettype == -1)
                {
                    // The asset is loaded by its ID and queued only when the load produced a
                    // non-empty name.
                    var domainAsset = new Asset();
                    AssetRescanner.LoadAssetDetails(row.AssetID, domainAsset, connection);
                    domainAsset.ScanMethod = ScanMethod.ScanGroup;
                    domainAsset.ScanMethodDescription = row.ScanMethodDescription;
                    domainAsset.LoggedOn = dateTimeService.GetDatabaseDateTime();

                    if (domainAsset.AssetName != string.Empty)
                    {
                        ServiceStarter.ScanProgressManager.AddComputerToQueue(domainAsset, true);
                    }
                }
                else
                {
                    string ipaddress = string.Empty;

                    string dnsName = row.DNSName;
                    // With DNS enabled and a DNS name present, the resolved address is used. If
                    // resolving fails, the stored IP is used instead.
                    if (dnsFallback && !string.IsNullOrWhiteSpace(dnsName))
                    {
                        string tmpIp = IpTools.GetIpAddress(dnsName);
                        if (!string.IsNullOrWhiteSpace(tmpIp))
                        {
                            ipaddress = tmpIp;
                        }
                        else
                        {
                            Logging.DBG("Use DNS name: Cannot resolve '" + dnsName + "' to IP address");
                            ipaddress = row.IPAddress;
                        }
                    }

                    // Covers the case where DNS is off or the row has no DNS name. A row with
                    // neither a resolvable name nor a stored IP is skipped.
                    if (string.IsNullOrWhiteSpace(ipaddress))
                    {
                        ipaddress = row.IPAddress;
                    }

                    if (!string.IsNullOrWhiteSpace(ipaddress))
                    {
                        AssetRescanner.EnqueueIpScan(ipaddress, ScanMethod.ScanGroup, row.ScanMethodDescription, false, true);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Logging.DBG(ex, "Error during scan group now");
            throw;
        }
    }

    /// <summary>
    /// Queues every address of the range as an IP scan, passing the range's ping, SSH and Windows
    /// options. Exceptions are logged at debug level and not rethrown.
    /// </summary>
    public static void ScanIpRange(TsysIPScanRangesCachedRow range)
    {
        try
        {
            Logging.LogSection(LogSection.IPMaster, LogLevel.Medium, "Scanning IP range: " + range.ScheduleSummary());

            foreach (string ipAddress in range.getRange())
            {
                if (_stopScanning)
                {
                    break;
                }

                Logging.LogSection(LogSection.IPMaster, LogLevel.Medium, "Adding IP " + ipAddress + " to queue");
                AssetRescanner.EnqueueIpScan(ipAddress, ScanMethod.IP, range.ToString(), range.DontPing, range.IgnoreWindows, range.IgnoreKnownWindows, range.NoSsh, range.SshPort, range.SavePingedIP, false, range.PingTimeout);
                // Pauses 5 ms after each queued address. For example, a range of 254 addresses
                // takes at least about 1.3 seconds to queue.
                Thread.Sleep(5);
            }

            Logging.LogSection(LogSection.IPMaster, LogLevel.Medium, "Done with IP range");
        }
        catch (Exception ex)
        {
            Logging.DBG(ex, "Error during scan range now");
        }
    }
}

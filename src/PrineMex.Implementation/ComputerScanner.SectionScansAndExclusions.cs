/*
 * Merges an asset with another machine asset that shares its MAC address, runs the Exchange,
 * Windows cluster log and Hyper-V log scans, walks the fixed list of WMI sections, and decides
 * whether an asset is excluded by name, domain or IP. All database work goes through the caller's
 * IDbConnection, either directly through `database` or wrapped in a DatabaseContext when a manager
 * needs one. The three gated scans share one pattern: an asset guard, then a license check and a
 * wait-time entry from `scanConfig`, then an interval check, then Windows credentials are gathered
 * and the scan runs. The cluster and Hyper-V scans then record the last scan time. The asset's
 * `StopScanning` flag is the shared signal that halts the WMI sequence between sections.
 */
using System;
using System.Data;
using System.Linq;
using Ralvorix.Scanning;
using Ralvorix.Scanning.Extensions;
using PrineMex.BL;
using PrineMex.BL.DatabaseCache;
using PrineMex.DL;
using PrineMex.Domain.Enums;
using PrineMex.IBL;
using PrineMex.IBL.HyperV;
using PrineMex.IBL.WindowsCluster;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;
using PrineMex.BaseClasses;
using PrineMex.Interfaces;
using Microsoft.VisualBasic.Devices;
using ScanMethod = PrineMex.Utilities.BaseClasses.ScanMethod;
using SystemCredential = PrineMex.Domain.SystemCredential;

internal sealed partial class ComputerScanner : IComputerScanning
{
    /// <summary>
    /// A merge happens only when another machine-type asset has this asset's MAC and this asset has
    /// no tblAWSInstance row. In that case the other asset is merged into this one: the other is
    /// deleted, this one is kept, and it is marked virtual.
    /// </summary>
    public void AwsAssetCheckAndMerge(Asset a, IDbConnection e)
    {
        // The count query binds `a.Mac` as stored, while FindAssetByMacAddress lowercases the MAC
        // before looking it up.
        if (!HasDuplicateMacAddress(a, e))
        {
            return;
        }

        if (HasAwsInstance(a, e))
        {
            return;
        }

        Logging.LogSection(LogSection.ASSET_MANAGEMENT, LogLevel.DEBUG, a, $"Checking if AWS asset {a.AssetUnique} with id {a.AssetID} needs to be merged");

        var matchingAsset = FindAssetByMacAddress(e, a.Mac, a.AssetUnique);

        // FindAssetByMacAddress returns an empty Asset rather than null when nothing matches, so
        // this AssetID test is what actually rejects a missing match. An AssetID of "-1" is
        // treated the same as no match.
        if (matchingAsset != null && !string.IsNullOrEmpty(matchingAsset.AssetID) && !matchingAsset.AssetID.Equals("-1"))
        {
            // The argument order matters: the found asset is passed as the one removed and the
            // scanned asset `a` as the survivor.
            MergeAwsAssetInto(matchingAsset, a, e);
            a.HostType = HostType.Virtual;
        }
    }

    /// <summary>
    /// Only assets of the machine asset type count as duplicates, and the asset with the same
    /// AssetUnique is left out so that an asset never matches itself.
    /// </summary>
    private bool HasDuplicateMacAddress(IAsset a, IDbConnection e)
    {
        var count = Utils.FixDbNullInt(database.ExecuteScalar(e,
            @"SELECT COUNT(1) FROM tblAssetMacAddress
                INNER JOIN tblAssets ON tblAssets.AssetID = tblAssetMacAddress.AssetID
                WHERE tblAssetMacAddress.Mac = @mac AND AssetUnique != @assetUnique AND Assettype = @Assettype",
            database.NewDBParameter("@mac", a.Mac),
            database.NewDBParameter("@assetUnique", a.AssetUnique),
            database.NewDBParameter("@Assettype", AssetTypes.ASSET_TYPE_MACHINE_NAME)));

        return count > 0;
    }

    /// <summary>
    /// The row is found by the numeric asset id. Any row at all means the asset already owns an AWS
    /// instance, and the caller then skips the merge.
    /// </summary>
    private bool HasAwsInstance(IAsset a, IDbConnection e)
    {
        using DataTable result =
            database.ExecuteDataset(e, "SELECT instanceId FROM tblAWSInstance WHERE AssetId = @AssetId",
                database.NewDBParameter("@AssetId", a.AssetIdNumeric));

        return result.Rows.Count > 0;
    }

    /// <summary>
    /// Parameter `a` is the asset that disappears and `b` the one that survives. Both comment rows
    /// and both AddMergeLoggingAndComment calls are attached to `b`, since `a` is deleted at the
    /// end.
    /// </summary>
    private void MergeAwsAssetInto(IAsset a, IAsset b, IDbConnection e)
    {
        var mergedMessage = $"Merged asset {a.AssetID} with asset unique {a.AssetUnique} into asset {b.AssetID} with asset unique {b.AssetUnique}";

        Logging.LogSection(LogSection.ASSET_MANAGEMENT, LogLevel.DEBUG, b, mergedMessage);

        database.ExecuteNonQuery(e,
            "INSERT INTO tblAssetComments (AssetId, Comment, AddedBy) VALUES (@AssetId, @comment, 'Ralvorix')",
            database.NewDBParameter("@AssetId", b.AssetID),
            database.NewDBParameter("@comment", mergedMessage));

        AddMergeLoggingAndComment(a, b, e, "AWS asset merge.", string.Empty);

        database.ExecuteNonQuery(e,
            "INSERT INTO tblAssetComments (AssetId, Comment, AddedBy) VALUES (@AssetId, @comment, 'Ralvorix')",
            database.NewDBParameter("@AssetId", b.AssetID),
            database.NewDBParameter("@comment", $"Merged Aws Asset {a.AssetUnique} into asset {b.AssetUnique}"));

        AddMergeLoggingAndComment(a, b, e, $"Merged Aws Asset {a.AssetUnique} into asset {b.AssetUnique}", string.Empty);

        Logging.Info($"[MERGE] Merged asset {a.AssetID} with asset unique {a.AssetUnique} into asset {b.AssetID} with asset unique {b.AssetUnique}");

        // The AWS instance rows are repointed from `a` to `b` before `a` is deleted, so they end
        // up on the surviving asset's id.
        database.ExecuteNonQuery(e, "UPDATE tblAWSInstance SET AssetId = @newAssetId WHERE AssetID = @oldAssetID",
            database.NewDBParameter("@newAssetId", b.AssetIdNumeric),
            database.NewDBParameter("@oldAssetID", a.AssetIdNumeric));

        database.ExecuteNonQuery(e, "DELETE FROM tblAssets WHERE AssetId = @AssetId", database.NewDBParameter("@AssetId", a.AssetIdNumeric));

        Logging.Info($"Merge AWS Asset into Windows: deleting asset {a.AssetUnique} with id {a.AssetID}, merging into {b.AssetUnique} with id {b.AssetID}");

        // This delete binds the string AssetID where the one above bound the numeric id. The
        // returned row count is only logged.
        var deletedRows = database.ExecuteNonQuery(e, "DELETE FROM tblAssets WHERE AssetId = @AssetId", database.NewDBParameter("@AssetId", a.AssetID));

        Logging.Info($"Merge AWS Asset into Windows: affected rows: {deletedRows}");
    }

    /// <summary>
    /// Looks up the MAC in lowercase among machine-type assets other than the one with the given
    /// AssetUnique, and takes only the first matching row. If several assets share the MAC, which
    /// one is chosen depends on the database's row order. A null MAC is passed on as null.
    /// </summary>
    private Asset FindAssetByMacAddress(IDbConnection e, string macAddress, string assetUnique)
    {
        using var tblAssetIdInstance = database.ExecuteDataset(e,
            "SELECT tblAssets.AssetId, tblAssets.AssetUnique FROM tblAssetMacAddress JOIN tblAssets on tblAssets.AssetId = tblAssetMacAddress.AssetId WHERE tblAssetMacAddress.Mac = @macAddress AND tblAssets.AssetUnique != @assetUnique AND tblAssets.Assettype = @Assettype",
            database.NewDBParameter("@macAddress", macAddress?.ToLower()),
            database.NewDBParameter("@assetUnique", assetUnique),
            database.NewDBParameter("@Assettype", AssetTypes.ASSET_TYPE_MACHINE_NAME));

        var asset = new Asset();

        if (tblAssetIdInstance != null && tblAssetIdInstance.Rows.Count > 0)
        {
            asset.AssetID = tblAssetIdInstance.Rows[0]["AssetId"].ToString();
            asset.AssetUnique = tblAssetIdInstance.Rows[0]["AssetUnique"].ToString();
        }
        else
        {
            Logging.Info($"No instance could be found that has a Mac Address of {macAddress}");
        }

        return asset;
    }

    /// <summary>
    /// Both values are written at DEBUG level under the SCAN section.
    /// </summary>
    private void LogMemoryUsage(IAsset a)
    {
        Logging.LogSection(LogSection.SCAN, LogLevel.DEBUG, a, $"App Memory usage: {GetAppMemoryUsageMb()} MB");
        Logging.LogSection(LogSection.SCAN, LogLevel.DEBUG, a, $"Sys Virtual Memory usage: {GetVirtualMemoryUsagePercent()} %");
    }

    private static long GetAppMemoryUsageMb()
    {
        // GC.GetTotalMemory(true) forces a full collection before measuring, so this call can be
        // slow. Integer division truncates: for example, 157,286,400 bytes gives 150 MB.
        return GC.GetTotalMemory(true) / 1024 / 1024;
    }

    private static double GetVirtualMemoryUsagePercent()
    {
        var computerInfo = new ComputerInfo();
        // ComputerInfo returns ulong values, so the percentage is computed in integer arithmetic
        // and truncated before it becomes a double. For example, total 8000 and available 3000
        // give 5000 * 100 / 8000 = 62, not 62.5.
        return (computerInfo.TotalVirtualMemory - computerInfo.AvailableVirtualMemory) * 100 / computerInfo.TotalVirtualMemory;
    }

    private void ScanExchange(Asset a, IDbConnection e)
    {
        // The scan is skipped without logging for a null asset, a blank AssetUnique, or an asset
        // already told to stop scanning.
        if (a == null || string.IsNullOrWhiteSpace(a.AssetUnique) || a.StopScanning)
        {
            return;
        }
        if (scanConfig.LicenseCache.License.HasAccessToFeatures())
        {
            // Wait-time entry 82 controls Exchange scanning. A WaitDays of -1 or less turns it
            // off, and that case falls to the "disabled" log below.
            var exchangeWaitTime = scanConfig.TsysWaitTime.GetData(82);
            if (exchangeWaitTime.WaitDays > -1)
            {
                // The context is disposed right after the interval check, so the Exchange scan
                // itself runs on the raw connection `e`.
                using (var db = new DatabaseContext(e))
                {
                    if (!exchangeManager.IsScanNow(a.AssetIdNumeric, exchangeWaitTime.WaitDays, db))
                    {
                        return;
                    }
                }
                // Without a WMI object on the asset, or without a running Exchange service, no
                // credentials are gathered and no scan is tried.
                if (a.OmsWMI != null && exchangeManager.HasRunningExchangeService(a.OmsWMI, a.Options))
                {
                    // Only Windows-family credentials are used. Null display names, usernames and
                    // passwords become empty strings, and each SecureString password is converted
                    // to a plain string for SystemCredential.
                    var sysCredentials = scanConfig.CredentialManager
                            .GetAllCredentialsForAsset(a, a.OldIpAddress, true)
                            .Get(CredentialFamily.WINDOWS).Select(
                                ba => new SystemCredential(ba.DisplayName ?? string.Empty, ba.Username ?? string.Empty, ba.Password == null ? string.Empty : MyStrings.SecureStringToString(ba.Password)))
                            .ToList();
                    Logging.LogSection(LogSection.SCAN, LogLevel.DEBUG, a, "Ok to scan exchange...");

                    // A failure inside the Exchange scan is logged at DEBUG level and swallowed,
                    // so the rest of the asset's scan goes on.
                    try
                    {
                        Logging.LogSection(LogSection.SCAN, LogLevel.DEBUG, a, "Scanning for exchange data.");
                        exchangeManager.ScanParseAndSaveExchange(a.AssetUnique, a.OmsWMI, sysCredentials, e);
                        Logging.LogSection(LogSection.SCAN, LogLevel.DEBUG, a, "Scanning for exchange data finished.");
                    }
                    catch (Exception ex)
                    {
                        Logging.LogSection(LogSection.SCAN, LogLevel.DEBUG, a, $"Exchange scanning exception {ex.Message}");
                    }

                    Logging.LogSection(LogSection.SCAN, LogLevel.DEBUG, a, "Post exchange scan...");
                }
                else
                {
                    Logging.LogSection(LogSection.EXCHANGE, LogLevel.DEBUG, a, "No Exchange services found.");
                }
            }
            else
            {
                Logging.LogSection(LogSection.SCAN, LogLevel.DEBUG, a, "Exchange scanning is disabled.");
            }
        }
        else
        {
            Logging.LogSection(LogSection.SCAN, LogLevel.DEBUG, a, "Skipping Exchange scan due to outdated unlimited asset license.");
        }
    }

    /// <summary>
    /// Unlike ScanExchange, this scan records the last scan time through UpdateLastScan after the
    /// cluster logs are scanned.
    /// </summary>
    private void ScanWindowsClusters(Asset a, string connectionCode, IDbConnection e)
    {
        if (!a.OkToScan(connectionCode))
        {
            return;
        }
        var windowsClusterLogwaitTime = scanConfig.TsysWaitTime.GetData(83);
        // Entry 83 is the cluster-log wait time. When either the license check or the wait-time
        // check fails, the same license message is logged.
        if (scanConfig.LicenseCache.License.HasAccessToFeatures() && windowsClusterLogwaitTime.WaitDays > -1)
        {
            using var db = new DatabaseContext(e);
            // A physical access scan bypasses the wait-time interval check and always proceeds.
            if (a.ScanMethod != ScanMethod.PhysicalAccessScan && !assetManager.IsScanNow(a.AssetIdNumeric, windowsClusterLogwaitTime.WaitDays, LogSection.WINDOWSCLUSTER, db))
            {
                return;
            }
            var windowsClusterNode = clusterNodeManager.GetWindowsClusterNodeByAssetId(a.AssetIdNumeric, db);
            var windowsClusterLogCredentials = scanConfig.CredentialManager
                .GetAllCredentialsForAsset(a, a.OldIpAddress, true).Get(CredentialFamily.WINDOWS).Select(
                    ba => new SystemCredential(ba.DisplayName ?? string.Empty, ba.Username ?? string.Empty, ba.Password is null ? string.Empty : MyStrings.SecureStringToString(ba.Password)))
                .ToList();
            // One database timestamp is read once and used both for the log scan and for
            // UpdateLastScan, so the two record the same time.
            var dateTimeDbMain = dateTimeService.GetDatabaseDateTime();

            windowsClusterLogManager.ScanWindowsClusterLogs(windowsClusterLogCredentials, windowsClusterNode, dateTimeDbMain, db);

            // Section last-scanned times are loaded, if they are not loaded yet, before
            // UpdateLastScan runs.
            EnsureLastScannedTimes(a, e);

            a.UpdateLastScan(connectionCode, dateTimeDbMain, e, database);
        }
        else
        {
            Logging.LogSection(LogSection.SCAN, LogLevel.DEBUG, a, "Skipping Windows Cluster log scan due to outdated unlimited asset license.");
        }
    }

    private void ScanHyperV(Asset a, string connectionCode, IDbConnection e)
    {
        if (!a.OkToScan(connectionCode))
        {
            return;
        }
        // Entry 86 is the Hyper-V log wait time, and it is gated the same way as the cluster scan.
        var hyperVLogWaitTime = scanConfig.TsysWaitTime.GetData(86);
        if (scanConfig.LicenseCache.License.HasAccessToFeatures() && hyperVLogWaitTime.WaitDays > -1)
        {
            using var db = new DatabaseContext(e);
            // The asset is resolved from the database by numeric id when that id is positive. When
            // there is no id, or the id lookup returns null, the lookup falls back to AssetUnique.
            var assetById = a.AssetIdNumeric > 0 ? assetManager.GetAsset(a.AssetIdNumeric, db) : null;

            assetById ??= assetManager.GetAssetByAssetUnique(a.AssetUnique, db);
            // When the asset cannot be resolved, or is not Hyper-V-log scannable, the method
            // returns without logging anything.
            if (assetById != null && hyperVLogManager.AssetIsHyperVLogScannable(assetById, db))
            {
                // The interval check uses the scanned asset's numeric id, even when the database
                // asset was found by AssetUnique.
                if (a.ScanMethod != ScanMethod.PhysicalAccessScan && !assetManager.IsScanNow(a.AssetIdNumeric, hyperVLogWaitTime.WaitDays, LogSection.HYPERV, db))
                {
                    Logging.LogSection(LogSection.HYPERV, LogLevel.DEBUG, a, "No scanning to be done (no wait time exceeded).");
                    return;
                }
                Logging.LogSection(LogSection.HYPERV, LogLevel.DEBUG, a, "Scanning HyperV Logs");
                var hyperVCredentials = scanConfig.CredentialManager
                    .GetAllCredentialsForAsset(a, a.OldIpAddress, true).Get(CredentialFamily.WINDOWS)
                    .Select(
                        ba => new SystemCredential(ba.DisplayName ?? string.Empty, ba.Username ?? string.Empty, ba.Password is null ? string.Empty : MyStrings.SecureStringToString(ba.Password)))
                    .ToList();
                var dateTimeDbMain = dateTimeService.GetDatabaseDateTime();


                // The database asset, not the scanned one, is passed to the Hyper-V log scan,
                // while the last scan time is updated on the scanned asset `a`.
                hyperVLogManager.ScanHyperVLogs(hyperVCredentials, assetById, dateTimeDbMain, db);
                EnsureLastScannedTimes(a, e);
                a.UpdateLastScan(connectionCode, dateTimeDbMain, e, database);
            }
        }
        else
        {
            Logging.LogSection(LogSection.SCAN, LogLevel.DEBUG, a, "Skipping Hyper-V log scan due to outdated unlimited asset license.");
        }
    }

    /// <summary>
    /// The times are loaded only once: when `SectionLastScannedTimes` is already set, nothing is
    /// reloaded.
    /// </summary>
    private static void EnsureLastScannedTimes(Asset a, IDbConnection e)
    {
        try
        {
            if (a.SectionLastScannedTimes != null)
            {
                return;
            }
            Logging.LogSection(LogSection.SCAN, LogLevel.DEBUG, a, "Filling last scanned");
            a.FillLastScannedTimes(e);
        }
        catch (Exception ex)
        {
            // A load failure is only logged, so the caller continues even though
            // `SectionLastScannedTimes` may still be null.
            Logging.Info(a, ex, "Error during fill last scanned times");
        }
    }

    /// <summary>
    /// Each section is guarded separately because any step may set `StopScanning`. Once it is set,
    /// every later section is skipped, so the order below decides what still gets collected.
    /// </summary>
    private void ScanWmi(Asset a, IDbConnection e)
    {
        Logging.LogSection(LogSection.SCAN, LogLevel.DEBUG, a, "Scanning WMI");
        if (!a.StopScanning)
        {
            // The string passed with each call is that section's name.
            wmiScanning.LSSystemEnclosure(a, "SYSTEMENCLOSURE", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSOperatingSystem(a, "OS", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSMemory(a, "MEMORY", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSMemoryArray(a, "MEMORYARRAY", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSProcessor(a, "PROCESSOR", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSShares(a, "SHARES", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSPrinters(a, "PRINTERS", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSNetwork(a, "NETWORK", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSNetworkAdapter(a, "NETWORKADAPTER", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSHarddisk(a, "HARDDISK", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSServices(a, "SERVICES", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSUsers(a, "USERS", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSGroups(a, "GROUPS", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSUsersInGroup(a, "USERSINGROUP", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSFloppy(a, "FLOPPY", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSProcess(a, "PROCESS", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSBaseboard(a, "BASEBOARD", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSBattery(a, "BATTERY", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSBios(a, "BIOS", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSBootconfiguration(a, "BOOTCONFIG", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSBus(a, "BUS", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSCDrom(a, "CDROM", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSComponentcat(a, "COMPONENTCAT", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSDesktop(a, "DESKTOP", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSDesktopMonitor(a, "DESKTOPMON", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSDiskPartition(a, "DISKPARTITION", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSVolume(a, "VOLUME", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSDisplayconf(a, "DISPLAYCONF", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSDisplaycontrconf(a, "DISPLAYCONTRCONF", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSIDEController(a, "IDECONTROLLER", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSInfraredDevice(a, "INFRARED", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSKeyboard(a, "KEYBOARD", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSNetworkClient(a, "NETWORKCLIENT", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSOnBoardDevice(a, "ONBOARDDEVICE", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSOSRecoveryConfiguration(a, "OSRECOVERY", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSPageFile(a, "PAGEFILE", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSParallelPort(a, "PARALLELPORT", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSPCMCIAController(a, "PCMCIA", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSPointingDevice(a, "POINTING", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSPortableBattery(a, "PORTABLEBATTERY", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSPortConnector(a, "PORTCONNECTOR", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSPOTSModem(a, "POTSMODEM", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSQuickFixEngineering(a, "QUICKFIX", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSSCSIController(a, "SCSI", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSSerialPort(a, "SERIALPORT", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSSoundDevice(a, "SOUND", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSTapeDrive(a, "TAPE", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSUSBController(a, "USBCONTROLLER", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSVideoController(a, "VIDEOCONTROLLER", e);
        }

        if (!a.StopScanning)
        {
            // The FILES section is saved by the file scanner rather than by the WMI scanner, but
            // it keeps its place in the sequence.
            fileScanner.SaveAssetField(a, "FILES", e);
        }
        if (!a.StopScanning)
        {
            wmiScanning.LSAutorun(a, "AUTORUN", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSProxy(a, "PROXY", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSCodec(a, "CODEC", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSDCOMApplication(a, "DCOMAPP", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSCOMApplication(a, "COMAPPLICATION", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSEnvironment(a, "ENVIRONMENT", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSSQLServer(a, "SQLSERVER", e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.LSWindowsCluster(a, "WINDOWSCLUSTER", e);
        }

        if (!a.StopScanning)
        {
            // These last five calls take no section name argument, unlike the sections above.
            wmiScanning.GetWmiEncryptableVolume(a, e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.GetWmiTpm(a, e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.GetWmiAntivirus(a, e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.GetWmiWinSat(a, e);
        }

        if (!a.StopScanning)
        {
            wmiScanning.GetWmiMsSystemInformation(a, e);
        }
    }

    /// <summary>
    /// Returns true when the asset is excluded. Checks run in order by name, then domain, then IPv4
    /// range, and the first match wins. If any check throws, the error is logged and the asset
    /// counts as not excluded.
    /// </summary>
    private bool CheckExclusions(Asset a)
    {
        try
        {
            Logging.LogSection(LogSection.SCAN, LogLevel.DEBUG, a, "Checking exclusions");
            // The first do-not-scan entry whose IsMatch accepts the asset name decides the
            // exclusion, and its ID is logged.
            var match = scanConfig.TsysDoNotScan.GetData()
                .FirstOrDefault(db => db.IsMatch(a.AssetName));
            if (match != null)
            {
                Logging.DBG(a, $"Skipping, excluded by name: {match.ID}");
                return true;
            }
            // Despite the variable name, the lookup is against the domain exclusion list keyed by
            // the asset's domain. Any non-null result excludes the asset.
            var tsysDomainInclude = scanConfig.TsysDomainExclude.GetData(a.Domain);
            if (tsysDomainInclude != null)
            {
                Logging.DBG(a, $"Skipping, excluded by domain: {tsysDomainInclude.ID}");
                return true;
            }
            // IP resolution runs only when both addresses are exactly empty strings, so a null
            // address skips it.
            if (a.IpAddress == string.Empty && a.IpAddressV6 == string.Empty)
            {
                GetIpAddress(a);
            }
            // Only the IPv4 address is tested against the IP exclusion ranges, and a blank one
            // skips this check entirely.
            if (!string.IsNullOrWhiteSpace(a.IpAddress))
            {
                var tsysExcludeMatch = scanConfig.TsysIPExclude.GetData().FirstOrDefault(@do => @do.InRange(a.IpAddress));
                if (tsysExcludeMatch != null)
                {
                    Logging.DBG(a, $"Skipping, excluded by IP: {tsysExcludeMatch.ID}");
                    return true;
                }
            }
        }
        catch (Exception ex)
        {
            Logging.Info(a, ex, "Error resolving exclusions.");
        }

        // Reached when nothing matched or when an exception was caught above.
        return false;
    }

    /// <summary>
    /// A temporary Asset is built so that callers without an asset object can run the same checks
    /// as CheckExclusions.
    /// </summary>
    public bool AssetIsExcluded(string assetName, string domain, string ipAddress)
    {
        // IpAddressV6 is set to empty, so passing an empty `ipAddress` lets CheckExclusions
        // resolve the address itself, while a null `ipAddress` does not.
        var asset = new Asset
        {
            AssetName = assetName,
            Domain = domain,
            IpAddress = ipAddress,
            IpAddressV6 = string.Empty,
        };
        return CheckExclusions(asset);
    }
}

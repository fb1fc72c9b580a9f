/*
 * Runs the per-asset scan passes of the computer scanner: a full normal scan, an event-log-only
 * scan and a performance-counter-only scan, each taking an Asset and an open database connection.
 * Each pass records the attempt with WriteLastTried and clears old scan errors before it collects
 * data. The normal scan then branches on WMI access: with WMI it gathers system, registry,
 * software, device and event-log data, and without it it resolves IP, MAC and manufacturer and may
 * hand off to a fallback target. Most collectors in the WMI branch check the asset's StopScanning
 * flag, and both branches finish with Exchange scanning, removal of duplicate cluster name objects
 * and warranty registration.
 */
using System;
using System.Data;
using System.Linq;
using System.Management;
using System.Net;
using Ralvorix.Scanning.Extensions;
using PrineMex.DL;
using PrineMex.Utilities;
using PrineMex.Domain.Enums;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Logging;
using PrineMex.BaseClasses;
using PrineMex.Interfaces;
using PrineMex.Nbtstat;
using DevicePortScanner = PrineMex.Utilities.IpScanning.PortScanner;
#pragma warning disable 1591

internal sealed partial class ComputerScanner : IComputerScanning
{
    /// <summary>
    /// Returns false only when the LsTrigger name lookup fails or InitAsset leaves AssetID blank.
    /// After that point it returns true whether or not WMI, the fallback or any collector
    /// succeeded.
    /// </summary>
    private bool DoNormalScan(Asset a, IDbConnection e)
    {
        Logging.LogSection(LogSection.NormalScan, LogLevel.Debug, a, "Starting normal scan");

        // LsTrigger scans must resolve the computer name first, and a failed lookup ends the scan
        // before the asset is initialised.
        if (a.ScanMethod == ScanMethod.LsTrigger)
        {
            if (!GetComputernameForLsTrigger(a, e)) return false;
        }

        // Domain members without a known FQDN get one from Active Directory here, so InitAsset
        // runs with it already filled.
        if (a.FQDN == string.Empty && a.PartOfDomain)
        {
            a.FQDN = activeDirectory.GetComputerFqdn(a);
        }

        Logging.LogSection(LogSection.NormalScan, LogLevel.Debug, a, "Init asset");
        InitAsset(a, e);
        // A blank AssetID after InitAsset means initialisation failed. Every later step reads or
        // writes by this ID, so the scan stops here.
        if (string.IsNullOrWhiteSpace(a.AssetID))
        {
            Logging.LogSection(LogSection.NormalScan, LogLevel.Debug, a, "Init failed");
            return false;
        }

        WriteLastTried(a, e);

        // delete old scan errors
        DeleteOldScanErrors(a, e);

        // Assets found by the Macscanner, DomainAndMac or Radar methods are activated now, before
        // WMI is tried. All other methods are activated only in the second MAKEACTIVE check
        // further down, which runs only when WMI works.
        if (scanConfig.TsysAsServersCache.ThisServer.MAKEACTIVE)
        {
            if (a.ScanMethod == ScanMethod.Macscanner || a.ScanMethod == ScanMethod.DomainAndMac || a.ScanMethod == ScanMethod.Radar)
            {
                Logging.LogSection(LogSection.NormalScan, LogLevel.Debug, a, "Making active");
                MakeAssetActive(a, e);
            }
        }

        Logging.LogSection(LogSection.NormalScan, LogLevel.Debug, a, "Insert custom");
        InsertCompCustomTable(a, e);

        // Set to true either by an already-connected OmsWMI session or by a successful
        // root\default check. It selects which of the two large branches below runs.
        var wmiScanSuccess = false;

        ManagementScope scope;
        ManagementBaseObject inParams = null;

        // A session that an earlier step already connected is reused and CheckWMI is skipped. The
        // null-conditional with ?? false treats a missing session as not connected.
        if (a.OmsWMI?.IsConnected ?? false)
        {
            Logging.LogSection(LogSection.NormalScan, LogLevel.Debug, a, "Scanning Windows version");
            wmiScanSuccess = true;
            wmiScanning.GetWindowsVersion(a, e, false);
            // The username lookup is skipped for Winscanner scans and whenever a username is
            // already known.
            if (a.UserName == string.Empty && a.ScanMethod != ScanMethod.Winscanner)
            {
                UserNameLookup.GetComputerUsername(a, e, database);
            }

            FindLoggedOnUserSid(a);
        }

        if (!wmiScanSuccess)
        {
            Logging.LogSection(LogSection.NormalScan, LogLevel.Debug, a, "Checking WMI");
            // Tried only when no connected session existed. CheckWMIInitialAccessOK is passed as
            // the check against root\default, and on success the same version, username and SID
            // steps run as in the block above.
            if (CheckWMI(@"root\default", a, e, CheckWMIInitialAccessOK))
            {
                Logging.LogSection(LogSection.NormalScan, LogLevel.Debug, a, "WMI check OK");
                wmiScanSuccess = true;
                wmiScanning.GetWindowsVersion(a, e, false);
                if (a.UserName == string.Empty && a.ScanMethod != ScanMethod.Winscanner)
                {
                    UserNameLookup.GetComputerUsername(a, e, database);
                }

                FindLoggedOnUserSid(a);
            }
        }

        Logging.LogSection(LogSection.NormalScan, LogLevel.Debug, a, "Lookup AD async");
        activeDirectory.ComputerLookupAsync(a); // async, don't want to hold things up

        if (a.ScanMethod == ScanMethod.LsTrigger) //we've done what we came to do, set this back so we don't keep triggering it
        {
            WriteLastTriedForLsTrigger(a, e);
        }

        // Scan WindowsCluster
        if (clusterNodeManager.ScanWindowsCluster(a.OmsWMI, a.Options) != null)
        {
            // Cluster logs are scanned whenever the cluster manager returns a non-null result for
            // this WMI session, independent of wmiScanSuccess.
            ScanWindowsClusters(a, "WINDOWSCLUSTERLOG", e);
        }

        // Scan HyperV if server OS
        if (wmiScanSuccess)
        {
            // Hyper-V is considered on Vista or later with a product type other than 1, or on any
            // version at or above WIN_8_0 whatever the product type. Example: a Vista-or-later
            // asset with product type 3 passes the first test, and one with product type 1 passes
            // only through the second.
            if ((a.IsVistaOrLater && a.WindowsProductType != 1) || a.WindowsVersion >= WindowsVersion.WIN_8_0)
            {
                // WaitDays below zero disables the repeated host scan, but the ScanHyperV log scan
                // after this block still runs.
                var waitTime = scanConfig.TsysWaitTime.GetData(85);
                if (waitTime.WaitDays > -1)
                {
                    using (var db = new DatabaseContext(e))
                    {
                        // Admin-method scans always scan Hyper-V. Other methods scan only when
                        // IsScanNow approves, given the asset id, WaitDays and the Hyper-V log
                        // section.
                        if (a.ScanMethod == ScanMethod.Admin || assetManager.IsScanNow(a.AssetIdNumeric, waitTime.WaitDays, LogSection.HypervScanning, db))
                        {
                            Logging.LogSection(LogSection.HypervScanning, LogLevel.Debug, a, "Scanning HyperV");
                            hypervScanning.ScanHyperV(a, e);
                        }
                        else
                        {
                            Logging.LogSection(LogSection.HypervScanning, LogLevel.Debug, a, "No scanning to be done (no wait time exceeded).");
                        }
                    }
                }
                // Runs whenever the OS check passes, even when the wait time skipped or disabled
                // the host scan above.
                ScanHyperV(a, "HYPERVLOG", e);
            }
            else
            {
                Logging.LogSection(LogSection.HypervScanning, LogLevel.Debug, a, "Windows version cannot be a HyperV: " + a.WindowsVersion + ", Type: " + a.WindowsProductType);
            }

            try
            {
                Logging.LogSection(LogSection.NormalScan, LogLevel.Debug, a, "Filling last scanned");
                // A failure here is logged and swallowed so the rest of the scan continues.
                a.FillLastScannedTimes(e);
            }
            catch (Exception ex)
            {
                Logging.Info(a, ex, "Error during do normal scan");
            }

            Logging.LogSection(LogSection.NormalScan, LogLevel.Debug, a, "Getting MAC");
            PrioritizeMacAddresses(a);

            // With a non-blank MAC after prioritizing, the unknown-device record is removed, the
            // asset goes to recognition and the MAC is stored on its tblAssets row.
            if (!string.IsNullOrWhiteSpace(a.Mac))
            {
                DeleteUnknownDevice(a, e);

                assetRecognition.SendToRecognition(a);

                database.ExecuteNonQuery("UPDATE tblAssets SET Mac=@mac WHERE AssetID=@assetId",
                                                database.NewDBParameter("@mac", a.Mac),
                                                database.NewDBParameter("@assetId", a.AssetIdNumeric));
            }

            Logging.LogSection(LogSection.NormalScan, LogLevel.Debug, a, "Scanning Sytem info");
            // Each gated collector checks StopScanning on its own. A step that sets the flag
            // therefore stops the remaining gated collectors without returning, while ungated
            // steps such as the rename and merge checks still run.
            if (!a.StopScanning)
            {
                wmiScanning.LSCompsysprod(a, "COMPSYSPROD", e);
            }

            if (!a.StopScanning)
            {
                wmiScanning.LSCompSystem(a, "COMPSYSTEM", e);
            }

            Logging.LogSection(LogSection.Recognition, LogLevel.Debug, a, "Checking renamed");
            // check if computer has been renamed
            CheckRenamedComputer(a, e);

            Logging.LogSection(LogSection.Recognition, LogLevel.Debug, a, "Checking existing hyperv guest in db");
            // check if existing VM, merge
            CheckAndMergeHyperVGuestVmIntoWindowsAsset(a, e);

            // Second half of the activation rule from the first MAKEACTIVE check: the three
            // early-activated methods are excluded here, and every other method is activated only
            // after WMI succeeded.
            if (scanConfig.TsysAsServersCache.ThisServer.MAKEACTIVE &&
                a.ScanMethod != ScanMethod.Macscanner && a.ScanMethod != ScanMethod.DomainAndMac && a.ScanMethod != ScanMethod.Radar)
            {
                MakeAssetActive(a, e);
            }

            a.Windir = registryScanning.GetRemoteVariable(a, RegHive.HKLM, @"SOFTWARE\Microsoft\Windows NT\CurrentVersion", "PathName");
            a.SystemRoot = registryScanning.GetRemoteVariable(a, RegHive.HKLM, @"SOFTWARE\Microsoft\Windows NT\CurrentVersion", "SystemRoot");
            // The system drive is the first character of SystemRoot, e.g. "C:\Windows" gives "C".
            // It is later combined with "$" to build admin-share paths.
            a.SystemDrive = a.SystemRoot.Substring(0, 1);

            Logging.LogSection(LogSection.NormalScan, LogLevel.Debug, a, "Scanning registry and software");
            // do scanning operations
            if (!a.StopScanning)
            {
                registryScanning.LSRegistry(a, "REGISTRY", e);
            }

            if (!a.StopScanning)
            {
                softwareScanning.RecordAssetEvent(a, "SOFTWARE", e);
            }

            if (!a.StopScanning)
            {
                wmiScanning.LSFeature(a, "FEATURES", e);
            }


            // Only OScode values starting with "10.0" enter this block. The WOW6432Node key is
            // read first and the native key serves as the fallback.
            if (!a.StopScanning && a.OScode.StartsWith("10.0")) //since windows 10 the methods of getting the version changed...
            {
                a.OSVersion = registryScanning.GetRemoteVariable(a, RegHive.HKLM, @"SOFTWARE\WOW6432Node\Microsoft\Windows NT\CurrentVersion", "ReleaseId");
                a.OSBuildNumber = registryScanning.GetRemoteVariableDWORD(a, 0x80000002, @"SOFTWARE\WOW6432Node\Microsoft\Windows NT\CurrentVersion",
                                                                            "UBR");
                if (string.IsNullOrWhiteSpace(a.OSBuildNumber))
                {
                    // on some 64-bit systems, the 64-bit software key is located under WOW6432Node, however on some Windows 7 machines, the 64-bit key is located in the normal
                    // SOFTWARE key, and a copy of it is located in WOW6432node...
                    a.OSBuildNumber = registryScanning.GetRemoteVariableDWORD(a, 0x80000002, @"SOFTWARE\Microsoft\Windows NT\CurrentVersion", "UBR");
                    if (string.IsNullOrWhiteSpace(a.OSBuildNumber))
                    {
                        // A UBR missing from both keys is stored as "0" rather than left blank.
                        a.OSBuildNumber = "0";
                    }
                }

                // A result of "not found" (compared trimmed and case-insensitively) triggers a
                // second read from the native key. If that also misses, the version is stored as
                // null.
                if (a.OSVersion.ToLowerInvariant().Trim() == "not found")
                {
                    a.OSVersion = registryScanning.GetRemoteVariable(a, RegHive.HKLM, @"SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ReleaseId");

                    if (a.OSVersion.ToLowerInvariant().Trim() == "not found")
                    {
                        a.OSVersion = null;
                    }
                }

                try
                {
                    // A failure to save the build and version is only logged, and the scan
                    // continues.
                    database.ExecuteNonQuery(e, "update tblassets set buildnumber=@buildnumber, version=@version where assetid=@assetid",
                                        database.NewDBParameter("@buildnumber", a.OSBuildNumber),
                                        database.NewDBParameter("@version", a.OSVersion),
                                        database.NewDBParameter("@assetid", a.AssetIdNumeric));
                }
                catch (Exception ex)
                {
                    Logging.DBG(ex, "Error updating build and version during normal scan");
                }
            }

            if (!a.StopScanning)
            {
                wmiScanning.LSUSBDevices(a, "USBDEVICES", e);
            }

            if (!a.StopScanning)
            {
                registryScanning.LSIEActiveX(a, "IEACTIVEX", e);
            }

            if (!a.StopScanning)
            {
                registryScanning.LSIEExtensions(a, "IEEXT", e);
            }

            if (!a.StopScanning)
            {
                registryScanning.LSIEBars(a, "IEBARS", e);
            }

            if (!a.StopScanning)
            {
                registryScanning.LSIEBHO(a, "IEBHO", e);
            }

            // Profile and Program Files paths are read only when FILES or SERIALNUMBER scanning is
            // allowed for this asset.
            if (a.OkToScan("FILES") || a.OkToScan("SERIALNUMBER"))
            {
                if (a.IsVistaOrLater)
                {
                    // Vista and later read ProgramData and ProfilesDirectory as separate values.
                    // Older systems read only ProfilesDirectory, with %SystemDrive% rewritten to
                    // the admin share, e.g. "%SystemDrive%\Documents and Settings" becomes
                    // "C$\Documents and Settings" when SystemDrive is "C".
                    a.ProgramData = registryScanning.GetRemoteVariable(a, RegHive.HKLM,
                        @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\ProfileList", "ProgramData");
                    a.AllUsersProfile = registryScanning.GetRemoteVariable(a, RegHive.HKLM,
                        @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\ProfileList", "ProfilesDirectory");
                }
                else
                {
                    a.AllUsersProfile = registryScanning.GetRemoteVariable(a, RegHive.HKLM, @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\ProfileList",
                                                                             "ProfilesDirectory").Replace("%SystemDrive%", a.SystemDrive + "$");
                }

                a.Programfiles = registryScanning.GetRemoteVariable(a, RegHive.HKLM, @"SOFTWARE\Microsoft\Windows\CurrentVersion", "ProgramFilesDir");


                // The x86 Program Files path is read only for 64-bit assets.
                if (a.Is64Bit)
                {
                    a.ProgramfilesX86 = registryScanning.GetRemoteVariable(a, RegHive.HKLM,
                                                                            @"SOFTWARE\Microsoft\Windows\CurrentVersion",
                                                                            "ProgramFilesDir (x86)");
                }
            }

            if (!a.StopScanning)
            {
                monitorScanning.UpdateAssetRecord(a, "MONITOR", e);
            }

            if (!a.StopScanning)
            {
                softwareScanning.MarkAssetStatus(a, "SERIALNUMBER", e);
            }

            // Mapped drives are read only when FindLoggedOnUserSid found a logged-on user's SID
            // earlier in this scan.
            if (a.LoggedOnUserSID != string.Empty && !a.StopScanning)
            {
                registryScanning.LSMappeddrives(a, "MAPPEDDRIVES", e);
            }

            // Last-seen and scanned-by are written after the main collectors but before the
            // remaining WMI, AWS, event-log, uptime and vPro steps.
            WriteLastSeen(a, e);
            WriteScannedBy(a, e);

            ScanWmi(a, e);

            AwsAssetCheckAndMerge(a, e);

            Logging.LogSection(LogSection.NormalScan, LogLevel.Debug, a, "Scanning eventlog and uptime");
            if (!a.StopScanning)
            {
                eventLogScanning.LsEventLog(a, "EVENTLOG", e);
            }

            if (!a.StopScanning && a.OkToScan("UPTIME"))
            {
                wmiScanning.LSUptime(a, e);
            }

            if (!a.StopScanning)
            {
                PrineMex.VproAmt.VproAmt.GetVproAMT(a, e);
            }

            try
            {
                // LDAP scans are never queued for after-scan deployment. Other assets are queued
                // once, and only when deployments are configured and the ID is not already queued.
                if (a.ScanMethod != ScanMethod.Ldap && ServiceStarter.ScanConfig.DeploymentAfterScanList.Count > 0 &&
                    !ServiceStarter.ScanConfig.AfterScanDeployQueue.Contains(a.AssetID))
                {
                    Logging.LogSection(LogSection.NormalScan, LogLevel.Debug, a, "Adding to deploymentqueue");
                    ServiceStarter.ScanConfig.AfterScanDeployQueue.Enqueue(a.AssetID);
                }

                // A value of 1 builds a shutdown (-s) and any other non-zero value builds a reboot
                // (-r). Both force-close applications (-f) after ShutdownTime seconds. Example:
                // value 2 with ShutdownTime 60 gives shutdown -r -f -t 60 -c "Remote Reboot".
                if (a.RebootShutdownAfterScan != 0)
                {
                    Logging.LogSection(LogSection.NormalScan, LogLevel.Debug, a, "Rebooting/shutting down");
                    var cmd = a.RebootShutdownAfterScan == 1
                                  ? $"shutdown -s -f -t {a.ShutdownTime} -c \"Remote Shutdown\""
                                  : $"shutdown -r -f -t {a.ShutdownTime} -c \"Remote Reboot\"";

                    scope = null;
                    // When the asset is the scanning server itself, the scope is built without
                    // a.Options. Remote hosts first get impersonation, default authentication and
                    // enabled privileges set on their options.
                    if (string.Equals(a.AssetName, scanConfig.ThisServer, StringComparison.CurrentCultureIgnoreCase))
                    {
                        scope = new ManagementScope(@"\\" + a.AssetName + @"\ROOT\CIMV2");
                    }
                    else
                    {
                        a.Options.Impersonation = ImpersonationLevel.Impersonate;
                        a.Options.Authentication = AuthenticationLevel.Default;
                        a.Options.EnablePrivileges = true;
                        scope = new ManagementScope(@"\\" + a.AssetName + @"\ROOT\CIMV2", a.Options);
                    }

                    // The command runs through Win32_Process.Create. The startup object sets
                    // CREATE_BREAKAWAY_FROM_JOB so the new process is created outside any job
                    // object of its parent.
                    var path = new ManagementPath("Win32_Process");
                    var processClass = new ManagementClass(scope, path, null);
                    var startupClass = new ManagementClass("Win32_ProcessStartup");
                    scope.Connect();
                    startupClass.Scope = scope;
                    const int CreateFlags = 0x01000000; //CREATE_BREAKAWAY_FROM_JOB  
                    startupClass["CreateFlags"] = CreateFlags;
                    inParams = processClass.GetMethodParameters("Create");
                    try
                    {
                        inParams["CommandLine"] = cmd;
                        inParams["ProcessStartupInformation"] = startupClass;

                        processClass.InvokeMethod("Create", inParams, null);
                    }
                    finally
                    {
                        inParams?.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.DBG(a, ex, "Error getting process startup via wmi during do normal scan");
            }
        }
        else // we don't have wmi access
        {
            Logging.LogSection(LogSection.NormalScan, LogLevel.Debug, a, "WMI access not ok");

            if (a.IpAddress == string.Empty) // this would happen for example if the dbscanner agent has run on this computer first so we don't know the ip
            {
                try
                {
                    // The first address that DNS returns for the asset name is used. If that
                    // throws, the short host name is tried, i.e. the FQDN up to its first dot,
                    // e.g. "pc01.corp.local" resolves as "pc01". A second failure is ignored and
                    // the IP stays empty.
                    var ap = Dns.GetHostAddresses(a.AssetName);
                    var ip = ap[0];
                    a.IpAddress = ip.ToString();
                }
                catch
                {
                    try
                    {
                        if (!string.IsNullOrEmpty(a.FQDN) && a.FQDN.Contains("."))
                        {
                            var ap = Dns.GetHostAddresses(a.FQDN.Substring(0, a.FQDN.IndexOf(".")));
                            var ip = ap[0];
                            a.IpAddress = ip.ToString();
                        }
                    }
                    catch // ReSharper disable once EmptyGeneralCatchClause
                    { }
                }
            }

            if (a.IpAddress != string.Empty)
            {
                // MAC discovery tries ARP first and runs the NetBIOS probe only if a.Mac is still
                // blank. Each result is put at the front of MacAddresses.
                if (string.IsNullOrWhiteSpace(a.Mac))
                {
                    string mac = DeviceHelpers.lwsArpGetMac(IPAddress.Parse(a.IpAddress), out var arpSuccess, 3, false);
                    a.MacAddresses.AddFirst(mac);
                }

                IPAddress ipAdd;
                if (string.IsNullOrWhiteSpace(a.Mac) && IPAddress.TryParse(a.IpAddress, out ipAdd))
                {
                    NbtstatProbeResult nbProbeResult = NbtstatProbe.NetbiosProbe(ipAdd);
                    if (nbProbeResult != null)
                    {
                        a.MacAddresses.AddFirst(nbProbeResult.MacAddress);
                    }
                }

                //update manufacturer
                if (!string.IsNullOrWhiteSpace(a.Mac))
                {
                    a.Manufacturer = DeviceHelpers.GetManufacturer(a.Mac, scanConfig);

                    // The SQL fills Manufacturer only when it is empty or null and not locked, so
                    // a stored or locked value is never overwritten.
                    if (a.Manufacturer != string.Empty)
                    {
                        database.ExecuteNonQuery(e, @"UPDATE tblAssetCustom SET Manufacturer = @Manufacturer, Lastchanged = GETDATE() WHERE assetID = @AssetId AND
                                (ManufacturerLock = 0 OR ManufacturerLock IS NULL) AND (Manufacturer = '' OR Manufacturer IS NULL)",
                            database.NewDBParameter("@Manufacturer", a.Manufacturer),
                            database.NewDBParameter("@AssetId", a.AssetID));
                    }
                }

                // Saves every collected address, including those found by ARP or NetBIOS above.
                if (a.MacAddresses.Any())
                {
                    IpScanner.SaveMacAddresses(a, e);
                }
            }

            // if RPC if offline, try fallback methods
            if (scanConfig.TsysAsServersCache.ThisServer.DoFallbackScanning && a.IsRPCUnavailable)
            {
                // Targets are tried in order. The first one with TCP port 135 open gets the
                // fallback scan, and the loop stops. Each check replaces a.PortScanner with a new
                // scanner for that target.
                foreach (var fallbackId in a.FallBackTargets)
                {
                    a.PortScanner = new DevicePortScanner(fallbackId, 2);

                    if (a.PortScanner.CheckOpenPortTcp(135))
                    {
                        Logging.LogSection(LogSection.NormalScan, LogLevel.Debug, a, "Starting fallback");
                        DoFallback(a, fallbackId);
                        Logging.LogSection(LogSection.NormalScan, LogLevel.Debug, a, "Fallback done");
                        break;
                    }
                }
            }
        }

        // These three steps run on both the WMI and the non-WMI paths.
        ScanExchange(a, e);

        MergeClusterDuplicates(a, e);
        warrantyScanning.AddAssetIfNeeded(a, e);

        Logging.LogSection(LogSection.NormalScan, LogLevel.Debug, a, "Normal scan done");
        return true;
    }

    /// <summary>
    /// Deletes other assets in the same domain that share this asset's IP or MAC and whose AD
    /// description is exactly "Failover cluster virtual network name account". The asset's own row
    /// is excluded through AssetUnique. lastAssetId starts at -1, so the first row is always
    /// deleted, and a row is skipped only when it repeats the AssetID just deleted, e.g. when the
    /// AD join returns one asset twice. Each delete runs on its own and its affected-row count is
    /// logged.
    /// </summary>
    private void MergeClusterDuplicates(Ralvorix.Scanning.IAsset a, IDbConnection e)
    {
        var dado = new DataTable();
        using (var da = database.NewDbDataAdapter())
        {
            Logging.LogSection(LogSection.Recognition, LogLevel.Debug, a,
                                  "Checking for assets with same ip or mac and AD description for cluster name object...");

            da.SelectCommand =
                database.NewDbCommand(
                                  @"
                        SELECT tblAssets.AssetID, tblAssets.AssetName, tblAssets.AssetUnique
                        FROM tblAssets
                        INNER JOIN tblADComputers ON tblADComputers.AssetID = tblAssets.AssetID
                        WHERE tblADComputers.Description = @addescription
                        AND (tblAssets.IPAddress = @ipaddress OR tblAssets.Mac = @mac)
                        AND Domain = @domain
                        AND tblAssets.AssetUnique <> @assetUnique
                        ", e);
            database.AddParameterWithValue(da.SelectCommand, "@addescription", "Failover cluster virtual network name account");
            database.AddParameterWithValue(da.SelectCommand, "@ipaddress", a.IpAddress);
            database.AddParameterWithValue(da.SelectCommand, "@domain", a.Domain);
            database.AddParameterWithValue(da.SelectCommand, "@assetUnique", a.AssetUnique);
            database.AddParameterWithValue(da.SelectCommand, "@mac", a.Mac);
            da.Fill(dado);
            if (dado.Rows.Count > 0)
            {
                Logging.LogSection(LogSection.Recognition, LogLevel.Debug, a,
                                      $"Found {dado.Rows.Count} assets with same ip or mac and AD description for cluster name object.");
                var lastAssetId = -1;
                foreach (DataRow row in dado.Rows)
                {
                    int rowAssetId;
                    if (int.TryParse(row["AssetID"].ToString(), out rowAssetId) && lastAssetId != rowAssetId)
                    {
                        lastAssetId = rowAssetId;
                        Logging.Info($@"[MERGE] Clean cluster object: Deleting asset {row["AssetName"]}, 
                                         {row["AssetUnique"]} and id {lastAssetId} made redundant by asset {a.AssetName}, {a.AssetUnique} with id {a.AssetID}");
                        var nonquery = database.ExecuteNonQuery(e, "DELETE FROM tblAssets WHERE AssetID=@assetid", database.NewDBParameter("@assetid", lastAssetId));
                        Logging.Info($"Clean cluster object: affected rows: {nonquery}");
                    }
                }
            }
        }
    }


    /// <summary>
    /// Event-log-only pass. After recording the attempt and clearing old errors, it connects to
    /// root\cimv2 with VerifyComputerNameViaWmi as the check. It then reads the Windows version and
    /// last-scanned times before scanning the event log and writing last-seen. Any exception inside
    /// is logged and swallowed, so last-seen is not written when an earlier step throws.
    /// </summary>
    private void DoEventLogScan(Asset a, IDbConnection e)
    {
        Logging.LogSection(LogSection.Eventlog, LogLevel.Debug, a, "Starting eventlog scan");
        WriteLastTried(a, e);

        //delete old scan errors
        DeleteOldScanErrors(a, e);

        // make sure we can connect
        if (CheckWMI(@"root\cimv2", a, e, VerifyComputerNameViaWmi))
        {
            try
            {
                wmiScanning.GetWindowsVersion(a, e, false);

                a.FillLastScannedTimes(e);
                eventLogScanning.LsEventLog(a, "EVENTLOG", e);
                WriteLastSeen(a, e);

                Logging.LogSection(LogSection.Eventlog, LogLevel.Debug, a, "Successfully scanned eventlog");
            }
            catch (Exception ex)
            {
                Logging.LogSection(LogSection.Eventlog, LogLevel.Debug, a, "Error scanning eventlog");
                Logging.Info(a, ex, "Error during event scan");
            }

        }
        else
        {
            Logging.LogSection(LogSection.Eventlog, LogLevel.Debug, a, "Could not connect to perform eventlog scan");
        }
    }

    /// <summary>
    /// Performance-counter-only pass that uses the same connection check as the event-log scan. The
    /// sample is read through OmsWMI for the asset's PerformanceMetrics and stamped with the asset
    /// id and the database's time. It is saved before last-seen and last-performance-scan are
    /// written, so a failed save leaves both unchanged and only logs the error.
    /// </summary>
    private void DoPerformanceCountersScan(Asset a, IDbConnection e)
    {
        Logging.LogSection(LogSection.PerformanceCounter, LogLevel.Debug, a, "Starting performance counters scan");
        WriteLastTried(a, e);

        //delete old scan errors
        DeleteOldScanErrors(a, e);

        // make sure we can connect
        if (CheckWMI(@"root\cimv2", a, e, VerifyComputerNameViaWmi))
        {
            try
            {
                a.FillLastScannedTimes(e);
                var scan = performanceCounters.Scan(a.OmsWMI, a.PerformanceMetrics);
                scan.AssetId = a.AssetIdNumeric;
                scan.ScanDateTime = dateTimeService.GetDatabaseDateTime();

                performanceCounters.Save(scan, e);

                WriteLastSeen(a, e);
                WriteLastPerformanceScan(a, e);

                Logging.LogSection(LogSection.PerformanceCounter, LogLevel.Debug, a, "Successfully scanned performance counters");
            }
            catch (Exception ex)
            {
                Logging.LogSection(LogSection.PerformanceCounter, LogLevel.Error, a, "Error executing performance counters scan");
                Logging.Info(a, ex, "Error during performance counters scan");
            }

        }
        else
        {
            Logging.LogSection(LogSection.PerformanceCounter, LogLevel.Debug, a, "Could not connect to perform performance counters scan");
        }
    }
}

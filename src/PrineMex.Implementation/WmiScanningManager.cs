namespace PrineMex
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Globalization;
    using System.Linq;
    using System.Management;
    using System.Text.RegularExpressions;
    using System.Threading;
    using Interfaces;
    using global::PrineMex.Domain;
    using global::PrineMex.IBL;
    using global::PrineMex.IBL.WindowsCluster;
    using global::PrineMex.Utilities;
    using global::PrineMex.Utilities.Data;
    using global::PrineMex.Utilities.Hashing;
    using global::PrineMex.Utilities.Logging;
    using global::PrineMex.Utilities.Strings;
    using global::PrineMex.Utilities.Wmi;
    using Ralvorix.Scanning;
    using Ralvorix.Scanning.Extensions;
    using global::PrineMex.DL;
    using BaseClasses;
    using global::PrineMex.Utilities.License.Permissions;
    using global::PrineMex.Domain.WindowsCluster;
    using global::PrineMex.BL;
    using global::PrineMex.DL.Infrastructure;

    using Strings = global::PrineMex.Utilities.Strings.MyStrings;
    using Asset = global::PrineMex.BaseClasses.Asset;

    /// <summary>
    /// Per-scan state lives in locals and on the Asset passed in. The shared mutable state this
    /// class touches is the id caches on IScanConfig and the OS code set on ServiceStarter, and the
    /// id caches are only changed while their lock is held.
    /// </summary>
    public sealed class WmiScanningManager : IWmiScanningManager
    {
        /// <summary>
        /// Maps the event codes that LSUptime's query asks for to the EventType byte stored in
        /// tbluptime. 6005 and 12 share the value 1, and 6006 and 13 share the value 2. Any code
        /// missing here makes uptimeCodeWmiToDb throw KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<ushort, byte> UptimeCodes = new Dictionary<ushort, byte>
        {
            { 6005, 1 },
            { 6006, 2 },
            { 42, 3 },
            { 1, 4 },
            { 6008, 5 },
            { 12, 1 },
            { 13, 2 }
        };

        /// <summary>
        /// Supplies this scanning server's settings, the license, the last-scanned uptime per
        /// asset, and every shared id cache with the object used to lock it.
        /// </summary>
        private readonly IScanConfig scanConfig;
        /// <summary>
        /// Builds commands, parameters and data adapters and runs scalar and non-query statements;
        /// every database write in this class goes through it.
        /// </summary>
        private readonly IDB db;
        /// <summary>
        /// Receives every exception that ends a section, through HandleConnectionError, together
        /// with the asset, section and connection.
        /// </summary>
        private readonly IScanningBase scanningBase;
        /// <summary>
        /// Decides through CheckAutorun whether the autorun section may query Win32_StartupCommand
        /// on an asset.
        /// </summary>
        private readonly IRegistryScanning registryScanning;
        /// <summary>
        /// Converts the TimeGenerated text of uptime events into a DateTime, taking the
        /// Vista-or-later flag and the asset's Bias into account.
        /// </summary>
        private readonly IEventLogScanning eventLogScanning;
        /// <summary>
        /// SQL Server and cluster scanning are handed off to these two managers together with the
        /// license permission, the asset's WMI scope and its options.
        /// </summary>
        private readonly ISqlServerManager sqlServerManager;
        private readonly IWindowsClusterNodeManager windowsClusterNodeManager;
        /// <summary>
        /// Each section takes one timestamp from GetDatabaseDateTime before it queries WMI and
        /// passes that same value to UpdateLastScan, so a long query does not shift the stamp.
        /// </summary>
        private readonly IDateTimeService dateTimeService;

        /// <summary>
        /// Every dependency is required. A null throws ArgumentNullException with the parameter's
        /// name, so a missing registration fails when the object is built and not halfway through a
        /// scan.
        /// </summary>
        public WmiScanningManager(
            IScanConfig scanConfig,
            IDB db,
            IScanningBase scanningCore,
            IRegistryScanning registryScanning,
            IEventLogScanning eventLogScanning,
            ISqlServerManager sqlServerManager,
            IWindowsClusterNodeManager windowsClusterNodeManager,
            IDateTimeService dateTimeService)
        {
            this.scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
            this.db = db ?? throw new ArgumentNullException("db");
            this.scanningBase = scanningCore ?? throw new ArgumentNullException("scanningCore");
            this.registryScanning = registryScanning ?? throw new ArgumentNullException("registryScanning");
            this.eventLogScanning = eventLogScanning ?? throw new ArgumentNullException("eventLogScanning");
            this.sqlServerManager = sqlServerManager ?? throw new ArgumentNullException("sqlServerManager");
            this.windowsClusterNodeManager = windowsClusterNodeManager ?? throw new ArgumentNullException("windowsClusterNodeManager");
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException("dateTimeService");
        }

        /// <summary>
        /// Queries the machine running this code, because no Scope is set and the searcher keeps
        /// its default local namespace. Any WMI failure is swallowed, and the summary is built from
        /// whatever fields were filled before the failure, blanks included.
        /// </summary>
        public string GetLocalOSandSPVersion()
        {
            ManagementObject managementObject = null;
            ManagementObjectSearcher managementObjectsearcher;
            String osName = string.Empty ;
            String osLanguage = string.Empty;
            String osVersion = string.Empty;
            String osSpVersion = string.Empty;

            try
            {
                // Selects only the four properties read below, so the returned objects stay small.
                managementObjectsearcher = new ManagementObjectSearcher("select OSLanguage, Name, Version, ServicePackMajorVersion from Win32_OperatingSystem");
                try
                {
                    // ReturnImmediately with Rewindable off gives a forward-only result that can
                    // be walked only once. The 15-minute Timeout bounds how long a call waits on a
                    // slow or unreachable provider; the same three options are set on every
                    // searcher in this class.
                    managementObjectsearcher.Options.ReturnImmediately = true;
                    managementObjectsearcher.Options.Rewindable = false;
                    managementObjectsearcher.Options.Timeout = new TimeSpan(0, 15, 0);
                    foreach (ManagementBaseObject managementBaseObject in managementObjectsearcher.Get())
                    {
                        managementObject = (ManagementObject)managementBaseObject;
                        // Each property is checked for null before ToString, so an instance
                        // lacking one field still fills the others.
                        if (managementObject["OSLanguage"] != null)
                        {
                            // OSLanguage is a numeric LCID. When it equals the installed UI
                            // culture's LCID the readable English name is used, otherwise the raw
                            // number is kept. For example, 1033 on an en-US UI culture gives
                            // "English (United States)", while 1031 on that same machine stays
                            // "1031".
                            if (managementObject["OSLanguage"].ToString() == CultureInfo.InstalledUICulture.LCID.ToString())
                            {
                                osLanguage = CultureInfo.InstalledUICulture.EnglishName;
                            }
                            else
                            {
                                osLanguage = managementObject["OSLanguage"].ToString();
                            }
                        }

                        if (managementObject["Name"] != null)
                        {
                            // Name packs several fields separated by '|', and only the first is
                            // kept, so "X|Y|Z" gives "X".
                            osName = managementObject["Name"].ToString().Split(new Char[] { '|' })[0];
                        }

                        if (managementObject["Version"] != null)
                        {
                            osVersion = managementObject["Version"].ToString();
                        }

                        if (managementObject["ServicePackMajorVersion"] != null)
                        {
                            osSpVersion = managementObject["ServicePackMajorVersion"].ToString();
                        }

                        // The loop stops early only if an instance left all four values blank.
                        // Otherwise each further instance overwrites the values, so with several
                        // instances the last one read wins.
                        if (String.IsNullOrWhiteSpace(osLanguage) && String.IsNullOrWhiteSpace(osName) && String.IsNullOrWhiteSpace(osVersion) && String.IsNullOrWhiteSpace(osSpVersion))
                        {
                            break;
                        }
                    }
                }
                finally
                {
                    // Disposed in finally so the searcher is released even when Get or the
                    // enumeration throws; the outer empty catch then hides the error.
                    managementObjectsearcher.Dispose();
                }
            }
            catch (Exception)
            {
            }

            // Example: name "X", language "English (United States)", version "10.0.19045" and
            // service pack "0" give "Operating System: X (OS language: English (United States), OS
            // version: 10.0.19045), Service Pack version: 0".
            return "Operating System: " + osName + " (OS language: " + osLanguage + ", OS version: " + osVersion + "), Service Pack version: " + osSpVersion;
        }

        /// <summary>
        /// Reads version facts from a remote asset, stores them on the Asset and in tblAssets, and
        /// registers new 10.0 OS codes. The steps run in a fixed order: OS query, WindowsVersion,
        /// the uptime counter, domain role, then OScode, which needs both the version and the
        /// product type. A failing WMI step is logged and the later steps still run. An exception
        /// outside those inner handlers is logged at Info level and ends the method.
        /// </summary>
        public void GetWindowsVersion(global::PrineMex.BaseClasses.Asset myAsset, IDbConnection sqlconLSWIndowsversion, bool deployment = false)
        {
            string osVersion = "";
            ManagementObject managementObject = null;
            ManagementObjectCollection.ManagementObjectEnumerator enumerator;
            ManagementObjectSearcher managementObjectSearcher;
            try
            {
                // Reads version, service pack, OtherTypeDescription and description in one round
                // trip; the later uptime and domain role queries are separate.
                managementObjectSearcher = new ManagementObjectSearcher("select version, ServicePackMajorVersion, OtherTypeDescription, description from Win32_OperatingSystem");
                try
                {
                    managementObjectSearcher.Options.ReturnImmediately = true;
                    managementObjectSearcher.Options.Rewindable = false;
                    managementObjectSearcher.Options.Timeout = new TimeSpan(0, 15, 0);
                    // Scope must be set before Get, or the query would run against the local
                    // machine instead of the asset.
                    managementObjectSearcher.Scope = myAsset.OmsWMI;
                    try
                    {
                        foreach (ManagementBaseObject managementBaseObject in managementObjectSearcher.Get())
                        {
                            managementObject = (ManagementObject)managementBaseObject;
                            // A null version throws here. The inner catch logs it and osVersion
                            // stays empty for everything below, including OScode and
                            // Utils.GetWindowsVersion.
                            osVersion = managementObject["version"].ToString();
                            if (managementObject["OtherTypeDescription"] != null)
                            {
                                // OtherTypeDescription is kept on the asset because it becomes
                                // part of OScode further down.
                                myAsset.OtherTypeDescription = managementObject["OtherTypeDescription"].ToString();
                            }

                            if (managementObject["Description"] != null)
                            {
                                myAsset.Description = managementObject["Description"].ToString();
                            }

                            // Every path through the loop body ends in break, so only the first OS
                            // instance is read. A missing or empty ServicePackMajorVersion is
                            // stored as "0", which keeps the int.Parse calls in LSOperatingSystem
                            // working.
                            if (managementObject["ServicePackMajorVersion"] != null)
                            {
                                if (managementObject["ServicePackMajorVersion"].ToString() == "")
                                {
                                    myAsset.WindowsServicePack = "0";
                                    break;
                                }

                                myAsset.WindowsServicePack = managementObject["ServicePackMajorVersion"].ToString();
                                break;
                            }

                            myAsset.WindowsServicePack = "0";
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Logged against the asset, and the method carries on with whatever was
                        // read so far.
                        Logging.DBG(myAsset, ex);
                    }
                }
                finally
                {
                    managementObjectSearcher.Dispose();
                }

                // Set before the IsWin2000 test and before any section that compares
                // WindowsVersion numerically, such as LSMemory, LSFeature and LSUSBDevices.
                myAsset.WindowsVersion = Utils.GetWindowsVersion(osVersion);
                if (!myAsset.IsWin2000)
                {
                    // The uptime counter is queried only when the asset is not flagged IsWin2000.
                    // For such assets Uptime keeps its earlier value and tblassets.uptime is not
                    // written here.
                    managementObjectSearcher = new ManagementObjectSearcher("select systemuptime from Win32_PerfFormattedData_PerfOS_System");
                    try
                    {
                        managementObjectSearcher.Options.ReturnImmediately = true;
                        managementObjectSearcher.Options.Rewindable = false;
                        managementObjectSearcher.Options.Timeout = new TimeSpan(0, 15, 0);
                        managementObjectSearcher.Scope = myAsset.OmsWMI;
                        try
                        {
                            foreach (ManagementBaseObject managementBaseObject in managementObjectSearcher.Get())
                            {
                                managementObject = (ManagementObject)managementBaseObject;
                                try
                                {
                                    // systemuptime arrives as text and is parsed as a whole
                                    // number. A parse or database failure is swallowed by the
                                    // empty catch and the next instance is tried. Success writes
                                    // the value, as a double, to tblassets.uptime and leaves the
                                    // loop.
                                    myAsset.Uptime = Convert.ToInt64(managementObject["systemuptime"].ToString());
                                    this.db.ExecuteNonQuery(sqlconLSWIndowsversion, "update tblassets set uptime=@uptime where assetid=@assetid", this.db.NewDBParameter("@uptime", (double)myAsset.Uptime), this.db.NewDBParameter("@assetid", myAsset.AssetIdNumeric));
                                    break;
                                }
                                catch
                                {
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Failures of the whole uptime query are logged with the tag
                            // "systemuptime" and do not stop the domain role step.
                            Logging.DBG(myAsset, ex, "systemuptime");
                        }
                    }
                    finally
                    {
                        managementObjectSearcher.Dispose();
                    }
                }

                // The domain role query gives both PartOfDomain and WindowsProductType, which
                // OScode and several later sections rely on.
                managementObjectSearcher = new ManagementObjectSearcher("select domainrole from Win32_Computersystem");
                try
                {
                    managementObjectSearcher.Options.ReturnImmediately = true;
                    managementObjectSearcher.Options.Rewindable = false;
                    managementObjectSearcher.Options.Timeout = new TimeSpan(0, 15, 0);
                    managementObjectSearcher.Scope = myAsset.OmsWMI;
                    try
                    {
                        // Only the first Win32_ComputerSystem instance is read. The enumerator is
                        // disposed in the inner finally and the searcher in the outer one.
                        enumerator = managementObjectSearcher.Get().GetEnumerator();
                        try
                        {
                            if (enumerator.MoveNext())
                            {
                                managementObject = (ManagementObject)enumerator.Current;
                                // Roles "0" and "2" clear PartOfDomain. Every other role leaves
                                // whatever value the asset already held; it is never set to true
                                // here.
                                if (managementObject["domainrole"].ToString() == "0" || managementObject["domainrole"].ToString() == "2")
                                {
                                    myAsset.PartOfDomain = false;
                                }

                                // Maps DomainRole to WindowsProductType: 0 or 1 give 1, 2 or 3
                                // give 3, and 4 or 5 give 2. Any other value, or a failed query,
                                // leaves WindowsProductType unchanged. GetWmiWinSat treats 1 as a
                                // client, and types 2 and 3 get the "S" suffix on OScode.
                                switch (managementObject["domainrole"].ToString())
                                {
                                    case "0":
                                    case "1":
                                        myAsset.WindowsProductType = 1;
                                        break;
                                    case "2":
                                    case "3":
                                        myAsset.WindowsProductType = 3;
                                        break;
                                    case "4":
                                    case "5":
                                        myAsset.WindowsProductType = 2;
                                        break;
                                }
                            }
                        }
                        finally
                        {
                            if (enumerator != null)
                            {
                                enumerator.Dispose();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Logged without the asset; the method continues with the product type it
                        // already had.
                        Logging.DBG(ex, "Error getting WindowsProducttype during get windows version");
                    }
                }
                finally
                {
                    managementObjectSearcher.Dispose();
                }

                // OScode is built as version, then OtherTypeDescription, then "S" for product
                // types 2 and 3. For example, "10.0.17763" with an empty description and role 3
                // gives "10.0.17763S", while a role-1 machine on "6.1.7601" keeps "6.1.7601".
                myAsset.OScode = osVersion;
                if (myAsset.OtherTypeDescription != string.Empty)
                {
                    myAsset.OScode = myAsset.OScode + myAsset.OtherTypeDescription;
                }

                if (myAsset.WindowsProductType == 2 || myAsset.WindowsProductType == 3)
                {
                    myAsset.OScode = myAsset.OScode + "S";
                }

                // Writes OScode, service pack and description in one statement. The CASE keeps the
                // stored Description when Descriptionlock is 1, so a locked description survives
                // rescans, and the CAST truncates a new description to 300 characters.
                DbCommand sqlCommand = this.db.NewDbCommand("update tblAssets set oscode=@oscode, sp=@sp, description=case when Descriptionlock=1 then Description else cast(@description AS nvarchar(300)) end where AssetID=@AssetID");
                try
                {
                    try
                    {
                        // The command is bound to the caller's connection; this method does not
                        // open or close it.
                        sqlCommand.Connection = (DbConnection)sqlconLSWIndowsversion;
                        this.db.AddParameterWithValue(sqlCommand, "@oscode", myAsset.OScode);
                        this.db.AddParameterWithValue(sqlCommand, "@sp", myAsset.WindowsServicePack);
                        this.db.AddParameterWithValue(sqlCommand, "@description", myAsset.Description);
                        this.db.AddParameterWithValue(sqlCommand, "@AssetID", myAsset.AssetIdNumeric);
                        sqlCommand.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        // A failed update is logged and UpdateTsysOsList still runs with the
                        // OScode held in memory.
                        Logging.DBG(ex, "Error updating oscode service pack during get windows version");
                    }
                }
                finally
                {
                    // The command is disposed whether or not the update succeeded.
                    if (sqlCommand != null)
                    {
                        sqlCommand.Dispose();
                    }
                }

                // Runs after the tblAssets update, so the asset's OScode is stored even if
                // registering it in tsysOS throws. That exception, such as NotImplementedException
                // for an unknown server build, lands in the outer catch.
                this.UpdateTsysOsList(myAsset.OScode, sqlconLSWIndowsversion);
            }
            catch (Exception ex)
            {
                // Catches anything not handled by the inner blocks, including a failure building
                // the searchers or in UpdateTsysOsList.
                Logging.Info(myAsset, ex, "Error during get windows version of wmi");
            }

            // Disposes the last WMI object read, which is null when every query failed before
            // returning a row.
            managementObject?.Dispose();
        }

        /// <summary>
        /// Registers a 10.0-family OS code in tsysOS the first time this process sees it.
        /// ServiceStarter.CaseInsensitiveValues acts as the memo of codes already handled, so each
        /// code reaches the database at most once per process.
        /// </summary>
        public void UpdateTsysOsList(string osCode, IDbConnection sqlConnection)
        {
            // Codes outside the 10.0 family return at once, for example "6.1.7601" or "6.3.9600S".
            if (!osCode.StartsWith("10.0."))
            {
                return;
            }

            // Check if already in list
            if (ServiceStarter.CaseInsensitiveValues.ContainsKey(osCode))
            {
                return;
            }

            try
            {
                // The code is recorded before the insert. If the insert below throws, later calls
                // still skip the code for as long as the collection lives. TryAdd also returns
                // quietly when another thread added it first.
                ServiceStarter.CaseInsensitiveValues.TryAdd(osCode, string.Empty);
            }
            catch
            {

            }

            // OSCodeNumeric drops dots and any S or R, so "10.0.17763S" becomes "10017763".
            var osCodeNumeric = osCode.Replace(".", string.Empty).Replace("S", string.Empty).Replace("R", string.Empty);

            // Add as new value
            int i;
            // Server codes, which end in "S", are inserted without checking whether a row already
            // exists. The name and Sortorder depend on the build: "10.0.14393S" gives "Win 2016"
            // with Sortorder 19, and "10.0.20348S" gives "Win 2019" with Sortorder 20.
            if (osCode.EndsWith("S"))
            {
                switch (GetWindowsServerVersionFor10point0(osCode))
                {
                    case "Win 2016":
                        db.ExecuteNonQuery(sqlConnection, "insert into tsysOS (OScode,OSCodeNumeric,OSname,Image,Sortorder) values (@oscode,@oscodenumeric,'Win 2016','ten10.png',19)", out i, db.NewDBParameter("@oscode", osCode), db.NewDBParameter("@oscodenumeric", osCodeNumeric));
                        break;

                    case "Win 2019":
                        db.ExecuteNonQuery(sqlConnection, "insert into tsysOS (OScode,OSCodeNumeric,OSname,Image,Sortorder) values (@oscode,@oscodenumeric,'Win 2019','ten10.png',20)", out i, db.NewDBParameter("@oscode", osCode), db.NewDBParameter("@oscodenumeric", osCodeNumeric));
                        break;

                    default:
                        // Reached when GetWindowsServerVersionFor10point0 returns "", for example
                        // for a code with no build part. The exception leaves this method and, in
                        // GetWindowsVersion, is logged by its outer catch.
                        throw new NotImplementedException("Unknown Windows Server Version");
                }
            }
            else
            {

                // Client codes are inserted as "Win 10" with Sortorder 18, and only if no tsysOS
                // row has that OSCode yet.
                int oscount = Utils.FixDbNullInt(db.ExecuteScalar(sqlConnection, "Select count(1) from tsysOS where OSCode = @OSCode", db.NewDBParameter("@OSCode", osCode)));
                if (oscount <= 0)
                {
                    // Save the new OS code as Win 10
                    db.ExecuteNonQuery(sqlConnection, "insert into tsysOS (OScode,OSCodeNumeric,OSname,Image,Sortorder) values (@oscode,@oscodenumeric,'Win 10','ten10.png',18)", out i, db.NewDBParameter("@oscode", osCode), db.NewDBParameter("@oscodenumeric", osCodeNumeric));
                }
            }
        }

        /// <summary>
        /// Maps a server OScode to a product name from its build number.
        /// </summary>
        public string GetWindowsServerVersionFor10point0(string osCode)
        {
            // Empty is the answer for anything that is not a parseable server code with a build
            // part.
            var osVersion = string.Empty;

            // Non-server codes and null or empty input return "" without parsing.
            if (string.IsNullOrEmpty(osCode) || !osCode.EndsWith("S"))
            {
                return osVersion;
            }

            // Trim('S') strips S from both ends before parsing. Text that is not a version, such
            // as "10.0.x", makes the Version constructor throw, and a bare "S" leaves an empty
            // string, which throws as well.
            var osVersionObject = new Version(osCode.Trim('S'));
            // A code with only major and minor parts has Build -1, so "10.0S" returns "".
            if (osVersionObject.Build > 0)
            {
                // Builds below 17623 are "Win 2016", and 17623 or above are "Win 2019". For
                // example, 14393 gives "Win 2016" and 17763 gives "Win 2019".
                osVersion = osVersionObject.Build < 17623 ? "Win 2016" : "Win 2019";
            }

            return osVersion;
        }

        /// <summary>
        /// Each LS section starts with OkToScan(section). When it returns false the section does
        /// nothing at all, not even UpdateLastScan.
        /// </summary>
        public void LSProcess(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            if (myAsset.IsWin2000)
            {
                // GetWMI loads the asset's stored tblProcesses rows, builds one row per running
                // process and passes both to MergeChanges before writing back.
                GetWMI("select Caption,ExecutablePath,Threadcount,Priority FROM Win32_Process", "tblProcesses", myAsset, section, sqlConnection);
            }
            else
            {
                GetWMI("select Caption,ExecutablePath,Threadcount,Priority FROM Win32_Process", "tblProcesses", myAsset, section, sqlConnection);
            }
        }

        public void LSDCOMApplication(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // AppID and Caption are both strings, so GetWMI trims them before storing.
            GetWMI("select AppID, Caption FROM Win32_DCOMApplication", "tblDCOMapplication", myAsset, section, sqlConnection);
        }

        public void LSMemory(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            string query;
            // WindowsVersion values of 100 and above add ConfiguredClockSpeed and
            // ConfiguredVoltage to the query; lower values use the shorter property list.
            if ((int)myAsset.WindowsVersion >= 100)
            {
                query = "select Capacity,DataWidth,DeviceLocator,FormFactor,InterleaveDataDepth,InterleavePosition,MemoryType,PositionInRow,Speed,TotalWidth,TypeDetail,Manufacturer,PartNumber,SerialNumber,SKU,ConfiguredClockSpeed,ConfiguredVoltage FROM Win32_PhysicalMemory";
            }
            else
            {
                query = "select Capacity,DataWidth,DeviceLocator,FormFactor,InterleaveDataDepth,InterleavePosition,MemoryType,PositionInRow,Speed,TotalWidth,TypeDetail,Manufacturer,PartNumber,SerialNumber,SKU FROM Win32_PhysicalMemory";
            }

            // Uses GetWMIMemory rather than GetWMI because the module capacities are also totalled
            // into tblassets.memory.
            GetWMIMemory(query, "tblPhysicalMemory", myAsset, section, sqlConnection);
        }

        public void LSMemoryArray(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // MaxCapacity, MemoryDevices and the other values are neither strings, arrays nor
            // date-named, so they are stored as WMI returns them.
            GetWMI("select Location,MaxCapacity,MemoryDevices,MemoryErrorCorrection,Tag,Use FROM Win32_PhysicalMemoryArray", "tblPhysicalMemoryArray", myAsset, section, sqlConnection);
        }

        public void LSSystemEnclosure(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // ChassisTypes is an array and is flattened into one string by Utils.ConvertArray with
            // a comma separator.
            GetWMI("select ChassisTypes,LockPresent,Manufacturer,SecurityStatus,SerialNumber,SMBIOSAssetTag,Version from Win32_SystemEnclosure", "tblSystemEnclosure", myAsset, section, sqlConnection);
        }

        public void LSServices(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // GetWMIServices replaces Caption, Name, Pathname and Startname with a shared
            // ServiceuniqueID, and turns State and Startmode into numeric ids.
            GetWMIServices("select Acceptpause,Acceptstop,Caption,Desktopinteract,Name,Pathname,Started,Startmode,Startname,State from Win32_Service", "tblServices", myAsset, section, sqlConnection);
        }

        public void LSCodec(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // InstallDate contains "date" and is converted with WmiUtils.WmiDateToDate. The tab
            // before FROM is only whitespace to WQL.
            GetWMI("select Archive,Caption,Compressed,CompressionMethod,Description,Drive,Encrypted,EncryptionMethod,Extension,FileName,FileSize,FileType,FSName,Group,Hidden,InstallDate,Manufacturer,Status,System,Version\t FROM Win32_CodecFile", "tblCodecFile", myAsset, section, sqlConnection);
        }

        public void LSDesktopMonitor(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // Only properties that have a same-named column in tblDesktopMonitor are kept; string
            // values are trimmed first.
            GetWMI("select Availability,Caption,DeviceID,MonitorManufacturer,PixelsPerXLogicalInch,PixelsPerYLogicalInch,ScreenHeight,ScreenWidth,PNPDeviceID FROM Win32_DesktopMonitor", "tblDesktopMonitor", myAsset, section, sqlConnection);
        }

        public void LSDesktop(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // Properties with no matching column in tblDesktop are skipped silently by GetWMI's
            // column check, so the query can list more than the table holds.
            GetWMI("select BorderWidth,CoolSwitch,CursorBlinkRate,DragFullWindows,GridGranularity,IconSpacing,IconTitleFaceName,IconTitleSize,IconTitleWrap,Name,Pattern,ScreenSaverActive,ScreenSaverExecutable,ScreenSaverSecure,ScreenSaverTimeout,Wallpaper,WallpaperStretched,WallpaperTiled FROM Win32_Desktop", "tblDesktop", myAsset, section, sqlConnection);
        }

        public void LSBaseboard(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // HostingBoard is a boolean and is stored unchanged; the four text properties are
            // trimmed.
            GetWMI("select HostingBoard,Manufacturer,Product,SerialNumber,Version FROM Win32_BaseBoard", "tblBaseboard", myAsset, section, sqlConnection);
        }

        public void LSBattery(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // PowerManagementCapabilities is an array and is flattened with commas into a single
            // column.
            GetWMI("select Availability,BatteryStatus,Chemistry,DesignCapacity,DeviceID,Name,PowerManagementCapabilities,PowerManagementSupported,SmartBatteryVersion FROM Win32_Battery", "tblBattery", myAsset, section, sqlConnection);
        }

        public void LSCDrom(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // Capabilities is an array and is stored as one comma-separated string.
            GetWMI("select Capabilities,Caption,Drive,Manufacturer,SCSIBus,SCSILogicalUnit,SCSIPort,SCSITargetId FROM Win32_CDROMDrive", "tblCDROMdrive", myAsset, section, sqlConnection);
        }

        public void LSCOMApplication(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // One row per COM application, holding only its trimmed Caption.
            GetWMI("select Caption FROM Win32_COMApplication", "tblCOMApplication", myAsset, section, sqlConnection);
        }

        public void LSComponentcat(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // categoryID and caption are stored trimmed, one row per component category.
            GetWMI("select caption,categoryID FROM Win32_ComponentCategory", "tblComponentCategory", myAsset, section, sqlConnection);
        }

        public void LSCompsysprod(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            // Runs when the section is due, and also when this scanning server has
            // renamedComputerDetection switched on, even if OkToScan is false.
            if (!myAsset.OkToScan(section) && !this.scanConfig.TsysAsServersCache.ThisServer.renamedComputerDetection)
            {
                return;
            }
            // Besides writing the table, this sets SerialNumber and ComputerSystemProductVersion
            // on the asset. LSCompSystem reads the version for Lenovo models, so this section has
            // to run before it.
            GetWMICompSystemProduct("select IdentifyingNumber,UUID,Version FROM Win32_ComputerSystemProduct", "tblComputerSystemProduct", myAsset, section, sqlConnection);
        }

        public void LSBios(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            if (myAsset.IsWin2000)
            {
                // ReleaseDate contains "date" and is converted from WMI time format;
                // BiosCharacteristics is an array and is stored comma-joined.
                GetWMI("select BiosCharacteristics,Caption,CurrentLanguage,InstallableLanguages,Manufacturer,PrimaryBIOS,ReleaseDate,SerialNumber,SMBIOSBIOSVersion,SMBIOSMajorVersion,SMBIOSMinorVersion,SMBIOSPresent,Version FROM Win32_Bios", "tblbios", myAsset, section, sqlConnection);
            }
            else
            {
                GetWMI("select BiosCharacteristics,Caption,CurrentLanguage,InstallableLanguages,Manufacturer,PrimaryBIOS,ReleaseDate,SerialNumber,SMBIOSBIOSVersion,SMBIOSMajorVersion,SMBIOSMinorVersion,SMBIOSPresent,Version FROM Win32_Bios", "tblbios", myAsset, section, sqlConnection);
            }
        }

        public void LSBootconfiguration(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // GetWMIBootConfiguration swaps the caption and four directory strings for a
            // bootconfigurationuniID keyed on their hash.
            GetWMIBootConfiguration("select BootDirectory,Caption,ConfigurationPath,ScratchDirectory,TempDirectory FROM Win32_BootConfiguration", "tblbootconfiguration", myAsset, section, sqlConnection);
        }

        public void LSBus(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // BusNum, BusType and DeviceID are stored per bus; the numeric values are kept as
            // returned.
            GetWMI("select BusNum,BusType,DeviceID FROM Win32_Bus", "tblbus", myAsset, section, sqlConnection);
        }

        public void LSNetwork(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // The Win2000 query leaves out DomainDNSRegistrationEnabled,
            // FullDNSRegistrationEnabled, IPConnectionMetric and TcpipNetbiosOptions.
            if (myAsset.IsWin2000)
            {
                GetWMI("select Databasepath,DefaultIPGateway,Description,DHCPenabled,DHCPserver,DNSDomain,DNSDomainSuffixSearchOrder,DNSEnabledForWinsResolution,DNSHostname,DNSServerSearchOrder,GatewayCostMetric,IPAddress,IPEnabled,IPFiltersecurityEnabled,IPPortSecurityEnabled,IPSecPermitIPProtocols,IPSecPermitTCPPorts,IPSubnet,MACaddress,ServiceName,WINSEnableLMHostsLookup,WINSPrimaryserver,WINSScopeID,WINSSecondaryserver from Win32_NetworkAdapterConfiguration", "tblNetwork", myAsset, section, sqlConnection);
            }
            else
            {
                // GetWMI joins the IPAddress and IPSubnet arrays with "-" and other arrays such as
                // DefaultIPGateway with ",". When the section is "network", each non-null
                // MACAddress is also appended to myAsset.MacAddresses.
                GetWMI("select Databasepath,DefaultIPGateway,Description,DHCPenabled,DHCPserver,DNSDomain,DNSDomainSuffixSearchOrder,DNSEnabledForWinsResolution,DNSHostname,DNSServerSearchOrder,DomainDNSRegistrationEnabled,FullDNSRegistrationEnabled,GatewayCostMetric,IPAddress,IPConnectionMetric,IPEnabled,IPFiltersecurityEnabled,IPPortSecurityEnabled,IPSecPermitIPProtocols,IPSecPermitTCPPorts,IPSubnet,MACaddress,ServiceName,TcpipNetbiosOptions,WINSEnableLMHostsLookup,WINSPrimaryserver,WINSScopeID,WINSSecondaryserver from Win32_NetworkAdapterConfiguration", "tblNetwork", myAsset, section, sqlConnection);
            }

            // The addresses gathered during the query are saved only when at least one was found;
            // IpScanner.SaveMacAddresses is given the asset that holds them.
            if (myAsset.MacAddresses.Any())
            {
                IpScanner.SaveMacAddresses(myAsset, sqlConnection);
            }
        }

        public void LSNetworkAdapter(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            if (myAsset.IsVistaOrLater)
            {
                // Vista and later keep only physical adapters, and keep Microsoft ones only when
                // PNPDeviceID starts with VMBUS. The doubled escapes put a literal backslash
                // before the % wildcard in the WQL text.
                GetWMI("select MACAddress,Manufacturer,Name,NetConnectionID,NetEnabled,Speed from Win32_NetworkAdapter where physicaladapter=true and (Manufacturer != 'Microsoft' or PNPdeviceID like 'VMBUS\\\\%')", "tblNetworkAdapter", myAsset, section, sqlConnection);
            }
            else
            {
                // Before Vista, assets other than Windows 2000 exclude Microsoft and ROOT devices
                // and have no NetEnabled. Windows 2000 assets get no adapter query at all. With
                // section "networkadapter", GetWMI divides Speed by 1,000,000, so 1000000000 is
                // stored as 1000.
                if (!myAsset.IsWin2000)
                {
                    GetWMI("select MACAddress,Manufacturer,Name,NetConnectionID,Speed FROM Win32_NetworkAdapter WHERE Manufacturer != 'Microsoft' AND NOT PNPDeviceID LIKE 'ROOT\\\\%'", "tblNetworkAdapter", myAsset, section, sqlConnection);
                }
            }
        }

        public void LSCompSystem(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            // Like LSCompsysprod, this section also runs when renamedComputerDetection is enabled
            // on this server, whatever OkToScan says.
            if (!myAsset.OkToScan(section) && !this.scanConfig.TsysAsServersCache.ThisServer.renamedComputerDetection)
            {
                return;
            }

            // The Win2000 query omits EnableDaylightSavingsTime, PartOfDomain and
            // NumberOfLogicalProcessors.
            if (myAsset.IsWin2000)
            {
                GetWMICompSystem("SELECT AdminPasswordStatus,AutomaticResetBootOption,AutomaticResetCapability,BootOptionOnLimit,BootoptionOnWatchDog,BootRomSupported,ChassisBootupState,CurrentTimeZone,DaylightInEffect,Domainrole,FrontPanelResetStatus,Infraredsupported,KeyboardPasswordStatus,Manufacturer,Model,NetworkServerModeEnabled,NumberOfProcessors,PauseAfterReset,PowerOnPasswordStatus,Powerstate,PowerSupplyState,ResetCapability,ResetCount,Resetlimit,Roles,SystemStartupDelay,SystemStartupSetting,SystemType,ThermalState,TotalPhysicalMemory,Wakeuptype FROM Win32_ComputerSystem", "tblComputersystem", myAsset, section, sqlConnection);
            }
            else if (WMIQueryValid("select NumberOfLogicalProcessors from Win32_ComputerSystem", myAsset.OmsWMI))
            {
                // NumberOfLogicalProcessors is requested only after WMIQueryValid has shown that
                // the remote class accepts it; otherwise the third query, which lacks it, is used.
                GetWMICompSystem("SELECT AdminPasswordStatus,AutomaticResetBootOption,AutomaticResetCapability,BootOptionOnLimit,BootoptionOnWatchDog,BootRomSupported,ChassisBootupState,CurrentTimeZone,DaylightInEffect,Domainrole,EnableDaylightSavingsTime,FrontPanelResetStatus,Infraredsupported,KeyboardPasswordStatus,Manufacturer,Model,NetworkServerModeEnabled,NumberOfProcessors,NumberOfLogicalProcessors,PartOfDomain,PauseAfterReset,PowerOnPasswordStatus,Powerstate,PowerSupplyState,ResetCapability,ResetCount,Resetlimit,Roles,SystemStartupDelay,SystemStartupSetting,SystemType,ThermalState,TotalPhysicalMemory,Wakeuptype FROM Win32_ComputerSystem", "tblComputersystem", myAsset, section, sqlConnection);
            }
            else
            {
                GetWMICompSystem("SELECT AdminPasswordStatus,AutomaticResetBootOption,AutomaticResetCapability,BootOptionOnLimit,BootoptionOnWatchDog,BootRomSupported,ChassisBootupState,CurrentTimeZone,DaylightInEffect,Domainrole,EnableDaylightSavingsTime,FrontPanelResetStatus,Infraredsupported,KeyboardPasswordStatus,Manufacturer,Model,NetworkServerModeEnabled,NumberOfProcessors,PartOfDomain,PauseAfterReset,PowerOnPasswordStatus,Powerstate,PowerSupplyState,ResetCapability,ResetCount,Resetlimit,Roles,SystemStartupDelay,SystemStartupSetting,SystemType,ThermalState,TotalPhysicalMemory,Wakeuptype FROM Win32_ComputerSystem", "tblComputersystem", myAsset, section, sqlConnection);
            }
        }

        public void LSGroups(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            // Skipped for WindowsProductType 0 and 2. GetWindowsVersion sets 2 for domain roles 4
            // and 5 and never sets 0 itself.
            if (myAsset.OkToScan(section) && myAsset.WindowsProductType != 0 && myAsset.WindowsProductType != 2)
            {
                if (myAsset.IsWin2000)
                {
                    // On Win2000, groups are selected by a domain equal to the asset name; later
                    // versions select only local accounts. GetWMIGroups stores each group as a
                    // shared groupid.
                    GetWMIGroups("SELECT Name,SID from Win32_Group where domain = '" + myAsset.AssetName + "'", "tblGroups", myAsset, section, sqlConnection);
                }
                else
                {
                    GetWMIGroups("SELECT Name,SID from Win32_Group where LocalAccount='True'", "tblGroups", myAsset, section, sqlConnection);
                }
            }
        }

        public void LSOperatingSystem(global::PrineMex.BaseClasses.Asset myAsset, String section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            if (myAsset.IsWin2000)
            {
                // Win2000 assets return after the reduced query and never reach the service-pack
                // checks below.
                GetWMI("SELECT BuildType,Caption,Codeset,Countrycode,Currenttimezone,Debug,ForegroundApplicationBoost,InstallDate,MaxProcessMemorySize,NumberOfLicensedUsers,Organization,OSLanguage,OSProductSuite,OSType,PlusProductID,PlusVersionNumber,RegisteredUser,SerialNumber,ServicePackMajorVersion,ServicePackMinorVersion,SizeStoredInPagingFiles,SystemDevice,TotalVirtualMemorysize,TotalVisibleMemorySize,Version,WindowsDirectory FROM Win32_OperatingSystem", "tblOperatingsystem", myAsset, section, sqlConnection);
                return;
            }

            // Three OScode, product type and service pack combinations get a query without the
            // DataExecutionPrevention properties. For example, "5.1.2600" with type 1 and service
            // pack "1" fails the first two conditions and meets the third. int.Parse runs only
            // when OScode matches, and it throws out of this method if WindowsServicePack is not
            // numeric.
            if ((myAsset.OScode == "5.2.3790" && myAsset.WindowsProductType < 2 && int.Parse(myAsset.WindowsServicePack) < 2) || (myAsset.OScode == "5.2.3790" && myAsset.WindowsProductType > 1 && int.Parse(myAsset.WindowsServicePack) < 1) || (myAsset.OScode == "5.1.2600" && myAsset.WindowsProductType < 2 && int.Parse(myAsset.WindowsServicePack) < 2))
            {
                GetWMI("SELECT BuildType,Caption,Codeset,Countrycode,Currenttimezone,Debug,EncryptionLevel,ForegroundApplicationBoost,InstallDate,LargeSystemCache,MaxProcessMemorySize,NumberOfLicensedUsers,Organization,OSLanguage,OSProductSuite,OSType,OtherTypeDescription,PlusProductID,PlusVersionNumber,ProductType,RegisteredUser,SerialNumber,ServicePackMajorVersion,ServicePackMinorVersion,SizeStoredInPagingFiles,Suitemask,SystemDevice,SystemDrive,TotalVirtualMemorysize,TotalVisibleMemorySize,Version,WindowsDirectory FROM Win32_OperatingSystem", "tblOperatingsystem", myAsset, section, sqlConnection);
            }
            else
            {
                GetWMI("SELECT BuildType,Caption,Codeset,Countrycode,Currenttimezone,DataExecutionPrevention_32BitApplications,DataExecutionPrevention_Available,DataExecutionPrevention_Drivers,DataExecutionPrevention_Supportpolicy,Debug,EncryptionLevel,ForegroundApplicationBoost,InstallDate,LargeSystemCache,MaxProcessMemorySize,NumberOfLicensedUsers,Organization,OSLanguage,OSProductSuite,OSType,OtherTypeDescription,PlusProductID,PlusVersionNumber,ProductType,RegisteredUser,SerialNumber,ServicePackMajorVersion,ServicePackMinorVersion,SizeStoredInPagingFiles,Suitemask,SystemDevice,SystemDrive,TotalVirtualMemorysize,TotalVisibleMemorySize,Version,WindowsDirectory FROM Win32_OperatingSystem", "tblOperatingsystem", myAsset, section, sqlConnection);
            }
        }

        public void LSUsers(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            // Same product type rule as LSGroups: types 0 and 2 get no user rows.
            if (myAsset.OkToScan(section) && myAsset.WindowsProductType != 0 && myAsset.WindowsProductType != 2)
            {
                if (myAsset.IsWin2000)
                {
                    // With section "users", GetWMI also sets BuildInAdmin: true when the account
                    // SID ends in "-500", otherwise false. This needs SID in the query.
                    GetWMI("SELECT Accounttype,Disabled,Fullname,Lockout,Name,PasswordChangeable,PasswordExpires,PasswordRequired,SID,Status from Win32_UserAccount where domain = '" + myAsset.AssetName + "'", "tblUsers", myAsset, section, sqlConnection);
                }
                else
                {
                    GetWMI("SELECT Accounttype,Disabled,Fullname,Lockout,Name,PasswordChangeable,PasswordExpires,PasswordRequired,SID,Status from Win32_UserAccount where domain = '" + myAsset.AssetName + "'", "tblUsers", myAsset, section, sqlConnection);
                }
            }
        }

        public void LSProxy(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            // Only assets that are neither Windows 2000 nor Vista or later reach the proxy query.
            if (myAsset.IsWin2000 || myAsset.IsVistaOrLater)
            {
                return;
            }

            if (myAsset.OkToScan(section))
            {
                GetWMI("SELECT Proxyportnumber,Proxyserver FROM Win32_Proxy", "tblProxy", myAsset, section, sqlConnection);
            }
        }

        public void LSFloppy(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // Vista and later add FirmwareRevision and SerialNumber. When the section is "floppy",
            // GetWMI passes SerialNumber through FixHexadecimalSerial.
            if (myAsset.IsVistaOrLater)
            {
                GetWMI("select bytespersector,InterfaceType,Manufacturer,Model,Name,Partitions,Sectorspertrack,Size,Status,Totalcylinders,Totalheads,Totalsectors,Totaltracks,TracksperCylinder,FirmwareRevision,SerialNumber FROM Win32_DiskDrive", "tblFloppy", myAsset, section, sqlConnection);
            }
            else
            {
                // The run of spaces before FROM is only padding and is ignored by WQL.
                GetWMI("select bytespersector,InterfaceType,Manufacturer,Model,Name,Partitions,Sectorspertrack,Size,Status,Totalcylinders,Totalheads,Totalsectors,Totaltracks,TracksperCylinder                               FROM Win32_DiskDrive", "tblFloppy", myAsset, section, sqlConnection);
            }
        }

        public void LSShares(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // Share data and share permissions are both collected and written by LSShareScanning,
            // under this section's name for the shares.
            this.LSShareScanning(myAsset, section, sqlConnection);
        }

        public void LSAutorun(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // Win32_StartupCommand is queried only when registryScanning.CheckAutorun accepts the
            // asset. Otherwise an entry goes to the database log and the section is not stamped as
            // scanned.
            if (registryScanning.CheckAutorun(myAsset))
            {
                // desktop.ini entries are excluded in the WQL itself. GetWMIAutorun maps location
                // and caption-plus-command to shared ids.
                GetWMIAutorun("select Caption,Command,Location FROM Win32_StartupCommand where command <> 'desktop.ini'", "tblAutorun", myAsset, section, sqlConnection);
            }
            else
            {
                DbLogging.LogToDB(ScanningErrorType.empty, myAsset.AssetUnique + " is incorrectly configured to allow autorun scanning", this.scanConfig.ThisServer);
            }
        }

        public void LSHarddisk(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // Freespace and Size are stored as returned; Volumeserialnumber and the other text
            // values are trimmed.
            GetWMI("select Caption,Compressed,Description,DriveType,FileSystem,Freespace,Size,Volumename,Volumeserialnumber FROM Win32_LogicalDisk", "tblDiskdrives", myAsset, section, sqlConnection);
        }

        public void LSPrinters(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // Win2000 assets are queried without Comment, EnableBIDI, Local and Network.
            if (myAsset.IsWin2000)
            {
                // Capabilitydescriptions is an array and is stored as one comma-separated string.
                GetWMI("select Capabilitydescriptions,Caption,Horizontalresolution,Location,Portname,Printjobdatatype,Printprocessor,Sharename,Status,verticalresolution FROM Win32_Printer", "tblPrinters", myAsset, section, sqlConnection);
                return;
            }

            GetWMI("select Capabilitydescriptions,Caption,Comment,EnableBIDI,Horizontalresolution,Local,Location,Network,Portname,Printjobdatatype,Printprocessor,Sharename,Status,verticalresolution FROM Win32_Printer", "tblPrinters", myAsset, section, sqlConnection);
        }

        public void LSVideoController(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // One row per video controller; AdapterRAM and the resolution and refresh values keep
            // their WMI numeric types.
            GetWMI("select AdapterCompatibility,AdapterRAM,Availability,Caption,CurrentBitsPerPixel,CurrentHorizontalResolution,CurrentNumberOfColors,CurrentRefreshRate,CurrentScanMode,CurrentVerticalResolution,DeviceID,DeviceSpecificPens,DriverVersion,MaxRefreshRate,MinRefreshRate,Monochrome,NumberOfColorPlanes,VideoArchitecture,VideoMemoryType,VideoModeDescription FROM Win32_VideoController", "tblVideoController", myAsset, section, sqlConnection);
        }

        public void LSUSBController(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // Three properties per USB controller: Caption and Manufacturer are trimmed and
            // ProtocolSupported is stored as a number.
            GetWMI("select Caption,Manufacturer,ProtocolSupported FROM Win32_USBController", "tblUSBController", myAsset, section, sqlConnection);
        }

        public void LSTapeDrive(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // Capabilities is an array and is stored comma-joined; the block sizes and media
            // limits are stored as returned.
            GetWMI("select Availability,Capabilities,Caption,Compression,DefaultBlockSize,DeviceID,Manufacturer,MaxBlockSize,MaxMediaSize,MaxPartitionCount,MediaType,MinBlockSize,NeedsCleaning,NumberOfMediaSupported,Padding FROM Win32_TapeDrive", "tblTapeDrive", myAsset, section, sqlConnection);
        }

        public void LSSoundDevice(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // One row per sound device with its trimmed caption and manufacturer.
            GetWMI("select Caption,Manufacturer FROM Win32_SoundDevice", "tblSoundDevice", myAsset, section, sqlConnection);
        }

        public void LSSerialPort(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // Numeric and boolean port properties go straight into tblSerialPort; DeviceID and
            // ProviderType are trimmed.
            GetWMI("select Availability,Binary,DeviceID,MaxBaudRate,MaximumInputBufferSize,MaximumOutputBufferSize,OSAutoDiscovered,ProviderType FROM Win32_SerialPort", "tblSerialPort", myAsset, section, sqlConnection);
        }

        public void LSSCSIController(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // One row per SCSI controller; Availability and ProtocolSupported keep their numeric
            // values.
            GetWMI("select Availability,Caption,Manufacturer,ProtocolSupported FROM Win32_SCSIController", "tblSCSIController", myAsset, section, sqlConnection);
        }

        public void LSQuickFixEngineering(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // GetWMIQuickfix maps the hotfix text to shared ids and turns InstalledOn into a date
            // string through GetDateFromFileTime.
            GetWMIQuickfix("select Description,FixComments,HotFixID,InstalledBy,InstalledOn,ServicePackInEffect FROM Win32_QuickFixEngineering", "tblQuickFixEngineering", myAsset, section, sqlConnection);
        }

        public void LSPOTSModem(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section)) return;

            // One row per modem; the baud-rate values are stored as WMI returns them.
            GetWMI("select AttachedTo,Caption,CountrySelected,DeviceType,MaxBaudRateToPhone,MaxBaudRateToSerialPort,ProviderName FROM Win32_POTSModem", "tblPOTSModem", myAsset, section, sqlConnection);
        }

        public void LSProcessor(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // NumberOfLogicalProcessors and NumberOfCores are requested only when a probe query
            // that uses them succeeds on the asset; otherwise the second query leaves both out.
            if (WMIQueryValid("select NumberOfLogicalProcessors,NumberOfCores from Win32_Processor", myAsset.OmsWMI))
            {
                // GetWMIProcessor also writes the processor count and name into tblassets.
                GetWMIProcessor("select AddressWidth,Architecture,Availability,Caption,CpuStatus,DataWidth,DeviceID,ExtClock,Family,L2CacheSize,L2CacheSpeed,Level,Manufacturer,MaxClockSpeed,Name,NumberOfLogicalProcessors,NumberOfCores,ProcessorId,ProcessorType,Revision,SocketDesignation,Stepping,UniqueId,UpgradeMethod,Version,VoltageCaps FROM Win32_Processor", "tblProcessor", myAsset, section, sqlConnection);
            }
            else
            {
                GetWMIProcessor("select AddressWidth,Architecture,Availability,Caption,CpuStatus,DataWidth,DeviceID,ExtClock,Family,L2CacheSize,L2CacheSpeed,Level,Manufacturer,MaxClockSpeed,Name,ProcessorId,ProcessorType,Revision,SocketDesignation,Stepping,UniqueId,UpgradeMethod,Version,VoltageCaps FROM Win32_Processor", "tblProcessor", myAsset, section, sqlConnection);
            }
        }

        public void LSPortConnector(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // Connector and port types are numeric and are stored as returned; the two designators
            // are trimmed text.
            GetWMI("select ConnectorType,ExternalReferenceDesignator,InternalReferenceDesignator,PortType FROM Win32_PortConnector", "tblPortConnector", myAsset, section, sqlConnection);
        }

        public void LSPortableBattery(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // ManufactureDate contains "date" and goes through WmiDateToDate; a null date leaves
            // the column at its default.
            GetWMI("select CapacityMultiplier,Chemistry,DesignCapacity,DesignVoltage,DeviceID,Location,ManufactureDate,Manufacturer,MaxBatteryError,Name,SmartBatteryVersion FROM Win32_PortableBattery", "tblPortableBattery", myAsset, section, sqlConnection);
        }

        public void LSPointingDevice(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // Pointing device properties with a same-named column are stored, with text trimmed
            // and numbers kept.
            GetWMI("select Caption,DeviceInterface,DoubleSpeedThreshold,Handedness,Manufacturer,NumberOfButtons,PointingType,QuadSpeedThreshold FROM Win32_PointingDevice", "tblPointingDevice", myAsset, section, sqlConnection);
        }

        public void LSPCMCIAController(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // ConfigManagerErrorCode and ConfigManagerUserConfig are stored as returned, next to
            // the trimmed caption and manufacturer.
            GetWMI("select Caption,ConfigManagerErrorCode,ConfigManagerUserConfig,Manufacturer,ProtocolSupported FROM Win32_PCMCIAController", "tblPCMCIAController", myAsset, section, sqlConnection);
        }

        public void LSParallelPort(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // One row per parallel port; booleans and codes are stored unchanged.
            GetWMI("select Availability,ConfigManagerErrorCode,ConfigManagerUserConfig,OSAutoDiscovered,PowerManagementSupported,ProtocolSupported FROM Win32_ParallelPort", "tblParallelPort", myAsset, section, sqlConnection);
        }

        public void LSPageFile(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // CreationDate and InstallDate both contain "date" and are converted. The size values
            // are stored as returned.
            GetWMI("select Archive,Caption,CreationDate,FileSize,Hidden,InitialSize,InstallDate,MaximumSize,Path,Readable,System,Writeable FROM Win32_PageFile", "tblPageFile", myAsset, section, sqlConnection);
        }

        public void LSOSRecoveryConfiguration(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            if (myAsset.IsWin2000)
            {
                // Win2000 assets are queried without DebugInfoType and MiniDumpDirectory and
                // return straight after.
                GetWMI("select AutoReboot,DebugFilePath,KernelDumpOnly,OverwriteExistingDebugFile,SendAdminAlert,WriteDebugInfo,WriteToSystemLog FROM Win32_OSRecoveryConfiguration", "tblOSRecoveryConfiguration", myAsset, section, sqlConnection);
                return;
            }

            GetWMI("select AutoReboot,DebugFilePath,DebugInfoType,KernelDumpOnly,MiniDumpDirectory,OverwriteExistingDebugFile,SendAdminAlert,WriteDebugInfo,WriteToSystemLog FROM Win32_OSRecoveryConfiguration", "tblOSRecoveryConfiguration", myAsset, section, sqlConnection);
        }

        public void LSOnBoardDevice(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // One row per on-board device; Enabled is stored as a boolean.
            GetWMI("select Description,DeviceType,Enabled,Tag FROM Win32_OnBoardDevice", "tblOnBoardDevice", myAsset, section, sqlConnection);
        }

        public void LSNetworkClient(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // Caption, Manufacturer and Name are stored trimmed for each network client.
            GetWMI("select Caption,Manufacturer,Name FROM Win32_NetworkClient", "tblNetworkClient", myAsset, section, sqlConnection);
        }

        public void LSKeyboard(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // Layout is trimmed text; the error code, user config flag and function key count are
            // stored as returned.
            GetWMI("select ConfigManagerErrorCode,ConfigManagerUserConfig,Layout,NumberOfFunctionKeys FROM Win32_Keyboard", "tblKeyboard", myAsset, section, sqlConnection);
        }

        public void LSInfraredDevice(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // One row per infrared device, with the same configuration fields as the other device
            // sections.
            GetWMI("select Availability,Caption,ConfigManagerErrorCode,ConfigManagerUserConfig,DeviceID,Manufacturer,ProtocolSupported FROM Win32_InfraredDevice", "tblInfraredDevice", myAsset, section, sqlConnection);
        }

        public void LSIDEController(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // Three properties per IDE controller, stored like the USB and SCSI controller
            // sections.
            GetWMI("select Caption,Manufacturer,ProtocolSupported FROM Win32_IDEController", "tblIDEController", myAsset, section, sqlConnection);
        }

        public void LSEnvironment(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // System and per-user variables share one table; SystemVariable and UserName tell them
            // apart.
            GetWMI("select Caption,Name,SystemVariable,UserName,VariableValue FROM Win32_Environment", "tblEnvironment", myAsset, section, sqlConnection);
        }

        public void LSDisplaycontrconf(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // Display controller configuration values are stored as returned, with the caption and
            // video mode trimmed.
            GetWMI("select BitsPerPixel,Caption,ColorPlanes,DeviceEntriesInAColorTable,DeviceSpecificPens,HorizontalResolution,RefreshRate,VerticalResolution,VideoMode FROM Win32_DisplayControllerConfiguration", "tblDisplayControllerConfiguration", myAsset, section, sqlConnection);
        }

        public void LSDisplayconf(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // DriverVersion and the pixel and frequency values are stored per display
            // configuration.
            GetWMI("select BitsPerPel,Caption,DisplayFlags,DisplayFrequency,DriverVersion,LogPixels,PelsHeight,PelsWidth,SpecificationVersion FROM Win32_DisplayConfiguration", "tblDisplayConfiguration", myAsset, section, sqlConnection);
        }

        public void LSDiskPartition(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            // Index and DiskIndex identify each partition; the sizes and offsets keep their
            // numeric types.
            GetWMI("select BlockSize,Bootable,BootPartition,DiskIndex,Index,NumberOfBlocks,PrimaryPartition,Size,StartingOffset,Type FROM Win32_DiskPartition", "tblDiskPartition", myAsset, section, sqlConnection);
        }

        public void LSUsersInGroup(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            // Same product type rule as LSGroups; membership scanning runs in
            // LSUserInGroupScanning.
            if (myAsset.OkToScan(section) && myAsset.WindowsProductType != 0 && myAsset.WindowsProductType != 2)
            {
                this.LSUserInGroupScanning(myAsset, section, sqlConnection);
            }
        }

        /// <summary>
        /// Builds one tblUsersInGroup row per group membership: it first lists the groups, then
        /// queries Win32_GroupUser for the members of each group. Unlike GetWMI, UpdateLastScan is
        /// called only after a successful merge, so a failed scan leaves the last-scan time
        /// unchanged.
        /// </summary>
        private void LSUserInGroupScanning(Asset asset, string section, IDbConnection connection)
        {
            DataRow dataRow;
            DataTable dataTableForCurrentUsersInGroup;
            ManagementObjectSearcher searcherGroup, searcherGroupUsers;

            // Holds the stored memberships and is later passed to TableUpdater, so it must stay
            // alive until the write is done.
            var currentUsersInGroupData = new DataTable();
            dataTableForCurrentUsersInGroup = null;

            DbDataAdapter adapter = this.db.NewDbDataAdapter();
            // Taken before any WMI work, so the stamp reflects when the scan started.
            var dateTime = this.dateTimeService.GetDatabaseDateTime();

            try
            {
                // Loads the stored memberships for this asset; the clone gives an empty table with
                // the same schema to hold the scanned rows.
                adapter.SelectCommand = this.db.NewDbCommand("select * from tblUsersInGroup where AssetID=@AssetID", connection);
                db.AddParameterWithValue(adapter.SelectCommand, "@AssetID", asset.AssetID);
                adapter.Fill(currentUsersInGroupData);
                dataTableForCurrentUsersInGroup = currentUsersInGroupData.Clone();

                // On Win2000, groups are picked by a domain equal to the asset name after
                // Logging.UnQuote. Other versions pick local groups.
                var query = asset.IsWin2000 ?
                    $"SELECT name,SID from Win32_Group where domain = '{Logging.UnQuote(asset.AssetName)}'"
                    : "SELECT name,SID from Win32_Group where LocalAccount='true'";

                searcherGroup = new ManagementObjectSearcher(query);
                try
                {
                    searcherGroup.Options.ReturnImmediately = true;
                    searcherGroup.Options.Rewindable = false;
                    searcherGroup.Options.Timeout = new TimeSpan(0, 15, 0);
                    searcherGroup.Scope = asset.OmsWMI;
                    // Each group object is disposed in the finally below, also when the group is
                    // skipped.
                    foreach (ManagementObject manObject in searcherGroup.Get())
                    {
                        try
                        {
                            // Groups whose name contains an apostrophe are skipped, because the
                            // name is placed inside a single-quoted WQL literal in the next query.
                            if (manObject["Name"].ToString().Contains("'"))
                            {
                                continue;
                            }

                            // Selects the membership records whose GroupComponent is this group's
                            // object path, built from the asset name and the group name.
                            searcherGroupUsers = new ManagementObjectSearcher("select * from win32_groupuser where groupcomponent=\"Win32_Group.Domain='" + asset.AssetName + "',Name='" + manObject["Name"]?.ToString() + "'\"");
                            try
                            {
                                searcherGroupUsers.Options.ReturnImmediately = true;
                                searcherGroupUsers.Options.Rewindable = false;
                                searcherGroupUsers.Options.Timeout = new TimeSpan(0, 15, 0);
                                searcherGroupUsers.Scope = asset.OmsWMI;
                                foreach (ManagementObject managementObjectForAssosiatedUsers in searcherGroupUsers.Get())
                                {
                                    // One row per member. AssetID is set first, because the row is
                                    // added even if the Admingroup lookup fails.
                                    dataRow = dataTableForCurrentUsersInGroup.NewRow();
                                    dataRow["AssetID"] = asset.AssetID;
                                    try
                                    {
                                        // Admingroup is true when the group's SID ends in "-544".
                                        // A missing SID is logged and the column keeps its
                                        // default.
                                        dataRow["Admingroup"] = manObject["SID"].ToString().Right(4) == "-544";
                                    }
                                    catch (Exception ex)
                                    {
                                        Logging.DBG(ex, "Error getting the users and groups during wmi scanning");
                                    }

                                    // Group name, member domain, user name and account type are
                                    // parsed by WmiUtils from the object paths in GroupComponent
                                    // and PartComponent.
                                    dataRow["Groupname"] = WmiUtils.GetGroupName(managementObjectForAssosiatedUsers["Groupcomponent"].ToString());
                                    dataRow["Domainname"] = WmiUtils.GetDomainName(managementObjectForAssosiatedUsers["Partcomponent"].ToString());
                                    dataRow["Username"] = WmiUtils.GetUsername(managementObjectForAssosiatedUsers["Partcomponent"].ToString());
                                    dataRow["Accounttype"] = WmiUtils.GetAccountType(managementObjectForAssosiatedUsers["Partcomponent"].ToString());
                                    dataTableForCurrentUsersInGroup.Rows.Add(dataRow);
                                }
                            }
                            finally
                            {
                                // Each per-group searcher is released before the next group is
                                // read.
                                searcherGroupUsers.Dispose();
                            }
                        }
                        finally
                        {
                            manObject.Dispose();
                        }
                    }
                }
                finally
                {
                    searcherGroup.Dispose();
                }

                // MergeChanges gets the stored and the scanned memberships; TableUpdater then
                // writes the stored table back through the adapter that loaded it.
                AssetDataWriter.MergeChanges(section, currentUsersInGroupData, dataTableForCurrentUsersInGroup, "tblUsersInGroup", asset, connection);
                TableUpdater.UpdateTable(adapter, section, currentUsersInGroupData, connection);
                asset.UpdateLastScan(section, dateTime, connection, this.db);
            }
            catch (Exception ex)
            {
                // Any failure, including the first database read, goes to HandleConnectionError
                // and skips both the merge and UpdateLastScan.
                this.scanningBase.HandleConnectionError(ex, asset, section, connection);
            }

            // The scanned-row table may still be null if the initial fill failed, hence the
            // null-conditional dispose.
            currentUsersInGroupData.Dispose();
            dataTableForCurrentUsersInGroup?.Dispose();
            adapter.Dispose();
        }

        public void LSVolume(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            // Win32_Volume is queried only for Vista-or-later assets and only when the section is
            // due.
            if (!myAsset.OkToScan(section) || !myAsset.IsVistaOrLater)
            {
                return;
            }

            // FreeSpace and Capacity are stored as returned; DriveLetter, Label and Name are
            // trimmed.
            GetWMI("select Automount,BlockSize,Capacity,Compressed,DeviceID,DirtyBitSet,DriveLetter,DriveType,ErrorCleared,ErrorDescription,ErrorMethodology,FileSystem,FreeSpace,IndexingEnabled,Label,Name,PageFilePresent,SupportsDiskQuotas,SupportsFileBasedCompression from win32_volume", "tblVolume", myAsset, section, sqlConnection);
        }

        /// <summary>
        /// The general path used by most sections. It makes one row per WMI instance, copies each
        /// property into the column of the same name with a conversion that depends on its type,
        /// and applies fixes keyed on the lower-cased section name. With onlyAddData, rows are
        /// appended to the loaded table and written without MergeChanges. UpdateLastScan runs after
        /// the try, so the section is stamped even when the query or the write failed.
        /// </summary>
        public void GetWMI(string querystr, string table, global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection, bool onlyAddData = false, bool PacketPrivacy = false, string CustomScope = "")
        {
            DataRow dataRow;
            DataTable currentData = new DataTable();
            // Stays null in onlyAddData mode; the later code tests onlyAddData before touching it.
            DataTable scannedData = null;
            ManagementObjectSearcher managementObjectSearcher;
            DbDataAdapter adapter;
            DateTime dateTime;
            // Set only by the uptime branch; it marks the newest event time seen in this run.
            DateTime? maxUptimeLastChanged = null;
            ManagementObjectCollection managementObjectCollection;
            // The timestamp is taken before the query so the scan stamp does not depend on how
            // long WMI takes.
            DateTime currentTimeStamp = this.dateTimeService.GetDatabaseDateTime();
            adapter = this.db.NewDbDataAdapter();

            try
            {
                managementObjectSearcher = new ManagementObjectSearcher(querystr);
                try
                {
                    if (onlyAddData)
                    {
                        // In onlyAddData mode the table is loaded through DataTableLoader instead
                        // of being filtered by asset, and no scanned-row clone is made.
                        DataTableLoader.LoadTable(table.ToLowerInvariant(), table.ToLowerInvariant(), ref adapter, ref currentData, sqlConnection, false);
                    }
                    else
                    {
                        // The table name is concatenated into the SQL, while the asset id is
                        // passed as a parameter.
                        adapter.SelectCommand = this.db.NewDbCommand("select * from " + table + " where AssetID = @AssetID", sqlConnection);
                        this.db.AddParameterWithValue(adapter.SelectCommand, "@AssetID", myAsset.AssetID);
                        adapter.Fill(currentData);
                        // lastchanged is made nullable so scanned rows, which never set it, can be
                        // added to the clone.
                        currentData.Columns["lastchanged"].AllowDBNull = true;
                        scannedData = currentData.Clone();
                    }

                    managementObjectSearcher.Options.ReturnImmediately = true;
                    managementObjectSearcher.Options.Rewindable = false;
                    managementObjectSearcher.Options.Timeout = new TimeSpan(0, 15, 0);
                    // A custom namespace gets its own scope from WmiUtils.GetScope, built from the
                    // asset's connection and options with PacketPrivacy passed on. Otherwise the
                    // asset's default scope is used.
                    if (!String.IsNullOrEmpty(CustomScope))
                    {
                        ManagementScope scope = WmiUtils.GetScope(CustomScope, myAsset.OmsWMI, myAsset.Options, PacketPrivacy);
                        managementObjectSearcher.Scope = scope;
                    }
                    else
                    {
                        managementObjectSearcher.Scope = myAsset.OmsWMI;
                    }

                    // The collection is disposed in the finally below, and each object in it is
                    // disposed after its row is built.
                    managementObjectCollection = managementObjectSearcher.Get();
                    try
                    {
                        foreach (ManagementBaseObject managementBaseObject in managementObjectCollection)
                        {
                            var managementObject = (ManagementObject)managementBaseObject;
                            try
                            {
                                if (onlyAddData)
                                {
                                    // Append-only mode builds rows straight on the loaded table;
                                    // normal mode builds them on the clone.
                                    dataRow = currentData.NewRow();
                                }
                                else
                                {
                                    dataRow = scannedData.NewRow();
                                }

                                // AssetID is set before any property, so every row belongs to the
                                // asset whatever the query returned.
                                dataRow["AssetID"] = myAsset.AssetID;
                                // The uptime section skips the generic property copy and fills
                                // only EventTime and EventType.
                                if (section.ToLower() == "uptime")
                                {
                                    // Event code 6008 takes its time from the event's Data array,
                                    // parsed by event6008DataToDateTime. Other codes use
                                    // TimeGenerated, adjusted with the asset's Bias.
                                    if ((ushort)managementObject["EventCode"] == 6008)
                                    {
                                        dateTime = event6008DataToDateTime(Utils.ConvertArray((Array)managementObject["Data"], ",").Trim());
                                    }
                                    else
                                    {
                                        dateTime = this.eventLogScanning.EventLogToDateTime(managementObject["TimeGenerated"].ToString(), myAsset.IsVistaOrLater, myAsset.Bias);
                                    }

                                    dataRow["EventTime"] = dateTime;
                                    // Throws KeyNotFoundException for a code outside UptimeCodes,
                                    // which ends the whole section in HandleConnectionError.
                                    dataRow["EventType"] = uptimeCodeWmiToDb((ushort)managementObject["EventCode"]);
                                    // Tracks the newest event time, so the next LSUptime run can
                                    // ask only for later events.
                                    if (!maxUptimeLastChanged.HasValue || dateTime > maxUptimeLastChanged.Value)
                                    {
                                        maxUptimeLastChanged = dateTime;
                                    }
                                }
                                else
                                {
                                    foreach (PropertyData propertyData in managementObject.Properties)
                                    {
                                        // The table's columns decide what is kept. In normal mode
                                        // a property without a same-named column is skipped. In
                                        // onlyAddData mode every property is tried, and a missing
                                        // column throws into the catch below, which logs it.
                                        if (onlyAddData || scannedData.Columns.Contains(propertyData.Name))
                                        {
                                            try
                                            {
                                                // Arrays are checked first, so a string array never
                                                // reaches the string branch.
                                                var arrayData = managementObject[propertyData.Name] as Array;
                                                if (arrayData != null)
                                                {
                                                    // IP address and subnet arrays are joined with "-",
                                                    // every other array with ",". Two addresses a and b
                                                    // become "a-b".
                                                    if (String.Equals(propertyData.Name, "ipaddress", StringComparison.InvariantCultureIgnoreCase) || String.Equals(propertyData.Name, "ipsubnet", StringComparison.InvariantCultureIgnoreCase))
                                                    {
                                                        dataRow[propertyData.Name] = Utils.ConvertArray(arrayData, "-");
                                                    }
                                                    else
                                                    {
                                                        dataRow[propertyData.Name] = Utils.ConvertArray(arrayData, ",");
                                                    }
                                                }
                                                else if (propertyData.Name.ToLower().Contains("date") && !propertyData.Name.ToLower().Contains("productuptodate"))
                                                {
                                                    // Names containing "date" are parsed with
                                                    // WmiDateToDate, except productuptodate, which
                                                    // contains "date" but is not a date. A null date
                                                    // leaves the column at its default.
                                                    if (managementObject[propertyData.Name] != null)
                                                    {
                                                        dataRow[propertyData.Name] = WmiUtils.WmiDateToDate(managementObject[propertyData.Name].ToString());
                                                    }
                                                }
                                                else if (managementObject[propertyData.Name] == null)
                                                {
                                                    // Non-date nulls become DBNull explicitly, so a
                                                    // stale value cannot linger in a reused row.
                                                    dataRow[propertyData.Name] = DBNull.Value;
                                                }
                                                else if (managementObject[propertyData.Name] is string)
                                                {
                                                    try
                                                    {
                                                        // Strings are trimmed. If storing fails the column
                                                        // gets "Error retrieving value", and if that fails
                                                        // too it gets "".
                                                        dataRow[propertyData.Name] = ((String)managementObject[propertyData.Name]).Trim();
                                                    }
                                                    catch (Exception)
                                                    {
                                                        try
                                                        {
                                                            dataRow[propertyData.Name] = "Error retrieving value";
                                                        }
                                                        catch
                                                        {
                                                            dataRow[propertyData.Name] = "";
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Numbers, booleans and other values are stored as
                                                    // WMI returns them, and the DataColumn's type
                                                    // handles the conversion.
                                                    dataRow[propertyData.Name] = managementObject[propertyData.Name];
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // A failed store is logged and the loop moves on to
                                                // the next property, so one bad value does not cost
                                                // the whole row.
                                                Logging.DBG(ex, "Error getting properties during get wmi scanning manager");
                                            }
                                            // The section-specific fixes below run only for
                                            // non-null values and after the generic store, so they
                                            // can overwrite it.
                                            if (managementObject[propertyData.Name] != null)
                                            {
                                                if (section.ToLower() == "network" && propertyData.Name.ToLower() == "macaddress")
                                                {
                                                    // MAC addresses are collected on the asset for
                                                    // LSNetwork to save once the query is done.
                                                    myAsset.MacAddresses.AddLast((managementObject[propertyData.Name].ToString()));
                                                }
                                                else
                                                {
                                                    if (section.ToLower() == "networkadapter" && propertyData.Name.ToLower() == "speed")
                                                    {
                                                        try
                                                        {
                                                            // Speed goes from bits per second to megabits by
                                                            // integer division: 100000000 gives 100, and
                                                            // 54000000 gives 54. A value that cannot convert is
                                                            // stored as DBNull.
                                                            dataRow["speed"] = Convert.ToUInt64(managementObject[propertyData.Name]) / 1000uL / 1000uL;
                                                            continue;
                                                        }
                                                        catch
                                                        {
                                                            dataRow["speed"] = DBNull.Value;
                                                            continue;
                                                        }
                                                    }

                                                    if (section.ToLower() == "floppy" && propertyData.Name.ToLower() == "serialnumber")
                                                    {
                                                        // Reads back the trimmed value just stored and
                                                        // replaces it with its FixHexadecimalSerial form.
                                                        var serial = dataRow[propertyData.Name] as string;
                                                        dataRow[propertyData.Name] = this.FixHexadecimalSerial(serial);
                                                    }
                                                    else if (section.ToLower() == "antivirus" && table.ToLower() == "tblantivirus")
                                                    {
                                                        // Vista-style productState is stored and also split
                                                        // into onAccessScanningEnabled and productUpToDate.
                                                        // Older assets deliver those two flags as
                                                        // properties, and they are copied directly.
                                                        if (propertyData.Name.ToLower().Contains("productstate"))
                                                        {
                                                            dataRow["productState"] = managementObject[propertyData.Name];
                                                            dataRow["onAccessScanningEnabled"] = AntivirusEnabled(managementObject[propertyData.Name].ToString());
                                                            dataRow["productUpToDate"] = AntivirusUpToDate(managementObject[propertyData.Name].ToString());
                                                        }
                                                        else if (propertyData.Name.ToLower().Contains("productuptodate") || propertyData.Name.ToLower().Contains("onaccessscanningenabled"))
                                                        {
                                                            dataRow[propertyData.Name] = managementObject[propertyData.Name];
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else if (section.ToLower() == "autorun" && (propertyData.Name.ToLower() == "user"))
                                        {
                                            // When the table has no "user" column, an autorun
                                            // section stores that property in username instead.
                                            dataRow["username"] = managementObject[propertyData.Name];
                                        }
                                    }
                                    if (section.ToLower() == "users")
                                    {
                                        // Reads SID directly, so the users query has to include
                                        // it, or the indexer throws and the section ends in
                                        // HandleConnectionError.
                                        if (managementObject["SID"].ToString().Right(4) == "-500")
                                        {
                                            dataRow["BuildInAdmin"] = true;
                                        }
                                        else
                                        {
                                            dataRow["BuildInAdmin"] = false;
                                        }
                                    }
                                }

                                if (onlyAddData)
                                {
                                    currentData.Rows.Add(dataRow);
                                }
                                else
                                {
                                    scannedData.Rows.Add(dataRow);
                                }
                            }
                            finally
                            {
                                // Each WMI object is disposed as soon as its row is built, whether
                                // or not building the row succeeded.
                                managementObject?.Dispose();
                            }
                        }
                    }
                    finally
                    {
                        // The collection is released before the database write, so the WMI
                        // connection is not held during the merge.
                        managementObjectCollection?.Dispose();
                    }

                    // Append-only mode skips MergeChanges, so stored rows are never compared or
                    // removed; only the newly added rows are handed to UpdateTable.
                    if (!onlyAddData)
                    {
                        AssetDataWriter.MergeChanges(section, currentData, scannedData, table, myAsset, sqlConnection);
                    }
                    // The section name given to UpdateTable carries a "WMI" prefix.
                    TableUpdater.UpdateTable(adapter, "WMI" + section, currentData, sqlConnection);
                    if (maxUptimeLastChanged.HasValue)
                    {
                        // Stores the newest uptime event for the asset. Int32.Parse requires
                        // AssetID to be numeric.
                        this.scanConfig.SetLastScannedUptime(Int32.Parse(myAsset.AssetID), maxUptimeLastChanged.Value);
                    }
                }
                finally
                {
                    // The searcher is disposed even when the merge or the write throws.
                    managementObjectSearcher.Dispose();
                }

            }
            catch (Exception ex)
            {
                // Query, merge and write failures all end here and are handled per asset and
                // section.
                this.scanningBase.HandleConnectionError(ex, myAsset, section, sqlConnection);
            }

            currentData.Dispose();
            scannedData?.Dispose();
            adapter.Dispose();

            // Runs even after a failure handled above, so the section counts as scanned either
            // way.
            myAsset.UpdateLastScan(section, currentTimeStamp, sqlConnection, this.db);
        }

        /// <summary>
        /// Builds rows like GetWMI but also counts processor instances and keeps the last cleaned
        /// Name seen, then writes both to tblassets. For example, two sockets reporting the same
        /// Name give NrProcessors 2 and that Name.
        /// </summary>
        public void GetWMIProcessor(string querystr, string table, global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            ManagementObject managementObject = null;
            ManagementObjectSearcher managementObjectSearcher = null;

            var dataTable = new DataTable();
            DataTable tableOfOriginalData = new DataTable();
            DbDataAdapter adapter = this.db.NewDbDataAdapter();
            // The instance count becomes tblassets.NrProcessors; an empty result stores 0.
            int count = 0;
            String query;
            DateTime currentTimeStamp = this.dateTimeService.GetDatabaseDateTime();
            query = "";
            count = 0;

            try
            {
                // Stored rows are loaded first so MergeChanges can compare them with what the scan
                // finds.
                adapter.SelectCommand = this.db.NewDbCommand("select * from " + table + " where AssetID = @AssetID", sqlConnection);
                this.db.AddParameterWithValue(adapter.SelectCommand, "@AssetID", myAsset.AssetID);
                adapter.Fill(dataTable);
                (dataTable.Columns["lastchanged"]).AllowDBNull = true;
                tableOfOriginalData = dataTable.Clone();

                managementObjectSearcher = new ManagementObjectSearcher(querystr);
                managementObjectSearcher.Options.ReturnImmediately = true;
                managementObjectSearcher.Options.Rewindable = false;
                managementObjectSearcher.Options.Timeout = new TimeSpan(0, 15, 0);
                // The searcher is disposed after the catch, so it is released on failure as well.
                managementObjectSearcher.Scope = myAsset.OmsWMI;

                foreach (ManagementBaseObject managementBaseObject in managementObjectSearcher.Get())
                {
                    managementObject = (ManagementObject)managementBaseObject;
                    var dataRow = tableOfOriginalData.NewRow();
                    dataRow["AssetID"] = myAsset.AssetID;
                    foreach (PropertyData propertyData in managementObject.Properties)
                    {
                        // Properties with no column are logged and skipped instead of throwing on
                        // the row indexer.
                        if (!tableOfOriginalData.Columns.Contains(propertyData.Name))
                        {
                            Logging.DBG("Error during wmiprocessor " + table + " " + propertyData.Name);
                            continue;
                        }

                        // Arrays, then date-named values, then nulls are handled first, each
                        // ending with continue, so only plain values reach the final block.
                        if (managementObject[propertyData.Name] is Array)
                        {
                            try
                            {
                                dataRow[propertyData.Name] = Utils.ConvertArray((Array)managementObject[propertyData.Name], ",").Trim();
                            }
                            catch (Exception ex)
                            {
                                Logging.DBG(ex, "Error converting array during get wmi processor");
                            }
                            continue;
                        }
                        if (propertyData.Name.ToLower().IndexOf("date") != -1)
                        {
                            try
                            {
                                if (managementObject[propertyData.Name] != null)
                                {
                                    dataRow[propertyData.Name] = WmiUtils.WmiDateToDate(managementObject[propertyData.Name].ToString());
                                }
                            }
                            catch (Exception ex)
                            {
                                Logging.DBG(ex, "Error getting date during get wmi processor");
                            }
                            continue;
                        }
                        if (managementObject[propertyData.Name] == null)
                        {
                            try
                            {
                                dataRow[propertyData.Name] = DBNull.Value;
                            }
                            catch (Exception ex)
                            {
                                Logging.DBG(ex, "Error no date during get wmi processor");
                            }
                            continue;
                        }
                        try
                        {
                            if (managementObject[propertyData.Name] is string)
                            {
                                try
                                {
                                    // Strings are trimmed and cleaned with RemoveJunk. The Name
                                    // kept for tblassets is cleaned the same way but not trimmed.
                                    dataRow[propertyData.Name] = ((String)managementObject[propertyData.Name]).Trim().RemoveJunk();
                                    if (propertyData.Name == "Name")
                                    {
                                        query = ((String)managementObject[propertyData.Name]).RemoveJunk();
                                    }
                                }
                                catch (Exception)
                                {
                                    try
                                    {
                                        dataRow[propertyData.Name] = "Error retrieving value";
                                    }
                                    catch
                                    {
                                        dataRow[propertyData.Name] = "";
                                    }
                                }
                            }
                            else
                            {
                                dataRow[propertyData.Name] = managementObject[propertyData.Name];
                            }
                        }
                        catch (Exception ex)
                        {
                            Logging.DBG(ex, "Error general during get wmi processor");
                        }
                    }
                    // The row is added even if some of its properties failed and were only logged.
                    tableOfOriginalData.Rows.Add(dataRow);
                    dataRow = null;


                    // Disposed and cleared per instance, so the final dispose after the catch only
                    // acts if the loop was left midway.
                    managementObject.Dispose();
                    managementObject = null;

                    ++count;
                }

                AssetDataWriter.MergeChanges(section, dataTable, tableOfOriginalData, table, myAsset, sqlConnection);
                TableUpdater.UpdateTable(adapter, "WMI" + section, dataTable, sqlConnection);
                // Runs only if the merge succeeded. With no instances, NrProcessors becomes 0 and
                // Processor an empty string.
                this.db.ExecuteNonQuery(sqlConnection, "update tblassets set NrProcessors=@NrProcessors, Processor=@Processor where assetid=@assetid", this.db.NewDBParameter("@NrProcessors", count), this.db.NewDBParameter("@Processor", query), this.db.NewDBParameter("@assetid", myAsset.AssetIdNumeric));
            }
            catch (Exception ex)
            {
                this.scanningBase.HandleConnectionError(ex, myAsset, section, sqlConnection);
            }

            // Stamped outside the try, so a failed scan is still marked as done.
            myAsset.UpdateLastScan(section, currentTimeStamp, sqlConnection, this.db);

            dataTable.Dispose();
            tableOfOriginalData.Dispose();
            adapter.Dispose();
            managementObjectSearcher?.Dispose();
            managementObject?.Dispose();
        }

        /// <summary>
        /// Copies each memory module into its table and totals the module capacities into
        /// tblassets.memory, in megabytes.
        /// </summary>
        public void GetWMIMemory(string querystr, string table, global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            ManagementObject managementObject = null;
            ManagementObjectSearcher managementObjectSearcher = null;

            var dataTable = new DataTable();
            DataTable tableOfOriginalData = new DataTable();
            // total accumulates bytes across modules; subtotal holds the current module's capacity
            // so it can be taken back out.
            long total = 0;
            long subtotal = 0;
            DbDataAdapter adapter = this.db.NewDbDataAdapter();
            DateTime currentTimeStamp = this.dateTimeService.GetDatabaseDateTime();
            total = 0;
            subtotal = 0;

            try
            {
                adapter.SelectCommand = this.db.NewDbCommand("select * from " + table + " where AssetID = @AssetID", sqlConnection);
                this.db.AddParameterWithValue(adapter.SelectCommand, "@AssetID", myAsset.AssetID);
                adapter.Fill(dataTable);
                (dataTable.Columns["lastchanged"]).AllowDBNull = true;
                tableOfOriginalData = dataTable.Clone();

                managementObjectSearcher = new ManagementObjectSearcher(querystr);
                managementObjectSearcher.Options.ReturnImmediately = true;
                managementObjectSearcher.Options.Rewindable = false;
                managementObjectSearcher.Options.Timeout = new TimeSpan(0, 15, 0);
                managementObjectSearcher.Scope = myAsset.OmsWMI;

                foreach (ManagementBaseObject managementBaseObject in managementObjectSearcher.Get())
                {
                    managementObject = (ManagementObject)managementBaseObject;
                    var dataRow = tableOfOriginalData.NewRow();
                    dataRow["AssetID"] = myAsset.AssetID;

                    foreach (PropertyData propertyData in managementObject.Properties)
                    {
                        // Properties without a column are logged and skipped, so the Capacity
                        // total below only counts when the table has a Capacity column.
                        if (!tableOfOriginalData.Columns.Contains(propertyData.Name))
                        {
                            Logging.DBG("Error getting wmi memory " + table + " " + propertyData.Name);
                            continue;
                        }

                        if (managementObject[propertyData.Name] is Array)
                        {
                            try
                            {
                                dataRow[propertyData.Name] = Utils.ConvertArray((Array)managementObject[propertyData.Name], ",").Trim();
                            }
                            catch (Exception ex)
                            {
                                Logging.DBG(ex, "Error converting to array during get wmi memory");
                            }
                            continue;
                        }
                        if (propertyData.Name.ToLower().IndexOf("date") != -1)
                        {
                            try
                            {
                                if (managementObject[propertyData.Name] != null)
                                {
                                    dataRow[propertyData.Name] = WmiUtils.WmiDateToDate(managementObject[propertyData.Name].ToString());
                                }
                            }
                            catch (Exception ex)
                            {
                                Logging.DBG(ex, "Error converting to date during get wmi memory");
                            }
                            continue;
                        }
                        if (managementObject[propertyData.Name] == null)
                        {
                            try
                            {
                                dataRow[propertyData.Name] = DBNull.Value;
                            }
                            catch (Exception ex)
                            {
                                Logging.DBG(ex, "Error no date during get wmi memory");
                            }
                            continue;
                        }
                        try
                        {
                            if (managementObject[propertyData.Name] is string)
                            {
                                try
                                {
                                    dataRow[propertyData.Name] = ((String)managementObject[propertyData.Name]).Trim();
                                }
                                catch (Exception)
                                {
                                    try
                                    {
                                        dataRow[propertyData.Name] = "Error retrieving value";
                                    }
                                    catch
                                    {
                                        dataRow[propertyData.Name] = "";
                                    }
                                }
                            }
                            else
                            {
                                dataRow[propertyData.Name] = managementObject[propertyData.Name];
                                // Capacity is a non-string value, so this branch sees it. Each
                                // module adds its capacity to total and remembers it in subtotal.
                                if ((propertyData.Name) == "Capacity")
                                {
                                    subtotal = Convert.ToInt64(managementObject[propertyData.Name]);
                                    total = total + subtotal;
                                }

                                // A MemoryType of 11 subtracts that module's capacity again. This
                                // relies on Capacity being read before MemoryType on the same
                                // object; otherwise subtotal would still hold the previous
                                // module's value.
                                if ((propertyData.Name) == "MemoryType")
                                {
                                    if (Convert.ToInt32(managementObject[propertyData.Name]) == 11)
                                    {
                                        total = total - subtotal;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A capacity or type that cannot convert is logged and that module
                            // adds nothing to the total.
                            Logging.DBG(ex, "Error getting capacity memorytype during get wmi memory");
                        }
                    }
                    tableOfOriginalData.Rows.Add(dataRow);
                    dataRow = null;
                    managementObject.Dispose();
                    managementObject = null;
                }
                AssetDataWriter.MergeChanges(section, dataTable, tableOfOriginalData, table, myAsset, sqlConnection);
                TableUpdater.UpdateTable(adapter, "WMI" + section, dataTable, sqlConnection);
                // Bytes become megabytes by integer division: two modules of 8589934592 bytes give
                // 17179869184, which is stored as 16384.
                this.db.ExecuteNonQuery(sqlConnection, "update tblassets set memory=@memory where assetid=@assetid", this.db.NewDBParameter("@memory", (double)(total / 1024L / 1024L)), this.db.NewDBParameter("@assetid", myAsset.AssetIdNumeric));
            }
            catch (Exception ex)
            {
                this.scanningBase.HandleConnectionError(ex, myAsset, section, sqlConnection);
            }

            myAsset.UpdateLastScan(section, currentTimeStamp, sqlConnection, this.db);

            dataTable.Dispose();
            tableOfOriginalData.Dispose();
            adapter.Dispose();
            managementObjectSearcher?.Dispose();
            managementObject?.Dispose();
        }

        /// <summary>
        /// Stores Win32_ComputerSystem rows and derives the asset's Manufacturer and Model, which
        /// are pushed into tblAssetCustom unless locked there.
        /// </summary>
        public void GetWMICompSystem(string Querystr, string Table, global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            ManagementObject managementObject = null;
            ManagementObjectSearcher managementObjectSearcher = null;
            DataTable dataTable = new DataTable();
            DataTable tableOfOriginalData = new DataTable();
            string ComputerSystemModel;
            DbDataAdapter adapter = this.db.NewDbDataAdapter();
            DataRow dataRow = null;
            string ComputerSystemManufacturer;
            DateTime currentTimeStamp = this.dateTimeService.GetDatabaseDateTime();
            ComputerSystemManufacturer = "";
            ComputerSystemModel = "";

            try
            {
                adapter.SelectCommand = this.db.NewDbCommand("select * from " + Table + " where AssetID = @AssetID", sqlConnection);
                this.db.AddParameterWithValue(adapter.SelectCommand, "@AssetID", myAsset.AssetID);
                adapter.Fill(dataTable);
                (dataTable.Columns["lastchanged"]).AllowDBNull = true;
                tableOfOriginalData = dataTable.Clone();

                managementObjectSearcher = new ManagementObjectSearcher(Querystr);
                managementObjectSearcher.Options.ReturnImmediately = true;
                managementObjectSearcher.Options.Rewindable = false;
                managementObjectSearcher.Options.Timeout = new TimeSpan(0, 15, 0);
                managementObjectSearcher.Scope = myAsset.OmsWMI;

                foreach (ManagementBaseObject managementBaseObject in managementObjectSearcher.Get())
                {
                    managementObject = (ManagementObject)managementBaseObject;
                    dataRow = tableOfOriginalData.NewRow();
                    dataRow["AssetID"] = myAsset.AssetID;
                    // Reset per instance, so one instance's manufacturer or model never carries
                    // over to the next.
                    ComputerSystemManufacturer = "";
                    ComputerSystemModel = "";

                    foreach (PropertyData propertyData in managementObject.Properties)
                    {
                        // Unlike GetWMIProcessor, there is no column check here; a property
                        // without a column throws at the indexer and ends the section in
                        // HandleConnectionError.
                        if (managementObject[propertyData.Name] is Array)
                        {
                            try
                            {
                                dataRow[propertyData.Name] = Utils.ConvertArray((Array)managementObject[propertyData.Name], ",").Trim();
                            }
                            catch (Exception ex)
                            {
                                Logging.DBG(ex, "Error converting array during get wmi company system");
                            }
                            continue;
                        }
                        if (propertyData.Name.IndexOf("date", StringComparison.OrdinalIgnoreCase) > 0)
                        {
                            try
                            {
                                if (managementObject[propertyData.Name] != null)
                                {
                                    dataRow[propertyData.Name] = WmiUtils.WmiDateToDate(managementObject[propertyData.Name].ToString());
                                }
                            }
                            catch (Exception ex)
                            {
                                Logging.DBG(ex, "Error converting date during get wmi company system");
                            }
                            continue;
                        }
                        if (managementObject[propertyData.Name] is string)
                        {
                            switch (MyStrings.LCase(propertyData.Name))
                            {
                                // Manufacturer is captured for the asset but not written to the
                                // row.
                                case "manufacturer":
                                {
                                    try
                                    {
                                        ComputerSystemManufacturer = ((String)managementObject[propertyData.Name]).Trim();
                                    }
                                    catch
                                    {
                                        ComputerSystemManufacturer = "";
                                    }
                                    break;
                                }
                                case "model":
                                {
                                    try
                                    {
                                        ComputerSystemModel = ((String)managementObject[propertyData.Name]).Trim();
                                        // The row gets at most 255 characters of the model, while
                                        // the asset keeps the full trimmed value.
                                        dataRow[propertyData.Name] = ComputerSystemModel.Left(255);
                                    }
                                    catch
                                    {
                                        ComputerSystemModel = "";
                                    }
                                    break;
                                }
                                default:
                                {
                                    try
                                    {
                                        dataRow[propertyData.Name] = ((String)managementObject[propertyData.Name]).Trim();
                                    }
                                    catch
                                    {
                                        try
                                        {
                                            dataRow[propertyData.Name] = "Error retrieving value";
                                        }
                                        catch
                                        {
                                            dataRow[propertyData.Name] = "";
                                        }
                                    }
                                    break;
                                }
                            }
                            continue;
                        }
                        if (managementObject[propertyData.Name] == null)
                        {
                            try
                            {
                                dataRow[propertyData.Name] = DBNull.Value;
                            }
                            catch (Exception ex)
                            {
                                Logging.DBG(ex, "Error setting row's property during get wmi company system");
                            }
                            continue;
                        }
                        dataRow[propertyData.Name] = managementObject[propertyData.Name];
                    }

                    // Tabs are removed from manufacturer and model before they reach the asset.
                    myAsset.Manufacturer = ComputerSystemManufacturer.Replace("\t", "").Trim();
                    // For manufacturers containing "lenovo", in any case, the model comes from
                    // ComputerSystemProductVersion, which GetWMICompSystemProduct sets. If that
                    // section has not run, whatever value the asset holds is used.
                    if (myAsset.Manufacturer.ToLowerInvariant().Contains("lenovo"))
                    {
                        myAsset.Model = myAsset.ComputerSystemProductVersion;
                    }
                    else
                    {
                        myAsset.Model = ComputerSystemModel.Replace("\t", "").Trim();
                    }
                    // Called once per instance. It throws if tblAssetCustom has no row for the
                    // asset, and the outer catch passes that to HandleConnectionError.
                    this.UpdateAssetCustomFromCS(sqlConnection, myAsset.Model, myAsset.Manufacturer, myAsset.AssetID);

                    tableOfOriginalData.Rows.Add(dataRow);
                    dataRow = null;
                    if (managementObject != null)
                    {
                        managementObject.Dispose();
                        managementObject = null;
                    }

                }
                // The merge runs after all instances have been read, so tblAssetCustom has already
                // been updated by then.
                AssetDataWriter.MergeChanges(section, dataTable, tableOfOriginalData, Table, myAsset, sqlConnection);
                TableUpdater.UpdateTable(adapter, "WMI" + section, dataTable, sqlConnection);
            }
            catch (Exception ex)
            {
                this.scanningBase.HandleConnectionError(ex, myAsset, section, sqlConnection);
            }

            myAsset.UpdateLastScan(section, currentTimeStamp, sqlConnection, this.db);

            dataTable.Dispose();
            tableOfOriginalData.Dispose();
            adapter.Dispose();
            managementObjectSearcher?.Dispose();
            managementObject?.Dispose();
        }

        /// <summary>
        /// Stores Win32_ComputerSystemProduct rows and takes the serial number and product version
        /// from them for the asset and tblAssetCustom.
        /// </summary>
        public void GetWMICompSystemProduct(string Querystr, string Table, global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            ManagementObject managementObject = null;
            ManagementObjectSearcher managementObjectSearcher = null;
            DataTable dataTable = new DataTable();
            DataTable tableOfOriginalData = new DataTable();
            DbDataAdapter adapter = this.db.NewDbDataAdapter();
            DataRow dataRow;
            string AssetSerialNumber;
            string ComputerSystemProductVersion;
            DateTime currentTimeStamp = this.dateTimeService.GetDatabaseDateTime();

            try
            {
                adapter.SelectCommand = this.db.NewDbCommand("select * from " + Table + " where AssetID = @AssetID", sqlConnection);
                this.db.AddParameterWithValue(adapter.SelectCommand, "@AssetID", myAsset.AssetID);
                adapter.Fill(dataTable);
                (dataTable.Columns["lastchanged"]).AllowDBNull = true;
                tableOfOriginalData = dataTable.Clone();

                managementObjectSearcher = new ManagementObjectSearcher(Querystr);
                managementObjectSearcher.Options.ReturnImmediately = true;
                managementObjectSearcher.Options.Rewindable = false;
                managementObjectSearcher.Options.Timeout = new TimeSpan(0, 15, 0);
                managementObjectSearcher.Scope = myAsset.OmsWMI;

                foreach (ManagementBaseObject managementBaseObject in managementObjectSearcher.Get())
                {
                    managementObject = (ManagementObject)managementBaseObject;
                    dataRow = tableOfOriginalData.NewRow();
                    dataRow["AssetID"] = myAsset.AssetID;
                    // Reset per instance, so an instance without IdentifyingNumber gives an empty
                    // serial instead of the previous one.
                    AssetSerialNumber = "";
                    ComputerSystemProductVersion = "";

                    foreach (PropertyData propertyData in managementObject.Properties)
                    {
                        if (managementObject[propertyData.Name] is Array)
                        {
                            try
                            {
                                dataRow[propertyData.Name] = Utils.ConvertArray((Array)managementObject[propertyData.Name], ",").Trim();
                            }
                            catch (Exception ex)
                            {
                                Logging.DBG(ex, "Error converting array during get wmi comp system product");
                            }
                            continue;
                        }
                        // Date-named properties are converted; the three queried properties do not
                        // match, so this only matters if the query changes.
                        if (propertyData.Name.ToLower().IndexOf("date", StringComparison.Ordinal) != -1)
                        {
                            try
                            {
                                if (managementObject[propertyData.Name] != null)
                                {
                                    dataRow[propertyData.Name] = WmiUtils.WmiDateToDate(managementObject[propertyData.Name].ToString());
                                }
                            }
                            catch (Exception ex)
                            {
                                Logging.DBG(ex, "Error converting date during get wmi comp system product");
                            }
                            continue;
                        }
                        if (managementObject[propertyData.Name] is string)
                        {
                            switch (MyStrings.LCase(propertyData.Name))
                            {
                                case "identifyingnumber":
                                {
                                    try
                                    {
                                        // IdentifyingNumber becomes the asset's SerialNumber and
                                        // is not written to the row.
                                        AssetSerialNumber = ((String)managementObject[propertyData.Name]).Trim();
                                    }
                                    catch
                                    {
                                        AssetSerialNumber = "";
                                    }
                                    break;
                                }
                                case "version":
                                {
                                    try
                                    {
                                        // Version goes to both the row and the asset, with tabs
                                        // removed.
                                        string versionString = ((String)managementObject[propertyData.Name]).Trim().Replace("\t", "");
                                        dataRow[propertyData.Name] = versionString;
                                        ComputerSystemProductVersion = versionString;
                                    }
                                    catch
                                    {
                                        dataRow[propertyData.Name] = "";
                                        ComputerSystemProductVersion = "";
                                    }
                                    break;
                                }
                                default:
                                {
                                    try
                                    {
                                        dataRow[propertyData.Name] = ((String)managementObject[propertyData.Name]).Trim();
                                    }
                                    catch
                                    {
                                        try
                                        {
                                            dataRow[propertyData.Name] = "Error retrieving value";
                                        }
                                        catch
                                        {
                                            dataRow[propertyData.Name] = "";
                                        }
                                    }
                                    break;
                                }
                            }
                            continue;
                        }
                        if (managementObject[propertyData.Name] == null)
                        {
                            try
                            {
                                dataRow[propertyData.Name] = DBNull.Value;
                            }
                            catch (Exception ex)
                            {
                                Logging.DBG(ex, "Error setting row property during get wmi comp system product");
                            }
                            continue;
                        }
                        dataRow[propertyData.Name] = managementObject[propertyData.Name];
                    }
                    // Tabs are stripped again for values that took the fallback path.
                    myAsset.SerialNumber = AssetSerialNumber.Replace("\t", "").Trim();
                    myAsset.ComputerSystemProductVersion = ComputerSystemProductVersion.Replace("\t", "").Trim();
                    // The serial number is pushed to tblAssetCustom once per instance, with the
                    // scan timestamp as Lastchanged.
                    this.UpdateAssetCustomFromCSP(sqlConnection, myAsset, currentTimeStamp);

                    tableOfOriginalData.Rows.Add(dataRow);
                    dataRow = null;
                    if (managementObject != null)
                    {
                        managementObject.Dispose();
                        managementObject = null;
                    }
                }
                AssetDataWriter.MergeChanges(section, dataTable, tableOfOriginalData, Table, myAsset, sqlConnection);
                TableUpdater.UpdateTable(adapter, "WMI" + section, dataTable, sqlConnection);
            }
            catch (Exception ex)
            {
                this.scanningBase.HandleConnectionError(ex, myAsset, section, sqlConnection);
            }

            myAsset.UpdateLastScan(section, currentTimeStamp, sqlConnection, this.db);

            dataTable.Dispose();
            tableOfOriginalData.Dispose();
            adapter.Dispose();
            managementObjectSearcher?.Dispose();
            managementObject?.Dispose();
        }

        /// <summary>
        /// Copies the asset's serial number into its tblAssetCustom row unless serialnumberLock is
        /// set. It expects that row to exist: Rows[0] throws IndexOutOfRangeException when there is
        /// none.
        /// </summary>
        public void UpdateAssetCustomFromCSP(IDbConnection sqlConnection, global::PrineMex.BaseClasses.Asset myAsset, DateTime dbDateTime)
        {
            var dataTable = new DataTable();
            try
            {
                using (var adapter = this.db.NewDbDataAdapter())
                {
                    // Serialnumber
                    adapter.SelectCommand = this.db.NewDbCommand("select custid,serialnumber,serialnumberlock, Lastchanged from tblAssetCustom where assetid=@assetid", sqlConnection);
                    this.db.AddParameterWithValue(adapter.SelectCommand, "@assetid", myAsset.AssetID);
                    adapter.Fill(dataTable);

                    // Only update when the serial number is not locked, otherwise leave untouched
                    if (!dataTable.Rows[0]["serialnumberLock"].Locked())
                    {
                        dataTable.Rows[0]["serialnumber"] = myAsset.SerialNumber;
                        dataTable.Rows[0]["Lastchanged"] = dbDateTime;
                    }
                    // Called whether or not a value was changed, with "CompSystemProd" as the
                    // section name.
                    TableUpdater.UpdateTable(adapter, "CompSystemProd", dataTable, sqlConnection);
                }
            }
            finally
            {
                // The table is disposed in finally; the adapter by its using block.
                dataTable.Dispose();
            }
        }

        /// <summary>
        /// Copies model and manufacturer into the asset's tblAssetCustom row, each only when its
        /// lock is not set. Manufacturer is written even when empty; model is not.
        /// </summary>
        public void UpdateAssetCustomFromCS(IDbConnection sqlConnection, string model, string manufacturer, string assetId)
        {
            var dataTable = new DataTable();
            try
            {
                using (var adapter = this.db.NewDbDataAdapter())
                {
                    // Model & manufacturer
                    adapter.SelectCommand = this.db.NewDbCommand("select custid,manufacturer,manufacturerlock,model,modellock from tblAssetCustom where assetid=@assetid", sqlConnection);
                    db.AddParameterWithValue(adapter.SelectCommand, "@assetid", assetId);
                    adapter.Fill(dataTable);

                    // Only update the values that are not locked
                    if (!dataTable.Rows[0]["manufacturerLock"].Locked())
                    {
                        dataTable.Rows[0]["manufacturer"] = manufacturer;
                    }

                    // Don't update the model when it is empty
                    if (!String.IsNullOrWhiteSpace(model) && !dataTable.Rows[0]["modelLock"].Locked())
                    {
                        dataTable.Rows[0]["model"] = model;
                    }

                    // Written back with "CompSystem" as the section name, also when neither value
                    // changed.
                    TableUpdater.UpdateTable(adapter, "CompSystem", dataTable, sqlConnection);
                }
            }
            finally
            {
                dataTable.Dispose();
            }
        }

        /// <summary>
        /// Does not store groups by name. SID and Name are combined into a key and resolved to a
        /// groupid through the shared GroupUniTable cache or the tblgroupuni table, and only that
        /// id goes into the row.
        /// </summary>
        public void GetWMIGroups(string Querystr, string Table, global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            ManagementObject managementObject = null;
            ManagementObjectSearcher managementObjectSearcher = null;
            DataTable dataTable = new DataTable();
            DataTable tableOfOriginalData = new DataTable();
            int GroupID;
            DbDataAdapter adapter = this.db.NewDbDataAdapter();
            DataRow dataRow = null;
            string Groupsid;
            string Groupname;
            DateTime currentTimeStamp = this.dateTimeService.GetDatabaseDateTime();

            Groupsid = "";
            Groupname = "";
            GroupID = 0;

            try
            {
                adapter.SelectCommand = this.db.NewDbCommand("select * from " + Table + " where AssetID = @AssetID", sqlConnection);
                this.db.AddParameterWithValue(adapter.SelectCommand, "@AssetID", myAsset.AssetID);
                adapter.Fill(dataTable);
                (dataTable.Columns["lastchanged"]).AllowDBNull = true;
                tableOfOriginalData = dataTable.Clone();

                managementObjectSearcher = new ManagementObjectSearcher(Querystr);
                managementObjectSearcher.Options.ReturnImmediately = true;
                managementObjectSearcher.Options.Rewindable = false;
                managementObjectSearcher.Options.Timeout = new TimeSpan(0, 15, 0);
                managementObjectSearcher.Scope = myAsset.OmsWMI;

                foreach (ManagementBaseObject managementBaseObject in managementObjectSearcher.Get())
                {
                    managementObject = (ManagementObject)managementBaseObject;
                    dataRow = tableOfOriginalData.NewRow();
                    dataRow["AssetID"] = myAsset.AssetID;
                    Groupsid = "";
                    Groupname = "";

                    foreach (PropertyData propertyData in managementObject.Properties)
                    {
                        if (managementObject[propertyData.Name] is Array)
                        {
                            try
                            {
                                dataRow[propertyData.Name] = Utils.ConvertArray((Array)managementObject[propertyData.Name], ",").Trim();
                            }
                            catch (Exception ex)
                            {
                                Logging.DBG(ex, "Error converting array during get wmi groups");
                            }
                            continue;
                        }
                        if (propertyData.Name.ToLower().IndexOf("date") != -1)
                        {
                            try
                            {
                                if (managementObject[propertyData.Name] != null)
                                {
                                    dataRow[propertyData.Name] = WmiUtils.WmiDateToDate(managementObject[propertyData.Name].ToString());
                                }
                            }
                            catch (Exception ex)
                            {
                                Logging.DBG(ex, "Error converting date during get wmi groups");
                            }
                            continue;
                        }
                        // SID and Name go to locals instead of the row. Any other property is
                        // stored as trimmed text; a null there throws in ToString and the fallback
                        // stores "Error retrieving value".
                        switch (MyStrings.LCase(propertyData.Name))
                        {
                            case "sid":
                            {
                                try
                                {
                                    Groupsid = managementObject[propertyData.Name].ToString().Trim();
                                }
                                catch
                                {
                                    Groupsid = "";
                                }
                                break;
                            }
                            case "name":
                            {
                                try
                                {
                                    Groupname = managementObject[propertyData.Name].ToString().Trim();
                                }
                                catch
                                {
                                    Groupname = "";
                                }
                                break;
                            }
                            default:
                            {
                                try
                                {
                                    dataRow[propertyData.Name] = managementObject[propertyData.Name].ToString().Trim();
                                }
                                catch
                                {
                                    try
                                    {
                                        dataRow[propertyData.Name] = "Error retrieving value";
                                    }
                                    catch
                                    {
                                        dataRow[propertyData.Name] = "";
                                    }
                                }
                                break;
                            }
                        }
                    }
                    // Tabs are removed so the cache key and the stored values use the same form.
                    Groupsid = Groupsid.Replace("\t", "").Trim();
                    Groupname = Groupname.Replace("\t", "").Trim();
                    // The cache check, database insert and cache add run under one lock, so two
                    // scans cannot both insert the same pair. The key is "sid<TAB>name"
                    // lower-cased, and a lookup that converts to 0 counts as missing.
                    lock (this.scanConfig.LockGroupUniTable)
                    {
                        GroupID = Convert.ToInt32(this.scanConfig.GroupUniTable[(Groupsid + "\t" + Groupname).LCase()]);
                        if (GroupID == 0)
                        {
                            // GetUniqueKey receives the lookup statement and the insert statement
                            // with the same two parameters.
                            GroupID = this.db.GetUniqueKey(sqlConnection, "SELECT groupid FROM tblgroupuni WHERE [sid] = @sid and [name] = @name", "INSERT INTO [tblgroupuni]([sid],[name]) VALUES (@sid,@name)", this.db.NewDBParameter("@sid", Groupsid), this.db.NewDBParameter("@name", Groupname));
                            this.scanConfig.GroupUniTable.Add((Groupsid + "\t" + Groupname).LCase(), GroupID);
                        }
                    }
                    // The row carries only AssetID and groupid, plus any columns filled from other
                    // properties.
                    dataRow["groupid"] = GroupID;
                    tableOfOriginalData.Rows.Add(dataRow);
                    dataRow = null;
                    if (managementObject != null)
                    {
                        managementObject.Dispose();
                        managementObject = null;
                    }
                }
                AssetDataWriter.MergeChanges(section, dataTable, tableOfOriginalData, Table, myAsset, sqlConnection);
                TableUpdater.UpdateTable(adapter, "WMI" + section, dataTable, sqlConnection);
            }
            catch (Exception ex)
            {
                this.scanningBase.HandleConnectionError(ex, myAsset, section, sqlConnection);
            }

            myAsset.UpdateLastScan(section, currentTimeStamp, sqlConnection, this.db);

            dataTable.Dispose();
            tableOfOriginalData.Dispose();
            adapter.Dispose();
            managementObjectSearcher?.Dispose();
            managementObject?.Dispose();
        }

        /// <summary>
        /// Stores startup commands as two shared ids: one for the location, and one for the caption
        /// and command together.
        /// </summary>
        public void GetWMIAutorun(string Querystr, string Table, global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            ManagementObject managementObject = null;
            ManagementObjectSearcher managementObjectSearcher = null;
            DataTable dataTable = new DataTable();
            DataTable tableOfOriginalData = new DataTable();
            int Autorunlocationid;
            int Autorununiid;
            DbDataAdapter adapter = this.db.NewDbDataAdapter();
            DataRow dataRow = null;
            string Autoruncaption;
            string Autoruncommand;
            string Autoruncommandlocation;
            DateTime currentTimeStamp = this.dateTimeService.GetDatabaseDateTime();
            object lockObject;
            bool lockTaken;

            Autoruncaption = null;
            Autoruncommand = null;
            Autoruncommandlocation = null;
            Autorunlocationid = 0;
            Autorununiid = 0;

            try
            {
                adapter.SelectCommand = this.db.NewDbCommand("select * from " + Table + " where AssetID = @AssetID", sqlConnection);
                this.db.AddParameterWithValue(adapter.SelectCommand, "@AssetID", myAsset.AssetID);
                adapter.Fill(dataTable);
                (dataTable.Columns["lastchanged"]).AllowDBNull = true;
                tableOfOriginalData = dataTable.Clone();

                managementObjectSearcher = new ManagementObjectSearcher(Querystr);
                managementObjectSearcher.Options.ReturnImmediately = true;
                managementObjectSearcher.Options.Rewindable = false;
                managementObjectSearcher.Options.Timeout = new TimeSpan(0, 15, 0);
                managementObjectSearcher.Scope = myAsset.OmsWMI;

                foreach (ManagementBaseObject managementBaseObject in managementObjectSearcher.Get())
                {
                    managementObject = (ManagementObject)managementBaseObject;
                    dataRow = tableOfOriginalData.NewRow();
                    dataRow["AssetID"] = myAsset.AssetID;
                    // Reset per instance so each entry's key is built only from its own values.
                    Autoruncaption = "";
                    Autoruncommand = "";
                    Autoruncommandlocation = "";

                    foreach (PropertyData propertyData in managementObject.Properties)
                    {
                        if (managementObject[propertyData.Name] is Array)
                        {
                            try
                            {
                                dataRow[propertyData.Name] = Utils.ConvertArray((Array)managementObject[propertyData.Name], ",").Trim();
                            }
                            catch (Exception ex)
                            {
                                Logging.DBG(ex, "Error converting array during get wmi autorun");
                            }
                            continue;
                        }
                        if (propertyData.Name.ToLower().IndexOf("date") != -1)
                        {
                            try
                            {
                                if (managementObject[propertyData.Name] != null)
                                {
                                    dataRow[propertyData.Name] = WmiUtils.WmiDateToDate(managementObject[propertyData.Name].ToString());
                                }
                            }
                            catch (Exception ex)
                            {
                                Logging.DBG(ex, "Error converting date during get wmi autorun");
                            }
                            continue;
                        }
                        if (managementObject[propertyData.Name] == null)
                        {
                            try
                            {
                                dataRow[propertyData.Name] = DBNull.Value;
                            }
                            catch (Exception ex)
                            {
                                Logging.DBG(ex, "Error setting row property during get wmi autorun");
                            }
                            continue;
                        }
                        try
                        {
                            if (managementObject[propertyData.Name] is string)
                            {
                                switch (MyStrings.LCase(propertyData.Name))
                                {
                                    case "caption":
                                    {
                                        try
                                        {
                                            Autoruncaption = ((String)managementObject[propertyData.Name]).Trim();
                                        }
                                        catch
                                        {
                                            Autoruncaption = "";
                                        }
                                        break;
                                    }
                                    case "command":
                                    {
                                        try
                                        {
                                            Autoruncommand = ((String)managementObject[propertyData.Name]).Trim();
                                        }
                                        catch
                                        {
                                            Autoruncommand = "";
                                        }
                                        break;
                                    }
                                    case "location":
                                    {
                                        try
                                        {
                                            Autoruncommandlocation = ((String)managementObject[propertyData.Name]).Trim();
                                        }
                                        catch
                                        {
                                            Autoruncommandlocation = "";
                                        }
                                        break;
                                    }
                                    default:
                                    {
                                        try
                                        {
                                            dataRow[propertyData.Name] = ((String)managementObject[propertyData.Name]).Trim();
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                dataRow[propertyData.Name] = "Error retrieving value";
                                            }
                                            catch
                                            {
                                                dataRow[propertyData.Name] = "";
                                            }
                                        }
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                dataRow[propertyData.Name] = managementObject[propertyData.Name];
                            }
                        }
                        catch (Exception ex)
                        {
                            Logging.DBG(ex, "Error general during get wmi autorun");
                        }
                    }
                    Autoruncommandlocation = Autoruncommandlocation.Replace("\t", "").Trim();
                    Autoruncaption = Autoruncaption.Replace("\t", "").Trim();
                    Autoruncommand = Autoruncommand.Replace("\t", "").Trim();
                    // Monitor.Enter with lockTaken is the expanded form of lock. The finally
                    // releases the monitor only if it was actually taken.
                    lockObject = this.scanConfig.LockAutorunLocTable;
                    lockTaken = false;
                    try
                    {
                        Monitor.Enter(lockObject, ref lockTaken);
                        // Locations are keyed on their lower-cased text alone, so differently
                        // cased locations share one id.
                        Autorunlocationid = Convert.ToInt32(this.scanConfig.AutorunLocTable[Autoruncommandlocation.LCase()]);
                        if (Autorunlocationid == 0)
                        {
                            Autorunlocationid = this.db.GetUniqueKey(sqlConnection, "SELECT LocationID FROM tblautorunloc WHERE Location = @Location", "INSERT INTO [tblautorunloc]([Location]) VALUES (@Location)", this.db.NewDBParameter("@Location", Autoruncommandlocation));
                            this.scanConfig.AutorunLocTable.Add(Autoruncommandlocation.LCase(), Autorunlocationid);
                        }
                    }
                    finally
                    {
                        if (lockTaken)
                        {
                            Monitor.Exit(lockObject);
                        }
                    }

                    dataRow["LocationID"] = Autorunlocationid;
                    lockObject = this.scanConfig.LockAutorunUniTable;
                    lockTaken = false;
                    try
                    {
                        Monitor.Enter(lockObject, ref lockTaken);
                        // Caption and command are keyed together as "caption<TAB>command"
                        // lower-cased, so the same command under another caption gets its own id.
                        Autorununiid = Convert.ToInt32(this.scanConfig.AutorunUniTable[(Autoruncaption + "\t" + Autoruncommand).LCase()]);
                        if (Autorununiid == 0)
                        {
                            // The parameters are added with @Command first; the statements refer
                            // to them by name.
                            Autorununiid = this.db.GetUniqueKey(sqlConnection, "SELECT AutorunUNI FROM tblautorununi WHERE Caption = @Caption AND [Command] = @Command", "INSERT INTO tblautorununi(Caption, [Command]) VALUES (@Caption, @Command)", this.db.NewDBParameter("@Command", Autoruncommand), this.db.NewDBParameter("@Caption", Autoruncaption));
                            this.scanConfig.AutorunUniTable.Add((Autoruncaption + "\t" + Autoruncommand).LCase(), Autorununiid);
                        }
                    }
                    finally
                    {
                        if (lockTaken)
                        {
                            Monitor.Exit(lockObject);
                        }
                    }

                    dataRow["AutorunUNI"] = Autorununiid;
                    tableOfOriginalData.Rows.Add(dataRow);
                    dataRow = null;
                    if (managementObject != null)
                    {
                        managementObject.Dispose();
                        managementObject = null;
                    }
                }

                AssetDataWriter.MergeChanges(section, dataTable, tableOfOriginalData, Table, myAsset, sqlConnection);
                TableUpdater.UpdateTable(adapter, "WMI" + section, dataTable, sqlConnection);
            }
            catch (Exception ex)
            {
                this.scanningBase.HandleConnectionError(ex, myAsset, section, sqlConnection);
            }

            myAsset.UpdateLastScan(section, currentTimeStamp, sqlConnection, this.db);

            dataTable.Dispose();
            tableOfOriginalData.Dispose();
            adapter.Dispose();
            managementObjectSearcher?.Dispose();
            managementObject?.Dispose();
        }

        /// <summary>
        /// Turns the caption and four boot directory paths into a bootconfigurationuniID keyed on a
        /// SHA-1 hash of the five values. The row keeps that id and any other columns.
        /// </summary>
        public void GetWMIBootConfiguration(string Querystr, string Table, global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            ManagementObject managementObject = null;
            ManagementObjectSearcher managementObjectSearcher = null;
            DataTable dataTable = new DataTable();
            DataTable tableOfOriginalData = new DataTable();
            int ConfigurationUniqueID;
            DbDataAdapter adapter = this.db.NewDbDataAdapter();
            DataRow dataRow = null;
            string Bootconfigurationcaption;
            string Bootconfigurationbootdirectory;
            string Bootconfigurationscratchdirectory;
            string Bootconfigurationconfigurationpath;
            string Bootconfigurationtempdirectory;
            DateTime currentTimeStamp = this.dateTimeService.GetDatabaseDateTime();
            // A fresh hasher per call keeps the method free of shared hashing state.
            Sha1Hasher _hasher = new Sha1Hasher();
            string dataHash;

            Bootconfigurationcaption = null;
            Bootconfigurationbootdirectory = null;
            Bootconfigurationscratchdirectory = null;
            Bootconfigurationconfigurationpath = null;
            Bootconfigurationtempdirectory = null;
            dataHash = "";
            ConfigurationUniqueID = 0;

            try
            {
                adapter.SelectCommand = this.db.NewDbCommand("select * from " + Table + " where AssetID = @AssetID", sqlConnection);
                this.db.AddParameterWithValue(adapter.SelectCommand, "@AssetID", myAsset.AssetID);
                adapter.Fill(dataTable);
                (dataTable.Columns["lastchanged"]).AllowDBNull = true;
                tableOfOriginalData = dataTable.Clone();

                managementObjectSearcher = new ManagementObjectSearcher(Querystr);
                managementObjectSearcher.Options.ReturnImmediately = true;
                managementObjectSearcher.Options.Rewindable = false;
                managementObjectSearcher.Options.Timeout = new TimeSpan(0, 15, 0);
                managementObjectSearcher.Scope = myAsset.OmsWMI;

                foreach (ManagementBaseObject managementBaseObject in managementObjectSearcher.Get())
                {
                    managementObject = (ManagementObject)managementBaseObject;
                    dataRow = tableOfOriginalData.NewRow();
                    dataRow["AssetID"] = myAsset.AssetID;
                    Bootconfigurationcaption = "";
                    Bootconfigurationbootdirectory = "";
                    Bootconfigurationscratchdirectory = "";
                    Bootconfigurationconfigurationpath = "";
                    Bootconfigurationtempdirectory = "";

                    foreach (PropertyData propertyData in managementObject.Properties)
                    {
                        if (managementObject[propertyData.Name] is Array)
                        {
                            try
                            {
                                dataRow[propertyData.Name] = Utils.ConvertArray((Array)managementObject[propertyData.Name], ",").Trim();
                            }
                            catch (Exception ex)
                            {
                                Logging.DBG(ex, "Error converting array during get wmi boot configuration");
                            }
                            continue;
                        }
                        if (propertyData.Name.ToLower().IndexOf("date") != -1)
                        {
                            try
                            {
                                if (managementObject[propertyData.Name] != null)
                                {
                                    dataRow[propertyData.Name] = WmiUtils.WmiDateToDate(managementObject[propertyData.Name].ToString());
                                }
                            }
                            catch (Exception ex)
                            {
                                Logging.DBG(ex, "Error converting date during get wmi boot configuration");
                            }
                            continue;
                        }
                        try
                        {
                            if (managementObject[propertyData.Name] is string)
                            {
                                switch (MyStrings.LCase(propertyData.Name))
                                {
                                    case "caption":
                                    {
                                        try
                                        {
                                            Bootconfigurationcaption = ((String)managementObject[propertyData.Name]).Trim();
                                        }
                                        catch
                                        {
                                            Bootconfigurationcaption = "";
                                        }
                                        break;
                                    }
                                    case "bootdirectory":
                                    {
                                        try
                                        {
                                            Bootconfigurationbootdirectory = ((String)managementObject[propertyData.Name]).Trim();
                                        }
                                        catch
                                        {
                                            Bootconfigurationbootdirectory = "";
                                        }
                                        break;
                                    }
                                    case "scratchdirectory":
                                    {
                                        try
                                        {
                                            Bootconfigurationscratchdirectory = ((String)managementObject[propertyData.Name]).Trim();
                                        }
                                        catch
                                        {
                                            Bootconfigurationscratchdirectory = "";
                                        }
                                        break;
                                    }
                                    case "tempdirectory":
                                    {
                                        try
                                        {
                                            Bootconfigurationtempdirectory = ((String)managementObject[propertyData.Name]).Trim();
                                        }
                                        catch
                                        {
                                            Bootconfigurationtempdirectory = "";
                                        }
                                        break;
                                    }
                                    case "configurationpath":
                                    {
                                        try
                                        {
                                            Bootconfigurationconfigurationpath = ((String)managementObject[propertyData.Name]).Trim();
                                        }
                                        catch
                                        {
                                            Bootconfigurationconfigurationpath = "";
                                        }
                                        break;
                                    }
                                    default:
                                    {
                                        try
                                        {
                                            dataRow[propertyData.Name] = ((String)managementObject[propertyData.Name]).Trim();
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                dataRow[propertyData.Name] = "Error retrieving value";
                                            }
                                            catch
                                            {
                                                dataRow[propertyData.Name] = "";
                                            }
                                        }
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // For non-string values, a null in any of the five text fields
                                // becomes "", so the hash below never sees null. Other nulls
                                // become DBNull.
                                switch (MyStrings.LCase(propertyData.Name))
                                {
                                    case "caption":
                                    {
                                        if (managementObject[propertyData.Name] == null)
                                        {
                                            Bootconfigurationcaption = "";
                                        }
                                        break;
                                    }
                                    case "bootdirectory":
                                    {
                                        if (managementObject[propertyData.Name] == null)
                                        {
                                            Bootconfigurationbootdirectory = "";
                                        }
                                        break;
                                    }
                                    case "scratchdirectory":
                                    {
                                        if (managementObject[propertyData.Name] == null)
                                        {
                                            Bootconfigurationscratchdirectory = "";
                                        }
                                        break;
                                    }
                                    case "tempdirectory":
                                    {
                                        if (managementObject[propertyData.Name] == null)
                                        {
                                            Bootconfigurationtempdirectory = "";
                                        }
                                        break;
                                    }
                                    case "configurationpath":
                                    {
                                        if (managementObject[propertyData.Name] == null)
                                        {
                                            Bootconfigurationconfigurationpath = "";
                                        }
                                        break;
                                    }
                                    default:
                                    {
                                        if (managementObject[propertyData.Name] == null)
                                        {
                                            dataRow[propertyData.Name] = DBNull.Value;
                                        }
                                        else
                                        {
                                            dataRow[propertyData.Name] = managementObject[propertyData.Name];
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Logging.DBG(ex, "Error general during get wmi boot configuration");
                        }
                    }
                    // Tabs are stripped before hashing, so values differing only by tabs map to
                    // one id.
                    Bootconfigurationbootdirectory = Bootconfigurationbootdirectory.Replace("\t", "").Trim();
                    Bootconfigurationcaption = Bootconfigurationcaption.Replace("\t", "").Trim();
                    Bootconfigurationconfigurationpath = Bootconfigurationconfigurationpath.Replace("\t", "").Trim();
                    Bootconfigurationscratchdirectory = Bootconfigurationscratchdirectory.Replace("\t", "").Trim();
                    Bootconfigurationtempdirectory = Bootconfigurationtempdirectory.Replace("\t", "").Trim();
                    // The hash covers the five values in a fixed order, joined by tabs and
                    // lower-cased, so values differing only in case share an id.
                    dataHash = _hasher.GetSHA1((Bootconfigurationbootdirectory + "\t" + Bootconfigurationcaption + "\t" + Bootconfigurationconfigurationpath + "\t" + Bootconfigurationscratchdirectory + "\t" + Bootconfigurationtempdirectory).LCase());
                    lock (this.scanConfig.LockBootConfigurationUniTable)
                    {
                        // Looked up under the lock, so a missing hash is inserted once even when
                        // several assets scan at the same time.
                        ConfigurationUniqueID = Convert.ToInt32(this.scanConfig.BootConfigurationUniTable[dataHash]);
                        if (ConfigurationUniqueID == 0)
                        {
                            ConfigurationUniqueID = this.db.GetUniqueKey(sqlConnection, "SELECT bootconfigurationuniID FROM tblbootconfigurationuni WHERE hash = @hash", "INSERT INTO [tblbootconfigurationuni]([hash],BootDirectory,[Caption],ConfigurationPath,ScratchDirectory,TempDirectory) VALUES (@hash,@BootDirectory,@Caption,@ConfigurationPath,@ScratchDirectory,@TempDirectory)", this.db.NewDBParameter("@hash", dataHash), this.db.NewDBParameter("@BootDirectory", Bootconfigurationbootdirectory), this.db.NewDBParameter("@Caption", Bootconfigurationcaption), this.db.NewDBParameter("@ConfigurationPath", Bootconfigurationconfigurationpath), this.db.NewDBParameter("@ScratchDirectory", Bootconfigurationscratchdirectory), this.db.NewDBParameter("@TempDirectory", Bootconfigurationtempdirectory));
                            this.scanConfig.BootConfigurationUniTable.Add(dataHash, ConfigurationUniqueID);
                        }
                    }

                    dataRow["bootconfigurationuniID"] = ConfigurationUniqueID;
                    tableOfOriginalData.Rows.Add(dataRow);
                    dataRow = null;

                    if (managementObject != null)
                    {
                        managementObject.Dispose();
                        managementObject = null;
                    }
                }
                AssetDataWriter.MergeChanges(section, dataTable, tableOfOriginalData, Table, myAsset, sqlConnection);
                TableUpdater.UpdateTable(adapter, "WMI" + section, dataTable, sqlConnection);
            }
            catch (Exception ex)
            {
                this.scanningBase.HandleConnectionError(ex, myAsset, section, sqlConnection);
            }

            myAsset.UpdateLastScan(section, currentTimeStamp, sqlConnection, this.db);

            dataTable.Dispose();
            tableOfOriginalData.Dispose();
            adapter.Dispose();
            managementObjectSearcher?.Dispose();
            managementObject?.Dispose();
        }

        /// <summary>
        /// Stores one row per service, with Caption, Name, Pathname and Startname replaced by a
        /// shared ServiceuniqueID and State and Startmode turned into small integer ids.
        /// </summary>
        public void GetWMIServices(string Querystr, string Table, global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            DataRow dataRow;
            ManagementObject managementObject = null;
            string propertyName;
            ManagementObjectSearcher managementObjectSearcher = null;
            string servicesName = null;
            string servicesCaption;
            string servicesPathname;
            string servicesStartName;
            DataTable dataTable = new DataTable();
            DataTable tableOfOriginalData = new DataTable();
            int ServiceuniqueID;
            DbDataAdapter adapter = this.db.NewDbDataAdapter();
            DateTime currentTimeStamp = this.dateTimeService.GetDatabaseDateTime();
            Sha1Hasher hasher = new Sha1Hasher();
            string dataHash;

            servicesCaption = null;
            servicesPathname = null;
            servicesStartName = null;
            ServiceuniqueID = 0;

            try
            {
                adapter.SelectCommand = this.db.NewDbCommand("select * from " + Table + " where AssetID = @AssetID", sqlConnection);
                this.db.AddParameterWithValue(adapter.SelectCommand, "@AssetID", myAsset.AssetID);
                adapter.Fill(dataTable);
                (dataTable.Columns["lastchanged"]).AllowDBNull = true;
                tableOfOriginalData = dataTable.Clone();

                managementObjectSearcher = new ManagementObjectSearcher(Querystr);
                managementObjectSearcher.Options.ReturnImmediately = true;
                managementObjectSearcher.Options.Rewindable = false;
                managementObjectSearcher.Options.Timeout = new TimeSpan(0, 15, 0);
                managementObjectSearcher.Scope = myAsset.OmsWMI;

                foreach (ManagementBaseObject managementBaseObject in managementObjectSearcher.Get())
                {
                    managementObject = (ManagementObject)managementBaseObject;
                    dataRow = tableOfOriginalData.NewRow();
                    dataRow["AssetID"] = myAsset.AssetID;
                    // The four text fields are reset per service, so a missing property hashes as
                    // "" and not as the previous service's value.
                    servicesCaption = "";
                    servicesName = "";
                    servicesPathname = "";
                    servicesStartName = "";
                    foreach (PropertyData propertyData in managementObject.Properties)
                    {
                        if (managementObject[propertyData.Name] is Array)
                        {
                            try
                            {
                                dataRow[propertyData.Name] = Utils.ConvertArray((Array)managementObject[propertyData.Name], ",").Trim();
                            }
                            catch (Exception ex)
                            {
                                Logging.DBG(ex, "Error converting array during get wmi services");
                            }
                            continue;
                        }
                        if (MyStrings.InStr(MyStrings.LCase(propertyData.Name), "date") != -1)
                        {
                            try
                            {
                                if (managementObject[propertyData.Name] != null)
                                {
                                    dataRow[propertyData.Name] = WmiUtils.WmiDateToDate(managementObject[propertyData.Name].ToString());
                                }
                            }
                            catch (Exception ex)
                            {
                                Logging.DBG(ex, "Error converting date during get wmi services");
                            }
                            continue;
                        }
                        try
                        {
                            if (managementObject[propertyData.Name] is string)
                            {
                                propertyName = MyStrings.LCase(propertyData.Name);
                                switch (propertyName)
                                {
                                    case "caption":
                                    {
                                        try
                                        {
                                            servicesCaption = ((String)managementObject[propertyData.Name]).Trim();
                                        }
                                        catch
                                        {
                                            servicesCaption = "";
                                        }
                                        break;
                                    }
                                    case "name":
                                    {
                                        try
                                        {
                                            servicesName = ((String)managementObject[propertyData.Name]).Trim();
                                        }
                                        catch
                                        {
                                            servicesName = "";
                                        }
                                        break;
                                    }
                                    case "pathname":
                                    {
                                        try
                                        {
                                            servicesPathname = ((String)managementObject[propertyData.Name]).Trim();
                                        }
                                        catch
                                        {
                                            servicesPathname = "";
                                        }
                                        break;
                                    }
                                    case "startname":
                                    {
                                        try
                                        {
                                            servicesStartName = ((String)managementObject[propertyData.Name]).Trim();
                                        }
                                        catch
                                        {
                                            servicesStartName = "";
                                        }
                                        break;
                                    }
                                    case "started":
                                    {
                                        try
                                        {
                                            // Started is parsed as a boolean first, then as a
                                            // number where anything above 0 counts as true, and
                                            // false otherwise.
                                            dataRow["started"] = Boolean.Parse(managementObject[propertyData.Name].ToString());
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                dataRow["started"] = (int.Parse(managementObject[propertyData.Name].ToString()) > 0);
                                            }
                                            catch
                                            {
                                                dataRow["started"] = false;
                                            }
                                        }
                                        break;
                                    }
                                    case "state":
                                    {
                                        // State maps to stateid: stopped 1, start pending 2, stop
                                        // pending 3, running 4, continue pending 5, pause pending
                                        // 6, paused 7, anything else 8.
                                        switch (((String)managementObject[propertyData.Name]).Trim().ToLowerInvariant())
                                        {
                                            case "stopped":
                                                dataRow["stateid"] = 1;
                                                break;
                                            case "start pending":
                                                dataRow["stateid"] = 2;
                                                break;
                                            case "stop pending":
                                                dataRow["stateid"] = 3;
                                                break;
                                            case "running":
                                                dataRow["stateid"] = 4;
                                                break;
                                            case "continue pending":
                                                dataRow["stateid"] = 5;
                                                break;
                                            case "pause pending":
                                                dataRow["stateid"] = 6;
                                                break;
                                            case "paused":
                                                dataRow["stateid"] = 7;
                                                break;
                                            case "unknown":
                                                dataRow["stateid"] = 8;
                                                break;
                                            default:
                                                dataRow["stateid"] = 8;
                                                break;
                                        }
                                        break;
                                    }
                                    case "startmode":
                                    {
                                        // Startmode maps to startid: boot 1, system 2, auto 3,
                                        // manual 4, disabled 5, anything else 6.
                                        switch (((String)managementObject[propertyData.Name]).Trim().ToLowerInvariant())
                                        {
                                            case "boot":
                                                dataRow["startid"] = 1;
                                                break;
                                            case "system":
                                                dataRow["startid"] = 2;
                                                break;
                                            case "auto":
                                                dataRow["startid"] = 3;
                                                break;
                                            case "manual":
                                                dataRow["startid"] = 4;
                                                break;
                                            case "disabled":
                                                dataRow["startid"] = 5;
                                                break;
                                            case "unknown":
                                                dataRow["startid"] = 6;
                                                break;
                                            default:
                                                dataRow["startid"] = 6;
                                                break;
                                        }
                                        break;
                                    }
                                    default:
                                    {
                                        try
                                        {
                                            dataRow[propertyData.Name] = ((String)managementObject[propertyData.Name]).Trim();
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                dataRow[propertyData.Name] = "Error retrieving value";
                                            }
                                            catch
                                            {
                                                dataRow[propertyData.Name] = "";
                                            }
                                        }
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // For non-string values, nulls in the text fields become "", while
                                // a null State or Startmode gets the fallback ids 8 and 6.
                                propertyName = MyStrings.LCase(propertyData.Name);
                                switch (propertyName)
                                {
                                    case "caption":
                                    {
                                        if (managementObject[propertyData.Name] == null)
                                        {
                                            servicesCaption = "";
                                        }
                                        break;
                                    }
                                    case "name":
                                    {
                                        if (managementObject[propertyData.Name] == null)
                                        {
                                            servicesName = "";
                                        }
                                        break;
                                    }
                                    case "pathname":
                                    {
                                        if (managementObject[propertyData.Name] == null)
                                        {
                                            servicesPathname = "";
                                        }
                                        break;
                                    }
                                    case "startname":
                                    {
                                        if (managementObject[propertyData.Name] == null)
                                        {
                                            servicesStartName = "";
                                        }
                                        break;
                                    }
                                    case "state":
                                    {
                                        if (managementObject[propertyData.Name] == null)
                                        {
                                            dataRow["stateid"] = 8;
                                        }
                                        break;
                                    }
                                    case "startmode":
                                    {
                                        if (managementObject[propertyData.Name] == null)
                                        {
                                            dataRow["startid"] = 6;
                                        }
                                        break;
                                    }
                                    case "started":
                                    {
                                        try
                                        {
                                            // A non-string Started is normally a boolean, and its
                                            // text parses the same way as in the string branch.
                                            dataRow["started"] = Boolean.Parse(managementObject[propertyData.Name].ToString());
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                dataRow["started"] = (int.Parse(managementObject[propertyData.Name].ToString()) > 0);
                                            }
                                            catch
                                            {
                                                dataRow["started"] = false;
                                            }
                                        }
                                        break;
                                    }
                                    default:
                                    {
                                        if (managementObject[propertyData.Name] == null)
                                        {
                                            dataRow[propertyData.Name] = DBNull.Value;
                                        }
                                        else
                                        {
                                            dataRow[propertyData.Name] = managementObject[propertyData.Name];
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A property that fails is logged against the asset and the service
                            // keeps its other values.
                            Logging.DBG(myAsset, ex);
                        }
                    }
                    if (dataRow["Started"] == null) dataRow["Started"] = false;
                    servicesCaption = servicesCaption.Replace("\t", "").Trim();
                    servicesName = servicesName.Replace("\t", "").Trim();
                    // Pathname is cut to 1000 characters before hashing, so the hash matches what
                    // tblservicesuni stores.
                    servicesPathname = servicesPathname.Replace("\t", "").Trim().Left(1000);
                    servicesStartName = servicesStartName.Replace("\t", "").Trim();
                    lock (this.scanConfig.LockServiceUniTable)
                    {
                        // The key is a SHA-1 of the four values, joined by tabs and lower-cased.
                        dataHash = hasher.GetSHA1((servicesCaption + "\t" + servicesName + "\t" + servicesPathname + "\t" + servicesStartName).LCase());
                        ServiceuniqueID = Convert.ToInt32(this.scanConfig.ServiceUniTable[dataHash]);
                        if (ServiceuniqueID == 0)
                        {
                            ServiceuniqueID = this.db.GetUniqueKey(sqlConnection, "SELECT ServiceuniqueID FROM tblservicesuni WHERE hash=@hash", "INSERT INTO [tblservicesuni]([hash],[Caption], [Name], [Pathname], [startname]) VALUES  (@hash, @Caption, @Name, @Pathname, @Startname)",
                                this.db.NewDBParameter("@hash", dataHash),
                                this.db.NewDBParameter("@Caption", servicesCaption),
                                this.db.NewDBParameter("@Name", servicesName),
                                this.db.NewDBParameter("@Pathname", servicesPathname.Left(1000)),
                                this.db.NewDBParameter("@Startname", servicesStartName));
                            this.scanConfig.ServiceUniTable.Add(dataHash, ServiceuniqueID);
                        }
                    }

                    // Only the id links the row to its text, so services with identical text
                    // across assets share one tblservicesuni entry.
                    dataRow["ServiceuniqueID"] = ServiceuniqueID;
                    tableOfOriginalData.Rows.Add(dataRow);
                    dataRow = null;
                    if (managementObject != null)
                    {
                        managementObject.Dispose();
                        managementObject = null;
                    }
                }
                AssetDataWriter.MergeChanges(section, dataTable, tableOfOriginalData, Table, myAsset, sqlConnection);
                TableUpdater.UpdateTable(adapter, "WMI" + section, dataTable, sqlConnection);
            }
            catch (Exception ex)
            {
                this.scanningBase.HandleConnectionError(ex, myAsset, section, sqlConnection);
            }

            myAsset.UpdateLastScan(section, currentTimeStamp, sqlConnection, this.db);

            dataTable.Dispose();
            tableOfOriginalData.Dispose();
            adapter.Dispose();
            managementObjectSearcher?.Dispose();
            managementObject?.Dispose();
        }

        /// <summary>
        /// Stores one row per installed update. The installer name maps to its own id, and the
        /// description, comments, hotfix id and service pack map together to a QFEID through a
        /// SHA-1 hash.
        /// </summary>
        public void GetWMIQuickfix(string Querystr, string Table, global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            ManagementObject managementObject = null;
            ManagementObjectSearcher managementObjectSearcher = null;
            DataTable dataTable = new DataTable();
            DataTable tableOfOriginalData = new DataTable();
            string Quickfixdescription = null;
            string Quickfixfixcomments = null;
            string Quickfixhotfixid = null;
            string Quickfixservicepackineffect = null;
            int QFEID;
            int QFEinstalledbyID;
            DbDataAdapter adapter = this.db.NewDbDataAdapter();
            DataRow dataRow = null;
            object lockObject;
            bool lockTaken;
            string Quickfixinstalledby;
            string dataHash;
            DateTime currentTimeStamp = this.dateTimeService.GetDatabaseDateTime();

            Quickfixdescription = null;
            Quickfixfixcomments = null;
            Quickfixhotfixid = null;
            Quickfixservicepackineffect = null;
            QFEID = 0;
            QFEinstalledbyID = 0;
            Sha1Hasher hasher = new Sha1Hasher();
            try
            {
                adapter.SelectCommand = this.db.NewDbCommand("select * from " + Table + " where AssetID = @AssetID", sqlConnection);
                this.db.AddParameterWithValue(adapter.SelectCommand, "@AssetID", myAsset.AssetID);
                adapter.Fill(dataTable);
                (dataTable.Columns["lastchanged"]).AllowDBNull = true;
                tableOfOriginalData = dataTable.Clone();

                managementObjectSearcher = new ManagementObjectSearcher(Querystr);
                managementObjectSearcher.Options.ReturnImmediately = true;
                managementObjectSearcher.Options.Rewindable = false;
                managementObjectSearcher.Options.Timeout = new TimeSpan(0, 15, 0);
                managementObjectSearcher.Scope = myAsset.OmsWMI;

                foreach (ManagementBaseObject managementBaseObject in managementObjectSearcher.Get())
                {
                    managementObject = (ManagementObject)managementBaseObject;
                    dataRow = tableOfOriginalData.NewRow();
                    dataRow["AssetID"] = myAsset.AssetID;
                    // Reset per update, so a missing field hashes as "" and not as the previous
                    // update's value.
                    Quickfixinstalledby = "";
                    Quickfixdescription = "";
                    Quickfixfixcomments = "";
                    Quickfixhotfixid = "";
                    Quickfixservicepackineffect = "";

                    foreach (PropertyData propertyData in managementObject.Properties)
                    {
                        if (managementObject[propertyData.Name] is Array)
                        {
                            try
                            {
                                dataRow[propertyData.Name] = Utils.ConvertArray((Array)managementObject[propertyData.Name], ",").Trim();
                            }
                            catch (Exception ex)
                            {
                                Logging.DBG(ex, "Error converting array during get wmi quickfix");
                            }
                            continue;
                        }
                        if (MyStrings.InStr(MyStrings.LCase(propertyData.Name), "date") != -1)
                        {
                            try
                            {
                                if (managementObject[propertyData.Name] != null)
                                {
                                    dataRow[propertyData.Name] = WmiUtils.WmiDateToDate(managementObject[propertyData.Name].ToString());
                                }
                            }
                            catch (Exception ex)
                            {
                                Logging.DBG(ex, "Error converting date during get wmi quickfix");
                            }
                            continue;
                        }
                        // Nulls are stored as "" here rather than DBNull.
                        if (managementObject[propertyData.Name] == null)
                        {
                            try
                            {
                                dataRow[propertyData.Name] = "";
                            }
                            catch (Exception ex)
                            {
                                Logging.DBG(ex, "Error general during get wmi quickfix");
                            }
                            continue;
                        }
                        try
                        {
                            if (managementObject[propertyData.Name] is string)
                            {
                                switch (MyStrings.LCase(propertyData.Name))
                                {
                                    case "installedby":
                                    {
                                        try
                                        {
                                            Quickfixinstalledby = ((String)managementObject[propertyData.Name]).Trim();
                                        }
                                        catch
                                        {
                                            Quickfixinstalledby = "";
                                        }
                                        break;
                                    }
                                    case "installedon":
                                    {
                                        // InstalledOn becomes a date string through
                                        // GetDateFromFileTime; a value it cannot read gives "".
                                        dataRow[propertyData.Name] = GetDateFromFileTime(((String)managementObject[propertyData.Name]).Trim());
                                        break;
                                    }
                                    case "description":
                                    {
                                        try
                                        {
                                            Quickfixdescription = ((String)managementObject[propertyData.Name]).Trim();
                                        }
                                        catch
                                        {
                                            Quickfixdescription = "";
                                        }
                                        break;
                                    }
                                    case "fixcomments":
                                    {
                                        try
                                        {
                                            Quickfixfixcomments = ((String)managementObject[propertyData.Name]).Trim();
                                        }
                                        catch
                                        {
                                            Quickfixfixcomments = "";
                                        }
                                        break;
                                    }
                                    case "hotfixid":
                                    {
                                        try
                                        {
                                            Quickfixhotfixid = ((String)managementObject[propertyData.Name]).Trim();
                                        }
                                        catch
                                        {
                                            Quickfixhotfixid = "";
                                        }
                                        break;
                                    }
                                    case "servicepackineffect":
                                    {
                                        try
                                        {
                                            Quickfixservicepackineffect = ((String)managementObject[propertyData.Name]).Trim();
                                        }
                                        catch
                                        {
                                            Quickfixservicepackineffect = "";
                                        }
                                        break;
                                    }
                                    default:
                                    {
                                        try
                                        {
                                            dataRow[propertyData.Name] = ((String)managementObject[propertyData.Name]).Trim();
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                dataRow[propertyData.Name] = "Error retrieving value";
                                            }
                                            catch
                                            {
                                                dataRow[propertyData.Name] = "";
                                            }
                                        }
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                dataRow[propertyData.Name] = managementObject[propertyData.Name];
                            }
                        }
                        catch
                        {
                        }
                    }
                    // Tabs are stripped before the values are used as keys, matching the forms
                    // stored in the id tables.
                    Quickfixinstalledby = Quickfixinstalledby.Replace("\t", "").Trim();
                    Quickfixdescription = Quickfixdescription.Replace("\t", "").Trim();
                    Quickfixfixcomments = Quickfixfixcomments.Replace("\t", "").Trim();
                    Quickfixhotfixid = Quickfixhotfixid.Replace("\t", "").Trim();
                    Quickfixservicepackineffect = Quickfixservicepackineffect.Replace("\t", "").Trim();
                    lockObject = this.scanConfig.LockQFEinstalledByTable;
                    lockTaken = false;
                    try
                    {
                        Monitor.Enter(lockObject, ref lockTaken);
                        // The installer name is keyed on its lower-cased text alone.
                        QFEinstalledbyID = Convert.ToInt32(this.scanConfig.QFEinstalledByTable[Quickfixinstalledby.LCase()]);
                        if (QFEinstalledbyID == 0)
                        {
                            QFEinstalledbyID = this.db.GetUniqueKey(sqlConnection, "SELECT installedbyID FROM tblQuickFixEngineeringInstalledBy WHERE installedby = @installedby", "INSERT INTO tblQuickFixEngineeringInstalledBy(installedby) VALUES (@installedby)", this.db.NewDBParameter("@installedby", Quickfixinstalledby));
                            this.scanConfig.QFEinstalledByTable.Add(Quickfixinstalledby.LCase(), QFEinstalledbyID);
                        }
                    }
                    finally
                    {
                        if (lockTaken)
                        {
                            Monitor.Exit(lockObject);
                        }
                    }

                    dataRow["InstalledbyID"] = QFEinstalledbyID;
                    // The hash covers description, comments, hotfix id and service pack in that
                    // order, joined by tabs and lower-cased.
                    dataHash = hasher.GetSHA1((Quickfixdescription + "\t" + Quickfixfixcomments + "\t" + Quickfixhotfixid + "\t" + Quickfixservicepackineffect).LCase());
                    lockObject = this.scanConfig.LockQFEtable;
                    lockTaken = false;
                    try
                    {
                        Monitor.Enter(lockObject, ref lockTaken);
                        QFEID = Convert.ToInt32(this.scanConfig.QFEtable[dataHash]);
                        if (QFEID == 0)
                        {
                            // The insert text starts with a space, which SQL ignores.
                            QFEID = this.db.GetUniqueKey(sqlConnection, "SELECT QFEID FROM tblQuickFixEngineeringUni WHERE [hash] = @hash", " INSERT INTO tblQuickFixEngineeringUni([hash], [Description], FixComments, HotFixID, ServicePackInEffect) VALUES (@hash, @Description, @FixComments, @HotFixID, @ServicePackInEffect)",
                                this.db.NewDBParameter("@hash", dataHash),
                                this.db.NewDBParameter("@Description", Quickfixdescription),
                                this.db.NewDBParameter("@FixComments", Quickfixfixcomments),
                                this.db.NewDBParameter("@HotFixID", Quickfixhotfixid),
                                this.db.NewDBParameter("@ServicePackInEffect", Quickfixservicepackineffect));
                            this.scanConfig.QFEtable.Add(dataHash, QFEID);
                        }
                    }
                    finally
                    {
                        if (lockTaken)
                        {
                            Monitor.Exit(lockObject);
                        }
                    }

                    dataRow["QFEID"] = QFEID;
                    tableOfOriginalData.Rows.Add(dataRow);
                    dataRow = null;
                    if (managementObject != null)
                    {
                        managementObject.Dispose();
                        managementObject = null;
                    }
                }
                AssetDataWriter.MergeChanges(section, dataTable, tableOfOriginalData, Table, myAsset, sqlConnection);
                TableUpdater.UpdateTable(adapter, "WMI" + section, dataTable, sqlConnection);
            }
            catch (Exception ex)
            {
                this.scanningBase.HandleConnectionError(ex, myAsset, section, sqlConnection);
            }

            myAsset.UpdateLastScan(section, currentTimeStamp, sqlConnection, this.db);

            dataTable.Dispose();
            tableOfOriginalData.Dispose();
            adapter.Dispose();
            managementObjectSearcher?.Dispose();
            managementObject?.Dispose();
        }

        /// <summary>
        /// Parses a WMI time of the form yyyyMMddHHmmss.ffffff followed by a sign and three digits,
        /// then shifts it from the string's minute offset to computerOffset.
        /// </summary>
        public DateTime WMIDateToDateEventlog(string s, int computerOffset)
        {
            int MinuteOffset;
            int year = 0;
            int month = 0;
            int day = 0;
            int hour = 0;
            int minutes = 0;
            int seconds = 0;
            MinuteOffset = 0;

            // An asterisk marks an unspecified field in WMI time text; turning it into '0' lets
            // the parse go through.
            s = s.Replace('*', '0');

            try
            {
                year = int.Parse(s.Left(4));
                month = int.Parse(s.Substring(4, 2));
                day = int.Parse(s.Substring(6, 2));
                hour = int.Parse(s.Substring(8, 2));
                minutes = int.Parse(s.Substring(10, 2));
                seconds = int.Parse(s.Substring(12, 2));
                // Characters 21 to 24 hold the sign and three digits of the offset, so "+060"
                // gives 60.
                MinuteOffset = int.Parse(s.Substring(21, 4));
            }
            catch (Exception ex)
            {
                Logging.DBG(ex, "Error converting wmidate to date eventlog");
            }
            // A parse failure leaves the later fields at 0, and a month or day of 0 makes this
            // constructor throw to the caller.
            DateTime result = new DateTime(year, month, day, hour, minutes, seconds);

            // Example: offset +060 in the string and computerOffset 0 move the result back 60
            // minutes.
            if (computerOffset != MinuteOffset)
            {
                result = result.AddMinutes((computerOffset - MinuteOffset));
            }

            return result;
        }

        /// <summary>
        /// Probes whether a WQL query runs on a scope. Any exception, such as an unknown property
        /// or an unreachable host, gives false.
        /// </summary>
        public static bool WMIQueryValid(string querystr, ManagementScope scope)
        {
            bool result;
            try
            {
                ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher(querystr);
                managementObjectSearcher.Options.ReturnImmediately = true;
                managementObjectSearcher.Options.Rewindable = false;
                managementObjectSearcher.Options.Timeout = new TimeSpan(0, 15, 0);
                managementObjectSearcher.Scope = scope;
                using (managementObjectSearcher)
                {
                    using (ManagementObjectCollection managementObjectCollection = managementObjectSearcher.Get())
                    {
                        // Reading Count walks the results, which forces the query to run, so an
                        // invalid property or class surfaces here rather than later.
                        _ = managementObjectCollection.Count;
                    }
                }
                result = true;
            }

            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        public static string DateToWmiDateEventlog(DateTime localTime, string offset)
        {
            // Microseconds are always written as zero.
            string wmiDate = localTime.ToString("yyyyMMddHHmmss") + ".000000";
            int offsetMinutes;
            // A blank or non-numeric offset counts as 0 and gives "+000".
            if (string.IsNullOrWhiteSpace(offset) || !int.TryParse(offset, out offsetMinutes))
            {
                offsetMinutes = 0;
            }
            // Negative values carry their own minus sign from ToString, so only non-negative ones
            // need "+". "60" gives a suffix of "+060" and "-300" gives "-300".
            if (offsetMinutes >= 0)
            {
                wmiDate += "+";
            }
            wmiDate += offsetMinutes.ToString("D3");
            return wmiDate;
        }

        public void LSSQLServer(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }

            var dateTime = this.dateTimeService.GetDatabaseDateTime();

            using (var ctx = new DatabaseContext(sqlConnection))
            {
                // The license's SQL Server permission is passed to the manager. The cast requires
                // the license object to implement ISqlServerScanningPermission.
                this.sqlServerManager.ScanSqlServersOfAsset(myAsset.AssetIdNumeric, ((ISqlServerScanningPermission)this.scanConfig.LicenseCache.License).IsSqlServerScanningAllowed(), myAsset.OmsWMI, myAsset.Options, ctx);
            }

            // Runs after the context is disposed. An exception from the manager skips it, since
            // nothing here catches.
            myAsset.UpdateLastScan(section, dateTime, sqlConnection, this.db);
        }

        public void LSWindowsCluster(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection connection)
        {
            if (!myAsset.OkToScan(section))
            {
                return;
            }
            var dateTime = this.dateTimeService.GetDatabaseDateTime();

            using (var ctx = new DatabaseContext(connection))
            {
                // Passes the cluster permission, the asset's Domain and a null WindowsCluster to
                // the manager.
                this.windowsClusterNodeManager.ScanAndSaveWindowsClusterNodeOfAsset(myAsset.AssetIdNumeric, ((IWindowsClusterScanningPermission)this.scanConfig.LicenseCache.License).IsWindowsClusterScanningAllowed(), myAsset.Domain, myAsset.OmsWMI, myAsset.Options, (WindowsCluster)null, ctx);
            }

            // Update last scan
            myAsset.UpdateLastScan(section, dateTime, connection, this.db);
        }

        /// <summary>
        /// Turns the comma-separated Data of an event 6008 into a DateTime. Fields 0, 2, 6, 8, 10
        /// and 12 give year offset, month, day, hour, minute and second, and the other fields are
        /// ignored.
        /// </summary>
        public static DateTime event6008DataToDateTime(string dataString)
        {
            var dataInputs = dataString.Split(new[]
            {
                ','
            });

            const int year0 = 1792;
            // The year is 1792 plus field 0, so a field value of 10 gives year 1802.
            var year = year0 + int.Parse(dataInputs[0]);
            var month = int.Parse(dataInputs[2]);
            var day = int.Parse(dataInputs[6]);
            var hour = int.Parse(dataInputs[8]);
            var minute = int.Parse(dataInputs[10]);
            var second = int.Parse(dataInputs[12]);

            // Fewer than 13 fields throw IndexOutOfRangeException, and a non-numeric field throws
            // FormatException; inside GetWMI either one ends the uptime section.
            return new DateTime(year, month, day, hour, minute, second);
        }

        public static byte uptimeCodeWmiToDb(ushort wmiCode)
        {
            // Throws KeyNotFoundException for any code outside UptimeCodes; LSUptime's query asks
            // only for the listed codes.
            return UptimeCodes[wmiCode];
        }

        /// <summary>
        /// Appends new power and boot events from the System log to tbluptime. There is no OkToScan
        /// check here, and the section name "UPTIME" is fixed.
        /// </summary>
        public void LSUptime(global::PrineMex.BaseClasses.Asset myAsset, IDbConnection sqlConnection)
        {
            if (myAsset.IsWin2000)
            {
                // Only available in windows 2003 and higher
                return;
            }

            this.dateTimeService.GetDatabaseDateTime();

            // Starts from the newest uptime event recorded for the asset, or from three months
            // before the database time if there is none.
            var dateTimeStartScan = (this.scanConfig.GetLastScannedUptime(int.Parse(myAsset.AssetID), sqlConnection, this.db) ?? this.dateTimeService.GetDatabaseDateTime().AddMonths(-3));
            // Converted to WMI time text, with the asset's Bias as the offset.
            var wmiTime = DateToWmiDateEventlog(dateTimeStartScan, myAsset.Bias);
            // Filters the System log by event code and source. TimeGenerated must be strictly
            // after the start, so the newest stored event is not fetched again.
            var queryStr = "select EventCode, TimeGenerated, Data from Win32_NTLogEvent where (((eventcode = '42')" +
                               "                                                   and Logfile='System' and sourcename = 'Microsoft-Windows-Kernel-Power') " +
                               "or ((eventcode = '1')                                                     and Logfile='System' and sourcename = 'Microsoft-Windows-Power-Troubleshooter') " +
                               "or ((eventcode = '6005' or eventcode = '6006' or eventcode = '6008' ) and Logfile='System' and sourcename = 'eventlog') " +
                               "or ((eventcode = '13' or eventcode = '12')                              and Logfile='System' and sourcename = 'Microsoft-Windows-Kernel-General'))" +
                               "and TimeGenerated > '" + wmiTime + "'";

            // onlyAddData is true, so events are appended to tbluptime without being merged
            // against stored rows.
            GetWMI(queryStr, "tbluptime", myAsset, "UPTIME", sqlConnection, true, false, "");
        }

        public void GetWmiEncryptableVolume(global::PrineMex.BaseClasses.Asset myAsset, IDbConnection sqlConnection)
        {
            if (!myAsset.IsVistaOrLater // Only Vista or later
                || !myAsset.OkToScan("ENCRYPTABLEVOLUME"))
            {
                return;
            }

            // Queried with PacketPrivacy in its own namespace. The section name
            // "ENCRYPTABLEVOLUME" is fixed here rather than passed in.
            this.GetWMI("select DriveLetter, ProtectionStatus from Win32_EncryptableVolume", "tblEncryptableVolume", myAsset, "ENCRYPTABLEVOLUME", sqlConnection, false, true, "root\\cimv2\\Security\\MicrosoftVolumeEncryption");
        }

        public void GetWmiTpm(global::PrineMex.BaseClasses.Asset myAsset, IDbConnection sqlConnection)
        {
            if (!myAsset.IsVistaOrLater
                || !myAsset.OkToScan("TPM"))
            {
                return;
            }

            // select * is filtered by tblTpm's columns in GetWMI, so only properties with a column
            // are stored.
            this.GetWMI("select * from Win32_TPM", "tblTpm", myAsset, "TPM", sqlConnection, false, true, "root\\cimv2\\Security\\MicrosoftTPM");
        }

        /// <summary>
        /// Formats productState as six hex digits and checks the middle pair: "10" or "11" means
        /// true. For example, 266240 gives "041000", whose middle pair "10" gives true, while
        /// 262144 gives "040000" and false. Non-numeric input throws FormatException.
        /// </summary>
        public static bool AntivirusEnabled(string s)
        {
            string argValue = Convert.ToInt32(s).ToString("X6");
            string value = argValue.Substring(2, 2);
            if (value == "10" || value == "11")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// True when the last two hex digits are "00". For example, 266240 gives "041000" and true,
        /// while 266256 gives "041010" and false.
        /// </summary>
        public static bool AntivirusUpToDate(string s)
        {
            string argValue = Convert.ToInt32(s).ToString("X6");
            if ((argValue.Substring(argValue.Length - 2)) == "00")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public void GetWmiAntivirus(global::PrineMex.BaseClasses.Asset myAsset, IDbConnection sqlConnection)
        {
            // The SecurityCenter namespaces don't exist on servers
            if (myAsset.WindowsProductType == 2 || myAsset.WindowsProductType == 3)
            {
                return;
            }

            // Checked after the product type test, so server assets return without consulting
            // OkToScan.
            if (!myAsset.OkToScan("ANTIVIRUS"))
            {
                return;
            }

            if (myAsset.IsVistaOrLater)
            {
                // only available on vista or higher
                this.GetWMI("select displayname, productstate from AntiVirusProduct", "tblantivirus", myAsset, "ANTIVIRUS", sqlConnection, false, false, "root\\securitycenter2");
            }
            else
            {
                // Older assets report the two flags directly, and GetWMI copies them because their
                // names contain productuptodate and onaccessscanningenabled.
                this.GetWMI("select displayname,productUpToDate, onAccessScanningEnabled from AntiVirusProduct", "tblantivirus", myAsset, "ANTIVIRUS", sqlConnection, false, false, "root\\securitycenter");
            }
        }

        /// <summary>
        /// Writes shares and their permissions for one asset. It reads every share's security
        /// descriptor and flattens each DACL entry into a dictionary. It then stores the shares
        /// with shared ids, reads them back to find each share's shareId, and stores the
        /// permissions linked to that id.
        /// </summary>
        private void LSShareScanning(Asset asset, string section, IDbConnection connection)
        {
            ManagementObjectCollection shareSecurityDataResults;
            ManagementObjectCollection shareDataResults;
            DbDataAdapter dbDataAdapter;
            DataTable currentSharesDataTable;
            DataTable sharesDataTable;
            Dictionary<string, object> securityDataDictionary;
            List<Dictionary<string, object>> shareSecurityDictionaryList;

            DateTime dateTimeOfCurrentScan = this.dateTimeService.GetDatabaseDateTime();
            shareSecurityDataResults = null;
            shareDataResults = null;
            dbDataAdapter = null;
            currentSharesDataTable = null;
            sharesDataTable = null;

            try
            {
                // Security settings are read before Win32_Share; each entry keeps the share name
                // so it can be matched to a shareId after the shares are saved.
                shareSecurityDataResults = WmiUtils.GetForwardOnlyObjectCollection("select * FROM Win32_LogicalShareSecuritySetting", asset.OmsWMI);
                shareSecurityDictionaryList = new List<Dictionary<string, object>>();
                foreach (ManagementObject managementObject in shareSecurityDataResults)
                {
                    try
                    {
                        var getSDInvokeMethodOptions = new InvokeMethodOptions();
                        // GetSecurityDescriptor is invoked per share. A failure there, or a
                        // missing DACL, skips only that share's permissions.
                        var descriptorWmiObject = managementObject.InvokeMethod("GetSecurityDescriptor", null, getSDInvokeMethodOptions)["Descriptor"] as ManagementBaseObject;
                        foreach (ManagementBaseObject managementBaseObject in descriptorWmiObject["DACL"] as ManagementBaseObject[])
                        {
                            try
                            {
                                securityDataDictionary = new Dictionary<string, object>();

                                var trusteeWmiObject = managementBaseObject["Trustee"] as ManagementBaseObject;
                                // AccessMask has to parse as Int32; an entry that fails is dropped
                                // by the empty catch.
                                var accessMask = Int32.Parse(managementBaseObject["AccessMask"].ToString());

                                // Masks
                                int maskRead = (int)(Math.Pow(2, 0));
                                int maskWrite = (int)(Math.Pow(2, 1));
                                int maskFull = (int)(Math.Pow(2, 18));

                                securityDataDictionary["trustee"] = trusteeWmiObject["Domain"]?.ToString() + @"\" + trusteeWmiObject["Name"]?.ToString();
                                // Bits 0, 1 and 18 give read, write and full access. Mask 3 gives
                                // read and write with no full access; mask 262144 gives full
                                // access only.
                                securityDataDictionary["readAccess"] = ((accessMask & maskRead) == maskRead);
                                securityDataDictionary["writeAccess"] = ((accessMask & maskWrite) == maskWrite);
                                securityDataDictionary["fullAccess"] = ((accessMask & maskFull) == maskFull);
                                // AceType is stored as returned under denyAccess.
                                securityDataDictionary["denyAccess"] = managementBaseObject["AceType"];
                                // The share name is kept only until the entry is matched to its
                                // shareId.
                                securityDataDictionary["name"] = managementObject["Name"];

                                shareSecurityDictionaryList.Add(securityDataDictionary);
                            }
                            catch (Exception)
                            {
                                // ignored
                            }
                        }
                    }
                    catch (Exception)
                    {
                        continue; // Go on to the next share
                    }
                    finally
                    {
                        // Each security object is disposed, even when the share was skipped.
                        managementObject.Dispose();
                    }
                }

                // Get share data
                shareDataResults = WmiUtils.GetForwardOnlyObjectCollection("select Caption,Name,Path,Type FROM Win32_Share", asset.OmsWMI);
                // Each share becomes a dictionary of its properties. AssetID and a shareUniqueId
                // from GetShareUniqueId are added, with null fields counted as empty strings for
                // that id.
                var shareDataIEnumerable = WmiUtils.ManagementObjectToDictionary(shareDataResults);

                foreach (var shareData in shareDataIEnumerable)
                {
                    shareData["AssetID"] = asset.AssetID;
                    shareData["shareUniqueId"] = this.GetShareUniqueId(
                        (shareData["Caption"] ?? string.Empty).ToString(),
                        (shareData["Name"] ?? string.Empty).ToString(),
                        (shareData["Path"] ?? string.Empty).ToString(),
                        (shareData["Type"] ?? string.Empty).ToString(),
                        connection
                        );
                }

                dbDataAdapter = this.db.NewDbDataAdapter();

                // Returns the asset's stored tblShares rows and a same-schema table filled from
                // the dictionaries, in that order.
                DataTable[] combinedDatatables = GetCombinedDataTables(shareDataIEnumerable, "tblShares", "AssetId", asset.AssetID, null, null, connection, dbDataAdapter);

                currentSharesDataTable = combinedDatatables[0];
                sharesDataTable = combinedDatatables[1];

                AssetDataWriter.MergeChanges(section, currentSharesDataTable, sharesDataTable, "tblShares", asset, connection);
                TableUpdater.UpdateTable(dbDataAdapter, "WMI" + section, currentSharesDataTable, connection);

                // Disposed here because the same locals are reused for the permission tables; the
                // finally disposes whatever they hold at the end.
                currentSharesDataTable.Dispose();
                sharesDataTable.Dispose();
                dbDataAdapter.Dispose();

                // assign a shareId to the parsed shareSecurityDataDictionary. We don't have this id yet, so we need to inspect it.
                var allCurrentSharesDatatable = this.db.ExecuteDataset(connection, "select * from tblShares join tblSharesUni on tblShares.ShareUniqueID = tblSharesUni.ShareUniqueID where AssetId = @AssetId",
                    this.db.NewDBParameter("@AssetId", asset.AssetID));

                // tblShares is read back after the write so each entry can take the shareId of the
                // share with the same name, compared case-insensitively. The first match wins and
                // "name" is removed; entries with no match keep "name" and get no shareId.
                try
                {
                    foreach (var dictionaryOfSecurityData in shareSecurityDictionaryList)
                    {
                        foreach (DataRow rowInShareDataTable in allCurrentSharesDatatable.Rows)
                        {
                            // Does share match?
                            try
                            {
                                if (rowInShareDataTable["Name"].ToString().ToLower().Equals(dictionaryOfSecurityData["name"].ToString().ToLower()))
                                {
                                    dictionaryOfSecurityData["shareId"] = rowInShareDataTable["shareId"].ToString();
                                    dictionaryOfSecurityData.Remove("name");
                                    break;
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                finally
                {
                    if (allCurrentSharesDatatable != null) allCurrentSharesDatatable.Dispose();
                }

                dbDataAdapter = this.db.NewDbDataAdapter();

                // Stored permissions are selected by joining tblShares on shareId and filtering on
                // assetId.
                DataTable[] combinedDatatablesOfPermissions = GetCombinedDataTables(shareSecurityDictionaryList, "tblSharePermissions", "assetId", asset.AssetID, "tblShares", "shareId", connection, dbDataAdapter);

                currentSharesDataTable = combinedDatatablesOfPermissions[0];
                sharesDataTable = combinedDatatablesOfPermissions[1];

                // MergeChanges and UpdateTable use the fixed section name SHAREPERMISSIONS, not
                // the caller's section.
                AssetDataWriter.MergeChanges("SHAREPERMISSIONS", currentSharesDataTable, sharesDataTable, "tblSharePermissions", asset, connection);
                TableUpdater.UpdateTable(dbDataAdapter, "SHAREPERMISSIONS", currentSharesDataTable, connection);

                // Update Lastscandatetime
                asset.UpdateLastScan(section, dateTimeOfCurrentScan, connection, this.db);
            }
            catch (Exception ex)
            {
                // Any failure before the last-scan update skips it, so a failed share scan leaves
                // the previous stamp in place.
                this.scanningBase.HandleConnectionError(ex, asset, section, connection);
            }
            finally
            {
                // Each object is disposed at most once here; the tables and adapter from the first
                // merge were already released above.
                shareSecurityDataResults?.Dispose();
                shareDataResults?.Dispose();
                currentSharesDataTable?.Dispose();
                sharesDataTable?.Dispose();
                dbDataAdapter?.Dispose();
            }
        }

        /// <summary>
        /// Tabs are removed and values trimmed. The four values are then joined by tabs,
        /// lower-cased and hashed with SHA-1, and that hash is the key in both ShareUniTable and
        /// tblsharesuni. Lookup, insert and cache add all happen under LockShareUniTable.
        /// </summary>
        private int GetShareUniqueId(string caption, string name, string path, string type, IDbConnection dbConnection)
        {
            int ShareUniqueId;
            string hash;
            Sha1Hasher _hasher = new Sha1Hasher();

            caption = Strings.Trim(Strings.Replace(caption, "\t", ""));
            name = Strings.Trim(Strings.Replace(name, "\t", ""));
            path = Strings.Trim(Strings.Replace(path, "\t", ""));
            type = Strings.Trim(Strings.Replace(type, "\t", ""));

            lock (this.scanConfig.LockShareUniTable)
            {
                hash = _hasher.GetSHA1((caption + "\t" + name + "\t" + path + "\t" + type).LCase());
                ShareUniqueId = Convert.ToInt32(this.scanConfig.ShareUniTable[hash]);
                if (ShareUniqueId == 0)
                {
                    ShareUniqueId = this.db.GetUniqueKey(dbConnection, "SELECT shareuniqueid FROM tblsharesuni WHERE hash = @hash", "INSERT INTO [tblsharesuni]([hash],caption,[name],path,[type]) VALUES (@hash,@caption,@name,@path,@type)",
                        db.NewDBParameter("@hash", hash),
                        db.NewDBParameter("@caption", caption),
                        db.NewDBParameter("@name", name),
                        db.NewDBParameter("@path", path),
                        db.NewDBParameter("@type", type)
                        );
                    this.scanConfig.ShareUniTable.Add(hash, ShareUniqueId);
                }

                return ShareUniqueId;
            }
        }

        public void GetWmiWinSat(global::PrineMex.BaseClasses.Asset myAsset, IDbConnection sqlConnection)
        {
            if (!myAsset.IsVistaOrLater
                || myAsset.WindowsProductType != 1) // only scan client computers
            {
                return;
            }

            if (!myAsset.OkToScan("WINSAT"))
            {
                return;
            }

            // Only the assessment whose timetaken is MostRecentAssessment is read, so each asset
            // has at most one current WinSAT row set.
            this.GetWMI("select * from win32_winsat where timetaken='MostRecentAssessment'", "tblWinSAT", myAsset, "WINSAT", sqlConnection);
        }

        /// <summary>
        /// Accepts either text that DateTime.TryParse understands in the current culture, or a
        /// hexadecimal Windows file time. It returns the date as a current-culture string; anything
        /// else, such as "hello", gives "".
        /// </summary>
        public string GetDateFromFileTime(string date)
        {
            string result;
            try
            {
                DateTime fileTime;
                if (DateTime.TryParse(date, out fileTime))
                {
                    result = fileTime.ToString();
                }
                else
                {
                    result = DateTime.FromFileTime(long.Parse(date, NumberStyles.HexNumber)).ToString();
                }
            }
            catch
            {
                result = string.Empty;
            }
            return result;
        }

        /// <summary>
        /// Repairs serial numbers that come hex-encoded or with character pairs swapped. A null
        /// serial throws inside the try and is returned unchanged.
        /// </summary>
        public string FixHexadecimalSerial(string serial)
        {
            int i;
            try
            {
                // A 40-digit hex string is decoded two digits per character, after a pair swap if
                // it starts or ends with "0202", and the decoded text is then pair-swapped and
                // trimmed. For example, "3231" would decode to "21" and swap to "12".
                if (serial.Length == 40 && serial.All(x => (x >= '0' && x <= '9') || (x >= 'a' && x <= 'f') || (x >= 'A' && x <= 'F')))
                {
                    if (serial.StartsWith("0202") || serial.EndsWith("0202"))
                    {
                        serial = SwapCharacterPairs(serial).Trim();
                    }
                    var decoded = "";
                    for (i = 0; i < serial.Length - 1; i += 2)
                    {
                        string hexPair = serial.Substring(i, 2);
                        decoded += ((char)Convert.ToInt32(hexPair, 16)).ToString();
                    }
                    serial = SwapCharacterPairs(decoded).Trim();
                }

                // Text starting "W -D", or matching DW, any character, then "-", is treated as
                // pair-swapped and swapped back.
                if (serial.StartsWith("W -D") || Regex.IsMatch(serial, @"^DW.-"))
                {
                    serial = SwapCharacterPairs(serial).Trim();
                }

                // Eight characters starting with 2W, any character, then A are also swapped back.
                if (serial.Length == 8 && Regex.IsMatch(serial, @"^2W.A"))
                {
                    serial = SwapCharacterPairs(serial).Trim();
                }

                return serial;
            }
            catch
            {
                // Any failure returns the serial as it stood at that point, which may be partly
                // changed.
                return serial;
            }
        }

        /// <summary>
        /// Swaps each pair of characters, keeps an odd last character at the end and trims the
        /// result, so "ABCDE" becomes "BADCE".
        /// </summary>
        private static string SwapCharacterPairs(string s)
        {
            int i;
            string swapped = "";
            for (i = 0; i < s.Length - 1; i += 2)
            {
                swapped = swapped + s[i + 1].ToString();
                swapped = swapped + s[i].ToString();
            }
            if ((s.Length % 2) == 1)
            {
                swapped = swapped + s[s.Length - 1].ToString();
            }
            return swapped.Trim();
        }

        /// <summary>
        /// Reads SystemSKU from root\wmi, stores it on the asset and writes it to tblAssetCustom
        /// unless that value is locked there.
        /// </summary>
        public void GetWmiMsSystemInformation(global::PrineMex.BaseClasses.Asset asset, IDbConnection sqlConnection)
        {
            if (!asset.OkToScan("MSSYSTEMINFORMATION"))
            {
                return;
            }

            var dateTime = this.dateTimeService.GetDatabaseDateTime();

            try
            {
                // Uses the root\wmi namespace, built from the asset's connection and options,
                // instead of the asset's default scope.
                var scope = WmiUtils.GetScope(@"root\wmi", asset.OmsWMI, asset.Options);
                // Only the first instance is read; no instance returns early, though the finally
                // still stamps the section.
                var dataDictionary = WmiUtils.ManagementObjectToDictionary(WmiUtils.GetForwardOnlyObjectCollection("select SystemSKU from MS_SystemInformation", scope)).FirstOrDefault();
                if (dataDictionary == null)
                {
                    return;
                }

                var sku = dataDictionary["SystemSKU"] as string;
                // Blank or whitespace SKUs are stored as null on the asset.
                if (string.IsNullOrWhiteSpace(sku))
                {
                    sku = null;
                }

                asset.SystemSKU = sku;

                // Skips assets whose LockSystemSKU is set to anything other than null or 0.
                this.db.ExecuteNonQuery(sqlConnection, "UPDATE tblAssetCustom SET SystemSKU = @SystemSKU WHERE AssetId = @AssetId AND (LockSystemSKU IS NULL OR LockSystemSKU=0)",
                    this.db.NewDBParameter("@SystemSKU", asset.SystemSKU),
                    this.db.NewDBParameter("@AssetId", asset.AssetID)
                    );
            }
            catch (Exception ex)
            {
                // Errors are only logged, not sent to HandleConnectionError, and the section is
                // stamped as scanned regardless.
                Logging.DBG(asset, ex);
            }
            finally
            {
                // Update Lastscandatetime
                asset.UpdateLastScan("MSSYSTEMINFORMATION", dateTime, sqlConnection, this.db);
            }
        }

        public void LSFeature(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            // WindowsVersion values below 61 are skipped before OkToScan is consulted.
            if ((int)myAsset.WindowsVersion < 61)
            {
                return;
            }

            if (!myAsset.OkToScan(section))
            {
                return;
            }

            int featureUniId;
            DbDataAdapter adapter;
            DataTable tableOfOriginalData;
            DataTable currentScanData;
            DataRow dataRow;
            ManagementObjectCollection managementObjectCollection;
            string caption;
            string name;

            DateTime dateTime = this.dateTimeService.GetDatabaseDateTime();
            currentScanData = new DataTable();
            adapter = this.db.NewDbDataAdapter();

            try
            {
                // Stored features are loaded first; the clone holds one row per feature found by
                // the scan.
                adapter.SelectCommand = this.db.NewDbCommand("SELECT * FROM tblFeature where AssetID =@AssetID", sqlConnection);
                this.db.AddParameterWithValue(adapter.SelectCommand, "@AssetID", myAsset.AssetID);
                adapter.Fill(currentScanData);
                tableOfOriginalData = currentScanData.Clone();

                // Only features with installstate 1 are read.
                managementObjectCollection = WmiUtils.GetForwardOnlyObjectCollection("select caption, name from win32_optionalfeature where installstate = 1", myAsset.OmsWMI);
                try
                {
                    foreach (ManagementBaseObject featureObject in managementObjectCollection)
                    {
                        featureUniId = -1;
                        dataRow = tableOfOriginalData.NewRow();
                        dataRow["AssetID"] = myAsset.AssetID;
                        // A null name or caption throws here, which ends the loop and sends the
                        // section to HandleConnectionError.
                        name = Strings.Trim(Strings.Replace(featureObject["name"].ToString(), "\t", ""));
                        caption = Strings.Trim(Strings.Replace(featureObject["caption"].ToString(), "\t", ""));
                        lock (this.scanConfig.LockFeatureUniTable)
                        {
                            // Features are keyed on "name<TAB>caption" lower-cased under
                            // LockFeatureUniTable.
                            featureUniId = Convert.ToInt32(this.scanConfig.FeatureUniTable[(name + "\t" + caption).LCase()]);
                            if (featureUniId == 0)
                            {
                                featureUniId = this.db.GetUniqueKey(sqlConnection, "SELECT featuniid FROM tblfeatureUni WHERE featureName = @name AND featureCaption = @caption", "INSERT INTO [tblFeatureUni]([featureName], [featureCaption]) VALUES (@name, @caption)", this.db.NewDBParameter("@name", name), this.db.NewDBParameter("@caption", caption));
                                // Ids of 0 or below are neither cached nor stored, so such a
                                // feature gets no row and is tried again on the next scan.
                                if (featureUniId > 0)
                                {
                                    this.scanConfig.FeatureUniTable.Add((name + "\t" + caption).LCase(), featureUniId);
                                }
                            }
                        }
                        if (featureUniId > 0)
                        {
                            dataRow["featuniid"] = featureUniId;
                            tableOfOriginalData.Rows.Add(dataRow);
                        }
                    }
                }
                finally
                {
                    if (managementObjectCollection != null)
                    {
                        managementObjectCollection.Dispose();
                    }
                }

                AssetDataWriter.MergeChanges(section, currentScanData, tableOfOriginalData, "tblfeature", myAsset, sqlConnection);
                // The section name is passed without the "WMI" prefix that GetWMI adds.
                TableUpdater.UpdateTable(adapter, section, currentScanData, sqlConnection);
            }
            catch (Exception ex)
            {
                this.scanningBase.HandleConnectionError(ex, myAsset, section, sqlConnection);
            }

            // Stamped outside the try, so a failed feature scan still counts as done.
            myAsset.UpdateLastScan(section, dateTime, sqlConnection, this.db);

            adapter.Dispose();
        }

        public void LSUSBDevices(global::PrineMex.BaseClasses.Asset myAsset, string section, IDbConnection sqlConnection)
        {
            // WindowsVersion values below 60 are skipped before OkToScan is consulted.
            if ((int)myAsset.WindowsVersion < 60)
            {
                return;
            }

            if (!myAsset.OkToScan(section))
            {
                return;
            }

            string[] deviceIdParts;
            DataTable tableOfOriginalData;
            DataTable currentScanData;

            DataRow dataRow;
            DbDataAdapter adapter;
            DateTime currentTimeStamp = this.dateTimeService.GetDatabaseDateTime();
            currentScanData = new DataTable();
            tableOfOriginalData = null;
            adapter = this.db.NewDbDataAdapter();

            try
            {
                adapter.SelectCommand = this.db.NewDbCommand("SELECT * FROM tblUSBDevices where AssetID =@AssetID", sqlConnection);
                this.db.AddParameterWithValue(adapter.SelectCommand, "@AssetID", myAsset.AssetID);
                adapter.Fill(currentScanData);
                tableOfOriginalData = currentScanData.Clone();

                // Both collections are read in full into dictionaries and then joined in memory:
                // every PnP device is compared with every controller link.
                var managementObjectController = WmiUtils.GetForwardOnlyObjectCollection("Select dependent From Win32_USBControllerDevice", myAsset.OmsWMI);
                try
                {
                    var managementObjectDevices = WmiUtils.GetForwardOnlyObjectCollection("Select DeviceID, Name,Manufacturer From Win32_PnPEntity", myAsset.OmsWMI);
                    try
                    {
                        var enumerableController = WmiUtils.ManagementObjectToDictionary(managementObjectController);
                        var enumerableDevices = WmiUtils.ManagementObjectToDictionary(managementObjectDevices);

                        foreach (var managementDeviceObject in enumerableDevices)
                        {
                            foreach (var managementControllerObject in enumerableController)
                            {
                                // Dependent is an object path. The text after '=', with quotes
                                // removed, doubled backslashes collapsed and lower-cased, must
                                // equal the device's DeviceID. A path ending
                                // DeviceID="USB\\HUB\\1" becomes usb\hub\1. A device linked
                                // several times gets one row per link.
                                if (managementControllerObject["Dependent"].ToString().Split(new[] { '=' })[1].Replace("\"", "").Replace("\\\\", "\\").ToLowerInvariant() ==
                                    managementDeviceObject["DeviceID"].ToString().ToLowerInvariant())
                                {
                                    dataRow = tableOfOriginalData.NewRow();
                                    dataRow["AssetID"] = myAsset.AssetID;
                                    dataRow["Name"] = (string)managementDeviceObject["Name"];
                                    dataRow["Manufacturer"] = (string)managementDeviceObject["Manufacturer"];
                                    // Only the third backslash-separated part of DeviceID is
                                    // stored, so USB\VID_1\SER01 gives SER01; fewer parts give "".
                                    deviceIdParts = managementDeviceObject["DeviceID"].ToString().Split(new[] { '\\' });
                                    if (deviceIdParts.Count() > 2)
                                    {
                                        dataRow["DeviceID"] = deviceIdParts[2];
                                    }
                                    else
                                    {
                                        dataRow["DeviceID"] = "";
                                    }
                                    tableOfOriginalData.Rows.Add(dataRow);
                                }
                            }
                        }

                    }
                    finally
                    {
                        if (managementObjectDevices != null)
                        {
                            managementObjectDevices.Dispose();
                        }
                    }
                }
                finally
                {
                    if (managementObjectController != null)
                    {
                        managementObjectController.Dispose();
                    }
                }

                // The stored table and the freshly built rows go to MergeChanges, and the adapter
                // then writes the stored table back.
                AssetDataWriter.MergeChanges(section, currentScanData, tableOfOriginalData, "tblUSBDevices", myAsset, sqlConnection);
                TableUpdater.UpdateTable(adapter, section, currentScanData, sqlConnection);
            }
            catch (Exception ex)
            {
                this.scanningBase.HandleConnectionError(ex, myAsset, section, sqlConnection);
            }

            myAsset.UpdateLastScan(section, currentTimeStamp, sqlConnection, this.db);

            currentScanData.Dispose();
            tableOfOriginalData?.Dispose();
            adapter.Dispose();
        }

        /// <summary>
        /// Loads an asset's stored rows and builds a same-schema table from dictionaries, returning
        /// [stored, scanned] for MergeChanges. Without join arguments it filters tableName on the
        /// column named by assetTableName. With them it selects tableName.* joined to
        /// columnTableToDoAJoinOn on the shared column columnToDoAJoinOn.
        /// </summary>
        private DataTable[] GetCombinedDataTables(IEnumerable<Dictionary<string, object>> dictionaryObjects, string tableName, string assetTableName, string assetId, string columnTableToDoAJoinOn, string columnToDoAJoinOn, IDbConnection connection, DbDataAdapter dataAdapter)
        {
            var newTable = new DataTable();

            var table = "";
            if (string.IsNullOrWhiteSpace(columnTableToDoAJoinOn) || string.IsNullOrWhiteSpace(columnToDoAJoinOn))
            {
                table = $"select * from {tableName} where {assetTableName} = @assetId";
            }
            else
            {
                table = $"select {tableName}.* from {tableName} join {columnTableToDoAJoinOn} on {tableName}.{columnToDoAJoinOn} = {columnTableToDoAJoinOn}.{columnToDoAJoinOn} where {assetTableName} = @assetId";
            }

            dataAdapter.SelectCommand = this.db.NewDbCommand(table, connection);
            this.db.AddParameterWithValue(dataAdapter.SelectCommand, "@assetId", assetId);
            // The adapter passed in keeps this select, so the caller can later write the stored
            // table back through it.
            dataAdapter.Fill(newTable);

            // Create the data table to save
            var dataTable = newTable.Clone();
            // lastchanged is made nullable because the dictionaries never supply it.
            dataTable.Columns["lastchanged"].AllowDBNull = true;

            // add values to the new table
            foreach (var dictionaryObject in dictionaryObjects)
            {
                var dataRow = dataTable.NewRow();
                // fill in values in the existing columns
                foreach (var key in dictionaryObject.Keys.Where(X => dataTable.Columns.Contains(X)))
                {
                    try
                    {
                        // Dictionary keys without a column are filtered out above. A value the
                        // column cannot take is logged, and that column keeps its default.
                        dataRow[key] = dictionaryObject[key];
                    }
                    catch (Exception ex)
                    {
                        Logging.DBG(ex, "Error setting dictionary to datatable in scanning utils");
                    }
                }

                dataTable.Rows.Add(dataRow);
            }

            var tables = new[]
                {
                        newTable,
                        dataTable
                };
            return tables;
        }
    }
}

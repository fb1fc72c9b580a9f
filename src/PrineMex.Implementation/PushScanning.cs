using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Xml.Linq;
using PrineMex.BL;
using PrineMex.BL.Echo;
using PrineMex.DL.Toolkit;
using PrineMex.IBL;
using PrineMex.IDL.Toolkit;
using PrineMex.Interfaces;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Helpers;
using PrineMex.Utilities.Logging;
using Asset = PrineMex.BaseClasses.Asset;

namespace PrineMex
{
    /// <summary>
    /// Stores the Windows scans computers send themselves (the push client, the agent, or a fallback scan):
    /// the &lt;RALVORIX&gt; document's header identifies the computer and each section under &lt;Details&gt;
    /// goes to the table the same section of a network scan fills (column = element name, one row per
    /// &lt;lN&gt;). Fallback targets get the push client started on them (LsFallBackCommand), and scan files
    /// left in the scan file cache (ScanFileCachePath) are read in.
    /// </summary>
    internal class PushScanning : IPushScanning
    {
        private static readonly Dictionary<string, string> SectionTables = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "AUTORUN", "tblAutorun" }, { "BASEBOARD", "tblBaseboard" }, { "BATTERY", "tblBattery" }, { "BIOS", "tblbios" },
            { "BOOTCONFIG", "tblbootconfiguration" }, { "BUS", "tblbus" }, { "CDROM", "tblCDROMdrive" }, { "CODEC", "tblCodecFile" },
            { "COMAPPLICATION", "tblCOMApplication" }, { "COMPONENTCAT", "tblComponentCategory" }, { "COMPSYSPROD", "tblComputerSystemProduct" },
            { "COMPSYSTEM", "tblComputersystem" }, { "DCOMAPP", "tblDCOMapplication" }, { "DESKTOP", "tblDesktop" },
            { "DESKTOPMON", "tblDesktopMonitor" }, { "DISKPARTITION", "tblDiskPartition" }, { "DISPLAYCONF", "tblDisplayConfiguration" },
            { "DISPLAYCONTRCONF", "tblDisplayControllerConfiguration" }, { "ENVIRONMENT", "tblEnvironment" }, { "FEATURES", "tblfeature" },
            { "FLOPPY", "tblFloppy" }, { "GROUPS", "tblGroups" }, { "HARDDISK", "tblDiskdrives" }, { "IDECONTROLLER", "tblIDEController" },
            { "IEACTIVEX", "tblIEActiveX" }, { "IEBARS", "tblIEBars" }, { "IEBHO", "tblIEBHO" }, { "IEEXT", "tblIEExtensions" },
            { "INFRARED", "tblInfraredDevice" }, { "KEYBOARD", "tblKeyboard" }, { "MAPPEDDRIVES", "tblmappeddrives" },
            { "MEMORY", "tblPhysicalMemory" }, { "MEMORYARRAY", "tblPhysicalMemoryArray" }, { "NETWORK", "tblNetwork" },
            { "NETWORKADAPTER", "tblNetworkAdapter" }, { "NETWORKCLIENT", "tblNetworkClient" }, { "ONBOARDDEVICE", "tblOnBoardDevice" },
            { "OS", "tblOperatingsystem" }, { "OSRECOVERY", "tblOSRecoveryConfiguration" }, { "PAGEFILE", "tblPageFile" },
            { "PARALLELPORT", "tblParallelPort" }, { "PCMCIA", "tblPCMCIAController" }, { "POINTING", "tblPointingDevice" },
            { "PORTABLEBATTERY", "tblPortableBattery" }, { "PORTCONNECTOR", "tblPortConnector" }, { "POTSMODEM", "tblPOTSModem" },
            { "PRINTERS", "tblPrinters" }, { "PROCESS", "tblProcesses" }, { "PROCESSOR", "tblProcessor" }, { "PROXY", "tblProxy" },
            { "QUICKFIX", "tblQuickFixEngineering" }, { "REGISTRY", "tblregistry" }, { "SCSI", "tblSCSIController" },
            { "SERIALPORT", "tblSerialPort" }, { "SERVICES", "tblServices" }, { "SHARES", "tblShares" }, { "SOUND", "tblSoundDevice" },
            { "SYSTEMENCLOSURE", "tblSystemEnclosure" }, { "TAPE", "tblTapeDrive" }, { "USBCONTROLLER", "tblUSBController" },
            { "USBDEVICES", "tblUSBDevices" }, { "USERS", "tblUsers" }, { "USERSINGROUP", "tblUsersInGroup" },
            { "VIDEOCONTROLLER", "tblVideoController" }, { "VOLUME", "tblVolume" },
            { "MONITOR", "tblMonitor" }, { "SERIALNUMBER", "tblSerialnumber" }, { "FILES", "tblFileVersions" }, { "SOFTWARE", "tblSoftware" }
        };

        private readonly IScanConfig scanConfig;
        private readonly IDB db;
        private readonly IComputerScanning computerScanning;
        private readonly IPushWaitQueueManager pushWaitQueueManager;
        private readonly ILsFallBackListManager lsFallBackListManager;
        private readonly IScanParser scanParser;
        private readonly IEchoManager echoManager;
        private readonly IDbContextFactory dbContextFactory;
        private readonly IDateTimeService dateTimeService;

        public PushScanning(IScanConfig scanConfig, IDB db, IComputerScanning computerScanning, IPushWaitQueueManager pushWaitQueueManager, ILsFallBackListManager lsFallBackListManager,
            IScanParser scanParser, IEchoManager echoManager, IDbContextFactory dbContextFactory, IDateTimeService dateTimeService)
        {
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            this.db = db ?? throw new ArgumentNullException(nameof(db));
            this.computerScanning = computerScanning ?? throw new ArgumentNullException(nameof(computerScanning));
            this.pushWaitQueueManager = pushWaitQueueManager ?? throw new ArgumentNullException(nameof(pushWaitQueueManager));
            this.lsFallBackListManager = lsFallBackListManager ?? throw new ArgumentNullException(nameof(lsFallBackListManager));
            this.scanParser = scanParser ?? throw new ArgumentNullException(nameof(scanParser));
            this.echoManager = echoManager ?? throw new ArgumentNullException(nameof(echoManager));
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }

        /// <summary>
        /// Stores the scans waiting in the push queue, oldest first.
        /// </summary>
        public void PushIt()
        {
            while (true)
            {
                LSScanInfo info;
                lock (pushWaitQueueManager.LockPushWaitQueue)
                {
                    if (pushWaitQueueManager.PushWaitQueue.Count == 0)
                        return;
                    info = pushWaitQueueManager.PushWaitQueue.Dequeue();
                }

                try
                {
                    ProcessScanXml(info.DecompressedData, info);
                }
                catch (Exception ex)
                {
                    Logging.LogSection(LogSection.SCAN_MAIN, LogLevel.Error, ex, "Storing the pushed scan of " + info.AssetUnique + " failed");
                }
            }
        }

        /// <summary>
        /// Reads one scan file left in the scan file cache into the push queue and removes it.
        /// </summary>
        public void GetScanFallBackFile()
        {
            var folder = Settings.Read("ScanFileCachePath", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ScanFiles"));
            if (!Directory.Exists(folder))
                return;

            var file = new DirectoryInfo(folder).GetFiles().OrderBy(f => f.LastWriteTimeUtc).FirstOrDefault();
            if (file == null)
                return;

            using (var stream = file.OpenRead())
                scanParser.ParseScan(stream, file.Name);
            file.Delete();
        }

        /// <summary>
        /// Starts the push client on each fallback target not yet handled; a target stays listed for an hour
        /// so it is not started again while its scan is on the way.
        /// </summary>
        public void ScanFallBack()
        {
            List<KeyValuePair<string, FallBackClass>> targets;
            var now = dateTimeService.GetDatabaseDateTime();
            lock (lsFallBackListManager.LockLsFallBackList)
            {
                foreach (var expired in lsFallBackListManager.LsFallBackProcessList.Where(t => t.Value.Import && t.Value.Date.AddHours(1) < now).Select(t => t.Key).ToList())
                    lsFallBackListManager.LsFallBackProcessList.Remove(expired);
                targets = lsFallBackListManager.LsFallBackProcessList.Where(t => !t.Value.Import).ToList();
                foreach (var target in targets)
                    target.Value.Import = true;
            }

            var command = Settings.Read("LsFallBackCommand", string.Empty);
            foreach (var target in targets)
            {
                if (string.IsNullOrWhiteSpace(command))
                {
                    Logging.LogSection(LogSection.SCAN_MAIN, LogLevel.Debug, "No LsFallBackCommand is configured, fallback scan of " + target.Key + " skipped");
                    continue;
                }

                try
                {
                    var scope = new ManagementScope($@"\\{target.Key}\root\cimv2");
                    using (var process = new ManagementClass(scope, new ManagementPath("Win32_Process"), null))
                    {
                        var parameters = process.GetMethodParameters("Create");
                        parameters["CommandLine"] = string.Format(CultureInfo.InvariantCulture, command, scanConfig.ThisServer, scanConfig.ListenPort);
                        process.InvokeMethod("Create", parameters, null);
                    }
                    Logging.LogSection(LogSection.SCAN_MAIN, LogLevel.Debug, "Fallback scan started on " + target.Key);
                }
                catch (Exception ex) when (ex is ManagementException || ex is UnauthorizedAccessException || ex is System.Runtime.InteropServices.COMException)
                {
                    Logging.LogSection(LogSection.SCAN_MAIN, LogLevel.Warn, ex, "Starting the fallback scan on " + target.Key + " failed");
                }
            }
        }

        public void ProcessScanXml(string xmlString, LSScanInfo info, string filename = "")
        {
            var root = XDocument.Parse(xmlString).Root;
            if (root == null)
                return;

            string Header(string name) => (string)root.Element(name)?.Attribute("value");

            var scanDate = DateTime.TryParseExact(Header("Date"), "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? date
                : info.ScanDate != default(DateTime) ? info.ScanDate : dateTimeService.GetDatabaseDateTime();
            var asset = new Asset
            {
                AssetUnique = info.AssetUnique ?? Header("ComputerUnique"),
                AssetName = Header("Computer"),
                Domain = Header("Domain"),
                UserName = Header("Username"),
                UserDomain = Header("Userdomain"),
                IpAddress = Header("LastknownIP"),
                OScode = Header("OScode"),
                WindowsServicePack = Header("SP"),
                Description = Header("Description"),
                AssetType = AssetTypes.Windows,
                LoggedOn = scanDate,
                ScanMethod = info.FromLsAgent ? ScanMethod.LsAgentPush : IsFallBackTarget(Header("LastknownIP"), Header("Computer")) ? ScanMethod.LsFallBack : ScanMethod.LsPush
            };
            if (info.FromLsAgent)
                asset.LsAgentVersion = Header("EchoVersion");
            else
                asset.LsPushVersion = Header("EchoVersion");

            using (var connection = db.NewDbConnection())
            {
                db.OpenConn(connection);
                computerScanning.InitAsset(asset, connection);
                if (string.IsNullOrEmpty(asset.AssetID))
                {
                    Logging.LogSection(LogSection.SCAN_MAIN, LogLevel.Debug, "Pushed scan of " + asset.AssetUnique + " not stored");
                    return;
                }

                foreach (var section in root.Element("Details")?.Elements() ?? Enumerable.Empty<XElement>())
                {
                    if (!SectionTables.TryGetValue(section.Name.LocalName, out var table))
                        continue;
                    try
                    {
                        var rows = section.Elements().Select(line => (IDictionary<string, object>)line.Elements()
                            .GroupBy(e => e.Name.LocalName, StringComparer.OrdinalIgnoreCase)
                            .ToDictionary(g => g.Key, g => (object)(string)g.First().Attribute("value"), StringComparer.OrdinalIgnoreCase)).ToList();
                        if (string.Equals(section.Name.LocalName, "SOFTWARE", StringComparison.OrdinalIgnoreCase))
                            rows = rows.Where(r => r.ContainsKey("SoftwareName")).Select(r => DataSink.SoftwareRow(db, (string)r["SoftwareName"], Value(r, "SoftwareVersion"), Value(r, "SoftwarePublisher"),
                                Value(r, "Installdate"), Value(r, "CurrentUser"), Value(r, "MSI"), connection)).ToList();
                        ScanSectionWriter.Write(db, section.Name.LocalName, table, asset.AssetIdNumeric, asset, rows, connection);
                        computerScanning.UpdateLastScan(asset, section.Name.LocalName, scanDate, connection);
                    }
                    catch (Exception ex)
                    {
                        Logging.LogSection(LogSection.SCAN_MAIN, LogLevel.Error, asset, ex, "Storing section " + section.Name.LocalName + " failed");
                    }
                }

                computerScanning.WriteLastSeen(asset, connection);
                computerScanning.WriteScannedBy(asset, connection);

                if (info.FromLsAgent)
                {
                    using (var contextManager = new ContextManager(dbContextFactory))
                    {
                        echoManager.LinkLsAgentAsset(info, asset.AssetIdNumeric, contextManager.Context);
                        contextManager.SaveChanges();
                    }
                }
            }

            Logging.LogSection(LogSection.SCAN_MAIN, LogLevel.Debug, "Stored the pushed scan of " + asset.AssetUnique + (string.IsNullOrEmpty(filename) ? string.Empty : " from " + filename));
        }

        private static string Value(IDictionary<string, object> row, string name)
        {
            return row.TryGetValue(name, out var value) ? value as string : null;
        }

        /// <summary>
        /// A scan from a computer the fallback scan was started on; it is taken off the fallback list.
        /// </summary>
        private bool IsFallBackTarget(string ipAddress, string computer)
        {
            lock (lsFallBackListManager.LockLsFallBackList)
            {
                foreach (var key in new[] { ipAddress, computer })
                {
                    if (!string.IsNullOrEmpty(key) && lsFallBackListManager.LsFallBackProcessList.ContainsKey(key))
                    {
                        lsFallBackListManager.LsFallBackProcessList.Remove(key);
                        return true;
                    }
                }
            }
            return false;
        }
    }
}

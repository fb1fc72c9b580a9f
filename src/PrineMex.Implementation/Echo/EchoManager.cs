/*
 * Handles traffic from the installed agents. It parses multipart requests into request variables,
 * serves the Windows installer and a generated agent config, and takes in uploaded scans.
 * ProcessEchoScan unzips a scan and SaveEchoFile decodes it as UTF-8. JSON bodies are mapped to
 * Linux or Mac assets, saved over one database connection and linked to an agent record. Other
 * bodies are read as Windows XML and put once per computer unique into the shared push wait queue,
 * under that queue's lock. Agent status comes from the agent record unless its group is disabled.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;
using EntityFramework.Toolkit;
using Ralvorix.Scanning;
using Ralvorix.Scanning.Linux;
using Ralvorix.Scanning.Linux.JSON;
using Ralvorix.Scanning.Mac;
using PrineMex.BL;
using PrineMex.BL.Echo;
using PrineMex.BL.Echo.Enums;
using PrineMex.DL;
using PrineMex.Domain.Echo;
using PrineMex.Domain.Enums;
using PrineMex.IBL;
using PrineMex.IDL.Echo;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.HttpMultipartParser;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Zipping;
using PrineMex.BaseClasses;
using Newtonsoft.Json;

namespace PrineMex.Echo
{
    public class EchoManager : IEchoManager
    {
        private readonly IEchoAssetRepository _echoAssetRepository;
        private readonly IEchoGroupRepository _echoGroupRepository;
        private readonly IEchoRelayConfigRepository _relayConfigRepository;
        private readonly IClientConfigManager _configManager;
        private readonly IScanConfig _scanConfig;
        private readonly IDB _db;
        private readonly IPushWaitQueueManager _pushWaitQueueManager;
        private readonly IDateTimeService _dateTimeService;

        /// <summary>
        /// Resolves to a Client folder one level above the application base directory; both
        /// GetInstallerFile and the version lookup in GetEchoConfig read the Windows client from
        /// this folder.
        /// </summary>
        public readonly string EchoClientPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"..\Client\");

        public EchoManager(
            IEchoAssetRepository echoAssetRepository,
            IEchoGroupRepository echoGroupRepository,
            IEchoRelayConfigRepository echoRelayConfigRepository,
            IClientConfigManager clientConfigManager,
            IScanConfig scanConfig,
            IDB db,
            IPushWaitQueueManager pushWaitQueueManager,
            IDateTimeService dateTimeService)
        {
            // Each dependency is required; a null argument throws ArgumentNullException with the
            // parameter name, so a misconfigured container fails at construction rather than at
            // first use.
            _echoAssetRepository = echoAssetRepository ?? throw new ArgumentNullException("echoAssetRepository");
            _echoGroupRepository = echoGroupRepository ?? throw new ArgumentNullException("echoGroupRepository");
            _relayConfigRepository = echoRelayConfigRepository ?? throw new ArgumentNullException("echoRelayConfigRepository");
            _configManager = clientConfigManager ?? throw new ArgumentNullException("clientConfigManager");
            _scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
            _db = db ?? throw new ArgumentNullException("db");
            _pushWaitQueueManager = pushWaitQueueManager ?? throw new ArgumentNullException("pushWaitQueueManager");
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException("dateTimeService");
        }

        #region Implementation of IEchoManager
        /// <summary>
        /// Shared by every JSON deserialization in SaveEchoFile; TypeNameHandling.None means $type
        /// entries in an uploaded payload never choose the .NET type, and NullValueHandling.Include
        /// assigns JSON nulls to members instead of skipping them.
        /// </summary>
        public static readonly JsonSerializerSettings JsonDeserializationSettings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Include,
            TypeNameHandling = TypeNameHandling.None,
            // needed for backwards compatible handling of JSON when asset version is higher then current app version
            Converters = new List<JsonConverter>
            {
                new SMBiosItemConverter(),
                new LinuxSMBiosInfoConverter()
            }
        };

        /// <summary>
        /// The name of the windows client
        /// </summary>
        public static readonly string WindowsClientName = "LsAgent-windows.exe";
        /// <summary>
        /// The name of the mac client
        /// </summary>
        public static readonly string MacClientName = "LsAgent-osx.dmg";
        /// <summary>
        /// The name of the linux client
        /// </summary>
        public static readonly string LinuxClientName = "LsAgent-linux-x64.run";
        /// <summary>
        /// Gets the installer file for the specified operating system
        /// </summary>
        public byte[] GetInstallerFile(OperatingSystemFamily operatingSystem)
        {
            // Only Windows has a packaged installer here; Mac and Linux requests get null.
            if (operatingSystem == OperatingSystemFamily.Windows)
            {
                return ZippingUtils.Zip(GetPreCompileClient(Path.Combine(EchoClientPath, WindowsClientName)));
            }
            return null;
        }

        //with precompiled client
        private static byte[] GetPreCompileClient(string filePath)
        {
            // Stays null when the file is absent, so a missing client file reaches the caller as
            // null rather than an exception.
            byte[] client = null;
            if (File.Exists(filePath))
            {
                client = File.ReadAllBytes(filePath);
            }
            return client;
        }

        //Debug Option
        public string WriteLsAgentScanToFile(string path, byte[] data, Guid assetId)
        {
            try
            {
                // CreateDirectory does nothing when the folder already exists. With an asset id
                // the file is named "<guid>.lsagent.txt"; with Guid.Empty every dump is written to
                // "lsagent.txt" and replaces the previous one.
                Directory.CreateDirectory(@path);
                var uniqueFileNamePart = assetId != Guid.Empty ? $"{assetId}." : string.Empty;
                var filePath = Path.Combine(path, uniqueFileNamePart + "lsagent" + ".txt");
                File.WriteAllBytes(filePath, data);
                return filePath;
            }
            catch (Exception sex)
            {
                // Any IO failure is logged at debug level and reported as an empty path, so a
                // failed debug dump never stops scan processing.
                Logging.LogSection(LogSection.Echo, LogLevel.Debug, "Could not save scan to file: " + sex.Message);
                return string.Empty;
            }
        }

        public LSScanInfo SaveEchoFile(byte[] scanFile, Guid assetId)
        {
            // No scan date is passed, so ScanDate keeps whatever LSScanInfo initialises it to;
            // ProcessEchoScan uses the private overload to supply one.
            return SaveEchoFile(scanFile, assetId, null);
        }

        private LSScanInfo SaveEchoFile(byte[] scanFile, Guid assetId, DateTime? scanDate)
        {
            // A null body yields null, which ProcessEchoScan reports as false.
            if (scanFile == null) return null;
            // The debug dump is written only when the DebugScanFile app setting is exactly "1";
            // any other value, or a missing key, skips it.
            if (ConfigurationManager.AppSettings["DebugScanFile"] != null && ConfigurationManager.AppSettings["DebugScanFile"] == "1")
            {
                var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "debug");
                WriteLsAgentScanToFile(path, scanFile, assetId);
            }

            // The bytes are decoded as UTF-8 once; this text drives format detection, both JSON
            // deserializations and the XML unique lookup on the Windows path.
            var scanInfo = new LSScanInfo { DecompressedData = System.Text.Encoding.UTF8.GetString(scanFile), FromLsAgent = true, AssetId = assetId };
            if (scanDate.HasValue)
            {
                scanInfo.ScanDate = scanDate.Value;
            }
            // Format is chosen purely by the outer brackets (see IsJson): anything that does not
            // start and end with matching braces or brackets falls through to the Windows XML
            // path.
            if (IsJson(scanInfo.DecompressedData))
            {
                Logging.LogSection(LogSection.Echo, LogLevel.Debug, "Scanfile is in json format, deserializing...");
                // This first pass reads only the common fields, mainly ScanResultType; the same
                // text is deserialized a second time into the platform-specific type inside each
                // branch.
                var echoScan = JsonConvert.DeserializeObject<ComputerScanResult>(scanInfo.DecompressedData, JsonDeserializationSettings);
                // Removes null and empty MAC entries from the list.
                echoScan.MacAddresses = new LinkedList<string>(echoScan.MacAddresses.Where(a => !string.IsNullOrEmpty(a)).ToList());
                Asset asset = null;
                if (echoScan.ScanResultType == ScanResultType.Linux)
                {
                    Logging.LogSection(LogSection.Echo, LogLevel.Debug, "Scanfile identified as Linux.");
                    // Do the Linux thing
                    LinuxScanResult linuxScan = JsonConvert.DeserializeObject<LinuxScanResult>(scanInfo.DecompressedData, JsonDeserializationSettings);
                    var scanMapper = new LinuxScanMapper();
                    // Seeds the asset type, agent version and login flags before mapping; the
                    // mapper's result is cast back to Asset, so it must return an Asset instance
                    // or this cast throws.
                    asset = new Asset { AssetType = AssetTypes.LinuxServer, LsAgentVersion = linuxScan.LsAgentVersion, LoginSucceeded = true, NoSsh = true };
                    asset = (Asset)scanMapper.MapLinuxScanResultToAsset(linuxScan, asset);
                    // Generated after mapping so the mapped IP or MAC can feed the key; see
                    // GenerateAssetUniqueForAsset for the precedence.
                    asset.AssetUnique = GenerateAssetUniqueForAsset(asset);
                    // Only the Linux branch derives the asset name through IpScanner; the Mac
                    // branch keeps whatever name the mapper set.
                    asset.AssetName = IpScanner.GetAssetName(asset);
                    // The vendor is looked up from the MAC only when mapping left the manufacturer
                    // blank, so a mapped manufacturer is never overwritten.
                    if (!string.IsNullOrWhiteSpace(asset.Mac) && string.IsNullOrWhiteSpace(asset.Manufacturer) && _scanConfig != null)
                    {
                        asset.Manufacturer = DeviceHelpers.GetVendor(asset.Mac, _scanConfig);
                    }
                }
                else if (echoScan.ScanResultType == ScanResultType.Mac)
                {
                    Logging.LogSection(LogSection.Echo, LogLevel.Debug, "Scanfile identified as Mac.");
                    // Do the Mac thing
                    MacScanResult macScan = JsonConvert.DeserializeObject<MacScanResult>(scanInfo.DecompressedData, JsonDeserializationSettings);
                    var scanMapper = new MacScanMapper();
                    asset = new Asset { AssetType = AssetTypes.MacServer, LsAgentVersion = macScan.LsAgentVersion, LoginSucceeded = true, NoSsh = true };
                    asset = (Asset)scanMapper.MapMacScanResultToAsset(macScan, asset);
                    asset.AssetUnique = GenerateAssetUniqueForAsset(asset);
                    if (!string.IsNullOrWhiteSpace(asset.Mac) && string.IsNullOrWhiteSpace(asset.Manufacturer) && _scanConfig != null)
                    {
                        asset.Manufacturer = DeviceHelpers.GetVendor(asset.Mac, _scanConfig);
                    }
                }
                // The asset stays null for JSON of any other scan type; then nothing is saved or
                // linked and scanInfo is returned without an AssetUnique from the database.
                if (asset != null)
                {
                    // One connection serves both the asset save and the agent link; the finally
                    // block disposes it even when either step throws, and the exception still
                    // reaches the caller.
                    var dbCon = _db.NewDbConnection(_scanConfig.ConnectionString);
                    try
                    {
                        _db.OpenConn(dbCon);
                        Logging.LogSection(LogSection.Echo, LogLevel.Debug, "Updating asset...");
                        var dataAsset = IpScanner.SaveAsset(asset, dbCon, _dateTimeService, false, true);
                        // Takes the unique from the saved record rather than the generated one, so
                        // the agent record stores what the database holds.
                        scanInfo.AssetUnique = dataAsset.AssetUnique;
                        using (var dbContext = new DatabaseContext(dbCon))
                        {
                            Logging.LogSection(LogSection.Echo, LogLevel.Debug, "Linking echoasset to asset with id " + asset.AssetID + ".");
                            // AssetID is parsed as an int here, so it must hold a numeric id by
                            // this point or the parse exception propagates and nothing is linked.
                            LinkLsAgentAsset(scanInfo, Int32.Parse(asset.AssetID), dbContext);
                            // Commits whatever the linking step left pending in this context.
                            dbContext.SaveChanges();
                        }
                    }
                    finally
                    {
                        if (dbCon != null)
                        {
                            dbCon.Dispose();
                        }
                    }
                }
            }
            else
            {
                // Do the Windows thing
                Logging.LogSection(LogSection.Echo, LogLevel.Debug, "Scanfile identified as Windows.");
                // XmlConvert.DecodeName reverses XML name escaping, e.g. "PC_x0020_01" becomes "PC
                // 01"; a null unique stays null and is caught by the check below.
                scanInfo.AssetUnique = scanInfo.GetComputerUniqueFromXML();
                scanInfo.AssetUnique = XmlConvert.DecodeName(scanInfo.AssetUnique);

                if (scanInfo.AssetUnique != null)
                {
                    // Holding the manager's lock makes the duplicate check and the enqueue one
                    // step; without it two concurrent uploads for the same computer could both be
                    // queued.
                    lock (_pushWaitQueueManager.LockPushWaitQueue)
                    {
                        // The comparison ignores case, so with "PC01\1" already queued an upload
                        // for "pc01\1" is not added again; the scan info is still returned to the
                        // caller.
                        if (!_pushWaitQueueManager.PushWaitQueue.Any(a => a.AssetUnique.Equals(scanInfo.AssetUnique, StringComparison.InvariantCultureIgnoreCase)))
                        {
                            _pushWaitQueueManager.PushWaitQueue.Enqueue(scanInfo);
                        }
                    }
                }
            }

            return scanInfo;
        }

        public string GenerateAssetUniqueForAsset(IAsset asset)
        {
            string assetUnique = string.Empty;
            if (!string.IsNullOrEmpty(asset.IpAddress))
            {
                assetUnique = asset.IpAddress + "\\" + (string.IsNullOrWhiteSpace(_scanConfig.SiteId) ? "1" : _scanConfig.SiteId);
            }
            else if (!string.IsNullOrEmpty(asset.Mac))
            {
                assetUnique = asset.Mac;
            }
            else
            {
                assetUnique = Guid.NewGuid().ToString();
            }

            return assetUnique;
        }

        public bool IsJson(string input)
        {
            // Only whitespace and the outer characters are checked, not JSON validity: "{abc}"
            // counts as JSON and then fails in DeserializeObject, and a null input throws on Trim.
            input = input.Trim();
            return (input.StartsWith("{") && input.EndsWith("}"))
                   || (input.StartsWith("[") && input.EndsWith("]"));
        }

        /// <summary>
        /// Action starts as Unknown and becomes NotAction when an action is present but unparsable.
        /// Any exception, such as a malformed Guid or operating system name, is logged and the
        /// partly filled parameters are still returned, keeping fields set before the failure.
        /// </summary>
        public RequestVariable FillVariables(Stream inputStream, string userHostAddress)
        {
            var parameters = new RequestVariable();
            parameters.Action = RequestAction.Unknown;
            try
            {
                var parser = new MultipartFormDataParser(inputStream);
                if (parser.Parameters.ContainsKey(RequestParam.Action.ToString()))
                {
                    RequestAction action = RequestAction.Unknown;
                    var actionText = parser.Parameters[RequestParam.Action.ToString()].Data;
                    // Parsing ignores case, so "scan" and "SCAN" give the same action;
                    // Enum.TryParse also accepts numeric text, even for values the enum does not
                    // define.
                    if (Enum.TryParse(actionText, true, out action))
                    {
                        parameters.Action = action;
                    }
                    else
                    {
                        parameters.Action = RequestAction.NotAction;
                        Logging.DBG(userHostAddress);
                        Logging.DBG("Not a valid action: " + actionText + " while filling variables...");
                    }

                    // A missing key comes back as Guid.Empty; a malformed one throws
                    // FormatException, which the catch below turns into a log entry.
                    parameters.CompanyKey = GetStringFromRequest<Guid>(parser, RequestParam.CompanyKey);
                    parameters.AssetKey = GetStringFromRequest<Guid>(parser, RequestParam.AssetKey);
                    parameters.ClientVersion = GetStringFromRequest<string>(parser, RequestParam.ClientVersion);
                    var operatingsystem = GetStringFromRequest<string>(parser, RequestParam.OperatingSystem);
                    // A missing value defaults to Windows. Enum.Parse here is case-sensitive, so a
                    // wrongly cased name throws and is caught below, which also skips reading the
                    // scan file.
                    parameters.OperatingSystem = operatingsystem != null
                                                     ? (OperatingSystemFamily)Enum.Parse(typeof(OperatingSystemFamily), operatingsystem)
                                                     : OperatingSystemFamily.Windows;

                    // Uses the first file part named ScanFile; without one, ScanFile is left
                    // unset.
                    if (parser.Files.FindIndex(a => a.Name == RequestFile.ScanFile.ToString()) >= 0)
                    {
                        parameters.ScanFile = parser.Files.Find(a => a.Name == RequestFile.ScanFile.ToString()).Data;
                    }
                }
                else
                {
                    parameters.Action = RequestAction.Unknown;
                    Logging.DBG(userHostAddress);
                    Logging.DBG("No action parameter found while filling variables...");
                }
            }
            catch (Exception ex)
            {
                Logging.Info("Error filling LsAgent variables: " + ex.Message);
            }

            return parameters;
        }

        /// <summary>
        /// Gets a value from the multipart parser
        /// </summary>
        /// <typeparam name="T">Type of value</typeparam>
        /// <param name="parser">The parser</param>
        /// <param name="parameter">The request parameter to search for</param>
        public T GetStringFromRequest<T>(MultipartFormDataParser parser, RequestParam parameter)
        {
            // A missing parameter or null parser returns default(T): null for string, Guid.Empty
            // for Guid, 0 for numbers and false for bool. A present value of an unsupported type
            // throws InvalidCastException, and bad text makes the matching Parse throw.
            if (parser != null && parser.Parameters.ContainsKey(parameter.ToString()))
            {
                string data = parser.Parameters[parameter.ToString()].Data;
                object returnValue = null;
                if (typeof(T) == typeof(string))
                {
                    returnValue = data;
                }
                else if (typeof(T) == typeof(Int32))
                {
                    returnValue = Int32.Parse(data);
                }
                else if (typeof(T) == typeof(float))
                {
                    // float and double are parsed with the current culture, so whether "1.5" or
                    // "1,5" is accepted depends on the server's locale.
                    returnValue = float.Parse(data);
                }
                else if (typeof(T) == typeof(double))
                {
                    returnValue = double.Parse(data);
                }
                else if (typeof(T) == typeof(bool))
                {
                    returnValue = bool.Parse(data);
                }
                else if (typeof(T) == typeof(Guid))
                {
                    returnValue = Guid.Parse(data);
                }
                else
                {
                    throw new InvalidCastException();
                }

                // Unboxes the stored value back to T; the type checks above guarantee it matches.
                return (T)returnValue;
            }
            return default(T);
        }

        public byte[] GetEchoConfig(Guid assetKey, OperatingSystemFamily operatingSystem)
        {
            // Opens its own context rather than the connection used by SaveEchoFile, so config
            // requests and scan saves do not share database state.
            using (var dbContext = new DatabaseContext())
            {
                var relayConfig = _relayConfigRepository.GetEchoRelayConfig(dbContext);
                var echoAsset = _echoAssetRepository.FindById(assetKey, dbContext);
                if (echoAsset == null)
                {
                    // An unknown key gets a new unsaved EchoAsset with an empty group id, so the
                    // default group below applies.
                    echoAsset = new EchoAsset { Id = assetKey };
                }
                var echoGroupId = echoAsset.EchoGroupID != Guid.Empty ? echoAsset.EchoGroupID : _echoGroupRepository.GetDefaultGroupId(dbContext);

                // The fallback version is used for non-Windows requests and when the Windows
                // client file is absent.
                string clientVersion = "7.0.20.1";

                string clientFilePath = Path.Combine(EchoClientPath, WindowsClientName); // Gets the agent version from the location on the LWS

                if (operatingSystem == OperatingSystemFamily.Windows && File.Exists(clientFilePath))
                {
                    // For Windows the version comes from the ProductVersion of the installer
                    // executable.
                    clientVersion = FileVersionInfo.GetVersionInfo(clientFilePath).ProductVersion;
                }

                return _configManager.CreateConfig(relayConfig.AgentKey, echoGroupId, clientVersion);
            }
        }

        public bool ProcessEchoScan(byte[] scanFile, Guid assetId, DateTime scanDate)
        {
            // The uploaded payload is unzipped first. The result is true whenever SaveEchoFile
            // returns non-null, even when no asset was saved, for example for JSON of an
            // unrecognised scan type.
            byte[] unZippedFile = ZippingUtils.UnZip(scanFile);
            LSScanInfo echoAssetInfo = SaveEchoFile(unZippedFile, assetId, scanDate);
            return (echoAssetInfo != null);
        }

        public void LinkLsAgentAsset(LSScanInfo echoAssetInfo, int assetId, IDbContext dbContext)
        {
            // Without an agent id there is no agent record to link, so nothing happens.
            if (echoAssetInfo.AssetId == Guid.Empty) return;

            var lsAgentAsset = GetLsAgentAsset(echoAssetInfo.AssetId, dbContext);
            if (lsAgentAsset != null)
            {
                // An existing agent record is linked only while it has no asset; one already
                // linked keeps its AssetID even if this scan saved a different asset.
                if (lsAgentAsset.AssetID == null)
                {
                    lsAgentAsset.AssetID = assetId;
                    _echoAssetRepository.UpdateAndSave(lsAgentAsset, dbContext);
                }
            }
            else
            {
                // No record exists for this agent id, so any record already pointing at the asset
                // is replaced. For example, a reinstalled agent sending a new id for asset 42
                // removes the old record and creates a new one that keeps the old group and
                // Created date, with status New.
                lsAgentAsset = _echoAssetRepository.FindByAssetId(assetId, dbContext);
                Guid groupId = _echoGroupRepository.GetDefaultGroupId(dbContext);
                if (lsAgentAsset != null)
                {
                    groupId = lsAgentAsset.EchoGroupID;
                    _echoAssetRepository.RemoveAndSave(lsAgentAsset, dbContext);
                }

                // Created carries over from a replaced record; for a first-time asset it is the
                // scan date.
                DateTime created = lsAgentAsset != null ? lsAgentAsset.Created : echoAssetInfo.ScanDate;
                var newLsAgentAsset = new EchoAsset { Id = echoAssetInfo.AssetId, Created = created, EchoGroupID = groupId, ComputerUnique = echoAssetInfo.AssetUnique, Status = EchoAssetStatus.New, AssetID = assetId, LastChanged = echoAssetInfo.ScanDate };
                CreateLsAgentAsset(newLsAgentAsset, dbContext);
            }
        }

        public EchoAsset CreateLsAgentAsset(EchoAsset lsAgentAsset, IDbContext dbContext)
        {
            return _echoAssetRepository.AddAndSave(lsAgentAsset, dbContext);
        }

        public EchoAsset GetLsAgentAsset(Guid echoAssetId, IDbContext dbContext)
        {
            return _echoAssetRepository.FindById(echoAssetId, dbContext);
        }

        public EchoAssetStatus GetEchoAssetStatus(Guid echoAssetId, IDbContext dbContext)
        {
            // An unknown agent id reports New.
            EchoAssetStatus status = EchoAssetStatus.New;
            var asset = GetLsAgentAsset(echoAssetId, dbContext);
            if (asset != null)
            {
                var group = _echoGroupRepository.FindById(asset.EchoGroupID, dbContext);
                // A disabled group overrides the agent's own status, so every asset in that group
                // reports Disabled.
                if (group.Status == EchoAssetGroupStatus.Disabled)
                {
                    status = EchoAssetStatus.Disabled;
                }
                else
                {
                    status = asset.Status;
                }
            }

            return status;
        }

        public void DeleteEchoAsset(Guid echoAssetId, IDbContext dbContext)
        {
            _echoAssetRepository.RemoveById(echoAssetId, dbContext);
            // The removal is committed here, in the caller's context.
            dbContext.SaveChanges();
        }
        #endregion
    }
}

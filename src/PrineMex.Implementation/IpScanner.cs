/*
 * Scans one IP address, works out what kind of device answers there, and writes the result to the
 * asset tables. ScanAsset drives the flow: it builds a port scanner, resolves the MAC address, and
 * gets a first Windows guess from CheckForWindows. The SNMP credential check and JunkScans can
 * then overturn that guess, and further probes (SSH, DnsSd, UPnP/SSDP, hardware, FinalChecks) each
 * refine AssetType and other fields on the same Asset object, often reading flags set by earlier
 * probes, so their order matters. Assets judged not to be Windows go through SaveAsset, which
 * first lets CheckForDuplicates merge, skip or re-key existing rows. Assets judged to be Windows
 * go through UpdateInfoIfDelayed, which either queues them for Windows scanning or saves them as
 * unknown.
 */
using EntityFramework.Toolkit;
using Ralvorix.PassiveScanning.Domain;
using PrineMex.BL;
using PrineMex.BL.DatabaseCache;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Repositories.Vmware;
using PrineMex.DL.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Recognition;
using PrineMex.Domain.vCenter;
using PrineMex.IBL;
using PrineMex.IBL.Recognition;
using PrineMex.IBL.Vmware;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.FeatureToggling;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.IpScanning;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;
using PrineMex;
using PrineMex.BaseClasses;
using PrineMex.Helper;
using PrineMex.Interfaces;
using PrineMex.IpScanning.Protocols;
using PrineMex.Linux;
using PrineMex.Mac;
using PrineMex.Nbtstat;
using PrineMex.Recognition;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Net;
using Asset = PrineMex.BaseClasses.Asset;
using AssetError = PrineMex.Utilities.BaseClasses.AssetError;
using IAssetDeviceData = Ralvorix.Scanning.IAsset;
using IPortScanner = PrineMex.Utilities.IpScanning.IPortScanner;

/// <summary>
/// All state lives in static fields and on the Asset passed in, so every helper works by mutating
/// that Asset. AssetTypeIsExcluded is the only instance member.
/// </summary>
internal sealed class IpScanner : IIpScan
{
	/// <summary>
	/// These services are fetched from DiContainer once, when the type is first used, so the
	/// container must be configured before any IpScanner member runs.
	/// </summary>
	private static readonly IScanProgressManager _scanProgressManager = DiContainer.GetInstance<IScanProgressManager>();

	private static readonly ISsdpDiscovery _ssdpDiscovery = DiContainer.GetInstance<ISsdpDiscovery>();

	private static readonly IWarrantyScanning _warrantyScanning = DiContainer.GetInstance<IWarrantyScanning>();

	private static readonly IVCenterManager _vCenterManager = DiContainer.GetInstance<IVCenterManager>();

	private static readonly IEsxiManager _esxiManager = DiContainer.GetInstance<IEsxiManager>();

	private static readonly ICitrixScanning _citrixScanning = DiContainer.GetInstance<ICitrixScanning>();

	private static readonly ICredentialUpdater _credentialUpdater = DiContainer.GetInstance<ICredentialUpdater>();

	private static readonly IDbContextFactory _dbContextFactory = DiContainer.GetInstance<IDbContextFactory>();

	private static readonly IComputerScanning _computerScanning = DiContainer.GetInstance<IComputerScanning>();

	private static readonly IRecognitionManager _recognitionManager = DiContainer.GetInstance<IRecognitionManager>();

	private static readonly IScannedAssetRecognitionManager _scannedAssetRecognitionManager = DiContainer.GetInstance<IScannedAssetRecognitionManager>();

	/// <summary>
	/// OIDs matched exactly, after trimming, by IsWebLinkOid. A match there makes CheckSSH force an
	/// SSH scan and makes FinalChecks skip MakeSnmpWebLink. IsWebLinkOidForSave does not read this
	/// array; it accepts only one of these values.
	/// </summary>
	private static readonly string[] _deadAlternativeSnmpOidUsage = new string[]
	{
		"1.3.6.1.4.1.8072.3.2.1", "1.3.6.1.4.1.8072.3.2.2", "1.3.6.1.4.1.8072.3.2.3", "1.3.6.1.4.1.8072.3.2.4", "1.3.6.1.4.1.8072.3.2.5", "1.3.6.1.4.1.8072.3.2.6", "1.3.6.1.4.1.8072.3.2.7", "1.3.6.1.4.1.8072.3.2.8", "1.3.6.1.4.1.8072.3.2.9", "1.3.6.1.4.1.8072.3.2.10",
		"1.3.6.1.4.1.8072.3.2.11", "1.3.6.1.4.1.8072.3.2.12", "1.3.6.1.4.1.8072.3.2.14", "1.3.6.1.4.1.8072.3.2.15", "1.3.6.1.4.1.8072.3.2.16", "1.3.6.1.4.1.11.2.3.2.1", "1.3.6.1.4.1.11.2.3.2.2", "1.3.6.1.4.1.11.2.3.2.3", "1.3.6.1.4.1.11.2.3.2.4", "1.3.6.1.4.1.11.2.3.2.5",
		"1.3.6.1.4.1.11.2.3.2.6", "1.3.6.1.4.1.2.3.1.2.1", "1.3.6.1.4.1.2.3.1.2.1.1.2", "1.3.6.1.4.1.2.3.1.2.1.1.3"
	};

	/// <summary>
	/// Entry point for one address. A null asset returns at once, and e must be non-null. Results
	/// are left on the Asset and written through SaveAsset or UpdateInfoIfDelayed; nothing is
	/// returned.
	/// </summary>
	public static void ScanAsset(Asset a, IScanConfig e, IDateTimeService i)
	{
		if (a == null)
		{
			return;
		}
		// The asset-limit check uses its own short-lived connection. When the limit is reached,
		// the scan's progress entry is deleted and no probe runs at all.
		using (IDbConnection dbConnection = DB.Instance.NewDbConnection())
		{
			DB.Instance.OpenConn(dbConnection);
			if (e.IsOverAssetLimit(dbConnection))
			{
				_scanProgressManager.DeleteScan(a.IpAddress);
				return;
			}
		}
		Logging.LogSection(LogSection.ipScan, LogLevel.INFO, a, "Starting IP scan");
		Logging.LogSection(LogSection.debug, LogLevel.INFO, a, "Starting IP scan");
		// Resetting the type makes the later "== unknown" tests start from a clean state for this
		// scan.
		a.AssetType = AssetTypes.unknown;
		// A SIP port of zero or below falls back to 5060. The same value later goes into the port
		// sweeps and into the SIP test in FinalChecks.
		if (a.SipPort <= 0)
		{
			a.SipPort = 5060;
		}
		// One scanner per scan, bound to the asset's IP and ping timeout. The first probe covers
		// only 135, 139 and 445, which is all CheckForWindows reads.
		a.PortScanner = new PortScanner(a.IpAddress, a.PingTimeoutSeconds);
		a.PortScanner.ScanOpenPortTCP(135, 139, 445);
		// The MAC is looked up only when none was supplied. If the first lookup (last argument
		// false) reports flag and still yields no MAC, the fifteen-port sweep runs before a second
		// lookup with true.
		if (string.IsNullOrWhiteSpace(a.Mac))
		{
			bool flag;
			string mac = DeviceHelpers.GetMacAddress(IPAddress.Parse(a.IpAddress), out flag, 3, false);
			// The lookup result is pushed to the front of MacAddresses. The checks that follow
			// read a.Mac to see whether a usable address came back.
			a.MacAddresses.AddFirst(mac);
			Logging.LogSection(LogSection.ipScan, LogLevel.INFO, a, "Set Mac Addr to " + mac);
			if (flag && string.IsNullOrWhiteSpace(a.Mac))
			{
				IPortScanner portScanner = a.PortScanner;
				// This is the JunkScans port list plus 135, 139 and 445, with SSH defaulting to 22
				// and SIP taken from SipPort.
				int[] ports = new int[15];
				ports[0] = 135;
				ports[1] = 139;
				ports[2] = 445;
				ports[3] = 21;
				ports[4] = ((a.SshPort <= 0) ? 22 : a.SshPort);
				ports[5] = 23;
				ports[6] = 25;
				ports[7] = 80;
				ports[8] = 443;
				ports[9] = 8080;
				ports[10] = 8443;
				ports[11] = 8008;
				ports[12] = 62078;
				ports[13] = a.SipPort;
				ports[14] = 9100;
				portScanner.ScanOpenPortTCP(ports);
				a.MacAddresses.AddFirst(DeviceHelpers.GetMacAddress(IPAddress.Parse(a.IpAddress), out flag, 3, true));
			}
			// SameSubnet is set only on this path and is true only when a MAC was found. When a
			// MAC was supplied, the incoming SameSubnet stays. ScanVmware later uses it to decide
			// whether a credential is remembered by MAC or by IP.
			a.SameSubnet = !string.IsNullOrWhiteSpace(a.Mac);
			Logging.LogSection(LogSection.portScan, LogLevel.INFO, a, "ARP result: " + a.Mac);
		}
		Logging.LogSection(LogSection.ipScan, LogLevel.INFO, a, string.Format("Asset on same subnet as scan server: {0}", a.SameSubnet));
		// A known MAC gives an early manufacturer and an early recognition pass, before any
		// credentialed probe.
		if (!string.IsNullOrWhiteSpace(a.Mac))
		{
			a.Manufacturer = DeviceHelpers.GetMacManufacturer(a.Mac, e);
			Logging.LogSection(LogSection.portScan, LogLevel.INFO, a, "MAC manufacturer: " + a.Manufacturer);
			_scannedAssetRecognitionManager.SendToRecognition(a);
		}
		// Credentials for this IP and MAC are gathered once here. ScanVmware, the SNMP check and
		// SSH all draw on a.Credentials or the credential manager afterwards.
		a.Credentials.AddAll(e.CredentialManager.GetAllCredentialsForIp(a.IpAddress, a.Mac));
		// First Windows vote, based on RPC and NetBIOS. It also fills NetbiosName, Domain,
		// AssetName and AssetUnique, which the block below relies on.
		bool isWindows = CheckForWindows(a);
		// A second connection for the rest of the scan. The IDbContext built on it is shared by
		// every UpdateDeviceData call and by the Citrix pool bookkeeping.
		using (IDbConnection dbConnection = DB.Instance.NewDbConnection())
		{
			using (IDbContext dbContext = _dbContextFactory.Create(dbConnection))
			{
				DB.Instance.OpenConn(dbConnection);
				// NetBIOS fingerprint data is sent only when CheckForWindows found a NetBIOS name.
				if (!string.IsNullOrWhiteSpace(a.NetbiosName))
				{
					NetbiosData value = new NetbiosData
					{
						Domain = a.NetbiosDomain,
						HostName = a.Hostname,
						NameInDomain = a.NetbiosName
					};
					_recognitionManager.UpdateDeviceData(a, CaptureProtocol.Netbios, JsonConvert.SerializeObject(value), dbContext);
				}
				// SNMP is probed here only for assets not yet taken as Windows, with
				// isFromDeviceRecognition false. A second SNMP pass with true follows SaveAsset
				// further down.
				if (!isWindows)
				{
					isWindows = CheckForWindowsSNMP(a, dbConnection, dbContext, isWindows: false, isFromDeviceRecognition: false);
					if (a.SnmpInfo != null)
					{
						_recognitionManager.UpdateDeviceData(a, CaptureProtocol.Snmp, JsonConvert.SerializeObject(a.SnmpInfo), dbContext);
					}
				}
				// JunkScans can turn isWindows on or off from FTP, SMTP and HTTP banners, and it
				// may also set AssetType, which the next check reads.
				isWindows = JunkScans(a, isWindows, dbConnection, e, dbContext);
				// The VMware scan runs only when an earlier step already classified the asset as
				// VMware or VmwareCenter.
				if (a.AssetType == AssetTypes.VMware || a.AssetType == AssetTypes.VmwareCenter)
				{
					ScanVmware(a, e);
				}
				// Any non-empty OID marks the asset as SNMP. The SNMP web link is built unless
				// IsWebLinkOidForSave accepts the OID.
				if (a.ObjectID != string.Empty)
				{
					if (!IsWebLinkOidForSave(a.ObjectID))
					{
						DeviceHelpers.MakeSnmpWebLink(a.ObjectID, a);
					}
					a.SNMP = true;
				}
				// SSH runs after JunkScans so that SNMP, IsCisco, printer and type decisions are
				// already known. CheckSSH uses them to decide whether to skip.
				CheckSSH(a, isWindows, dbConnection);
				// With the extended fingerprint toggle on, the SSH banner and a port 23 banner are
				// sent to recognition. Port 23 was probed only in the non-Windows sweep or the
				// fifteen-port MAC sweep.
				if (FeatureTogglesProvider.IsDeviceRecognitionExtendedFingerPrintEnabled)
				{
					if (!string.IsNullOrWhiteSpace(a.SSHServer))
					{
						_recognitionManager.UpdateDeviceData(a, CaptureProtocol.Ssh, a.SSHServer, dbContext);
					}
					if (a.PortScanner.CheckOpenPortTcp(23))
					{
						string telnetBanner = Telnet.GetTelnetBanner(a.IpAddress, 23);
						if (!string.IsNullOrWhiteSpace(telnetBanner))
						{
							_recognitionManager.UpdateDeviceData(a, CaptureProtocol.Telnet, telnetBanner, dbContext);
						}
					}
				}
				Logging.LogSection(LogSection.ipScan, LogLevel.INFO, a, "Starting manufacturer scan");
				// Retries the manufacturer lookup, because a MAC may have appeared since the first
				// lookup through nbtstat, ESXi or SNMP.
				if (!string.IsNullOrWhiteSpace(a.Mac) && string.IsNullOrWhiteSpace(a.Manufacturer))
				{
					a.Manufacturer = DeviceHelpers.GetMacManufacturer(a.Mac, e);
				}
				// IsWindowsAsset is consulted for a Windows asset with no domain, or for a
				// non-Windows asset whose type is still unknown. It can only switch isWindows on
				// here, never off.
				if ((isWindows && string.IsNullOrWhiteSpace(a.Domain)) || (!isWindows && a.AssetType == AssetTypes.unknown))
				{
					if (DeviceHelpers.IsWindowsAsset(a, dbConnection, e, DB.Instance))
					{
						isWindows = true;
					}
				}
				// DnsSd, UPnP and SSDP run only for non-Windows assets. Each may change AssetType,
				// which is why the type is logged after every step.
				if (!isWindows)
				{
					Logging.LogSection(LogSection.ipScan, LogLevel.INFO, a, "Starting DnsSd scan");
					DnsSdScanner.Scan(a, e);
					Logging.LogSection(LogSection.ipScan, LogLevel.INFO, a, "Asset type is now " + a.AssetType.ToString());
					if (!a.DnsSdServices.IsNullOrEmpty())
					{
						_recognitionManager.UpdateDeviceData(a, CaptureProtocol.DnsSd, JsonConvert.SerializeObject(a.DnsSdServices), dbContext);
					}
				}
				bool upnpFound = false;
				if (!isWindows)
				{
					Logging.LogSection(LogSection.ipScan, LogLevel.INFO, a, "Starting UPNP scan");
					// upnpFound is set when UPnP returns usable data; only then is the separate SSDP
					// discovery below skipped.
					UpnpScanner.Scan(a, e, _ssdpDiscovery, ref upnpFound);
					Logging.LogSection(LogSection.ipScan, LogLevel.INFO, a, "Asset type is now " + a.AssetType.ToString());
					if (upnpFound && a.UpnpInfo != null)
					{
						_recognitionManager.UpdateDeviceData(a, CaptureProtocol.Upnp, JsonConvert.SerializeObject(a.UpnpInfo), dbContext);
					}
				}
				// SSDP is the fallback used only when the UPnP scan did not set upnpFound. Either
				// source ends up as UpnpInfo, sent under the same capture protocol.
				if (!isWindows && !upnpFound)
				{
					Logging.LogSection(LogSection.ipScan, LogLevel.INFO, a, "Starting SSDP scan");
					_ssdpDiscovery.CheckSsdp(a);
					Logging.LogSection(LogSection.ipScan, LogLevel.INFO, a, "Asset type is now " + a.AssetType.ToString());
					if (a.UpnpInfo != null)
					{
						_recognitionManager.UpdateDeviceData(a, CaptureProtocol.Upnp, JsonConvert.SerializeObject(a.UpnpInfo), dbContext);
					}
				}
				if (!isWindows)
				{
					// The hardware probe runs when SNMP gave nothing or the type is still unknown.
					// An SNMP asset with a known type skips it.
					if (!a.SNMP || a.AssetType == AssetTypes.unknown)
					{
						Logging.LogSection(LogSection.ipScan, LogLevel.INFO, a, "Starting hardware scan");
						PrineMex.IpScanning.Hardware.Hardware.CheckSpecialHardware(a, e, i);
						Logging.LogSection(LogSection.ipScan, LogLevel.INFO, a, "Asset type is now " + a.AssetType.ToString());
					}
					Logging.LogSection(LogSection.ipScan, LogLevel.INFO, a, "Starting final checks");
					if (a.AssetType == AssetTypes.Chromecast)
					{
						ChromecastDetector.TryIdentifyChromecast(a);
					}
					// FinalChecks runs only on a type that is still unknown, so it never overrides
					// a type an earlier probe set.
					if (a.AssetType == AssetTypes.unknown)
					{
						FinalChecks(a, e, i);
					}
					// The HTTP server banner becomes the model when nothing better was found,
					// except for IsCisco devices.
					if (string.IsNullOrWhiteSpace(a.Model) && !a.IsCisco && !string.IsNullOrWhiteSpace(a.HttpServer))
					{
						a.Model = a.HttpServer;
					}
				}
				// Strips a trailing ".local." by keeping Length minus 7 characters. For example,
				// "printer.local." has 14 characters and leaves 7, "printer".
				if (!string.IsNullOrEmpty(a.AssetName) && a.AssetName.EndsWith(".local."))
				{
					a.AssetName = MyStrings.Mid(a.AssetName, 0, a.AssetName.Length - 7);
				}
				// Late Windows guess for an unknown asset that has both a domain and a name and
				// answered ping with a TTL between 64 and 128, or with no TTL recorded (0). A TTL
				// of 128 qualifies; a TTL of 255 does not.
				if (!isWindows && a.AssetType == AssetTypes.unknown && !string.IsNullOrEmpty(a.Domain) && !string.IsNullOrEmpty(a.AssetName) && ((a.PingTTL >= 64 && a.PingTTL <= 128) || a.PingTTL == 0))
				{
					isWindows = true;
				}
				if (!isWindows)
				{
					// Non-Windows path. The name comes from GetAssetName's fallback chain, and
					// AssetUnique becomes IP, backslash, site id; CheckForDuplicates may later
					// replace it with the MAC.
					a.AssetName = GetAssetName(a);
					if (a.IsCisco && string.IsNullOrWhiteSpace(a.ObjectID))
					{
						a.AssetErrors.Add(new AssetError
						{
							Errortype = AssetErrorType.ADD_OID_TO_CISCO_NETWORK_DEVICE,
							ErrorText = "Enable SNMP to scan Cisco devices"
						});
					}
					a.AssetUnique = a.IpAddress + "\\" + e.SiteId;
					Logging.LogSection(LogSection.ipScan, LogLevel.INFO, a, "Starting update");
					a.DNSName = DnsHelpers.GetDnsName(a);
					ScanWithRecognition(a);
					// Saves only when something identifies the device: a type, a MAC, a DNS name,
					// a manufacturer or a model, or a pinged IP the configuration asks to keep.
					// Otherwise the asset is only logged.
					if (a.AssetType != AssetTypes.unknown || !string.IsNullOrWhiteSpace(a.Mac) || !string.IsNullOrWhiteSpace(a.DNSName) || !string.IsNullOrWhiteSpace(a.Manufacturer) || !string.IsNullOrWhiteSpace(a.Model) || (a.SavePingedIP && !a.DontPing))
					{
						// An unknown type that still qualifies for saving is stored as
						// NetworkDevice.
						if (a.AssetType == AssetTypes.unknown)
						{
							a.AssetType = AssetTypes.NetworkDevice;
						}
						SaveAsset(a, dbConnection, i, false, false);
						// The error text is matched exactly against the one CheckForDuplicates
						// adds when it keeps an existing record's SNMP data. If the two strings
						// drift apart, the second SNMP pass runs again.
						if (!(from err in a.AssetErrors
						where err.ErrorText == "SNMP was not scanned, but existing record has SNMP info."
						select err).Any())
						{
							// Second SNMP pass on the saved asset, flagged as coming from device
							// recognition. Its result is not assigned back to isWindows.
							CheckForWindowsSNMP(a, dbConnection, dbContext, isWindows, isFromDeviceRecognition: true);
							if (a.SnmpInfo != null)
							{
								_recognitionManager.UpdateDeviceData(a, CaptureProtocol.Snmp, JsonConvert.SerializeObject(a.SnmpInfo), dbContext);
							}
						}
					}
					else if (!a.DontPing)
					{
						Logging.LogSection(LogSection.OUTPUT, LogLevel.INFO, a, "Skipping: ping ok, no open ports");
						DbLogging.LogToDB(ScanningErrorType.Information, a.IpAddress + " Ping OK, no open ports", e.ThisServer);
					}
					else
					{
						Logging.LogSection(LogSection.OUTPUT, LogLevel.INFO, a, "Skipping unknown device");
					}
				}
				else
				{
					// Windows path: after recognition, UpdateInfoIfDelayed decides between the
					// Windows queue and an unknown-asset save.
					Logging.LogSection(LogSection.ipScan, LogLevel.INFO, a, "Handing off to Windows scanning");
					ScanWithRecognition(a);
					UpdateInfoIfDelayed(a, e, dbConnection, i);
				}
				// A CitrixXenServer asset gets a pool scan; an unknown asset only has its pool
				// last-tried time stamped.
				if (a.AssetType == AssetTypes.CitrixXenServer)
				{
					SetXenPoolInfo(a, e);
				}
				else if (a.AssetType == AssetTypes.unknown)
				{
					_citrixScanning.SetPoolLastTried(a.IpAddress, dbContext);
				}
				if (FeatureTogglesProvider.IsDeviceRecognitionExtendedFingerPrintEnabled)
				{
					// Every open port the scanner has checked during this scan is sent as one JSON
					// fingerprint.
					_recognitionManager.UpdateDeviceData(a, CaptureProtocol.Ports, JsonConvert.SerializeObject(a.PortScanner.GetCheckedOpenPorts()), dbContext);
				}
				DB.Instance.CloseConn(dbConnection);
			}
		}
		Logging.LogSection(LogSection.ipScan, LogLevel.INFO, a, "Ending IP scan");
		Logging.LogSection(LogSection.debug, LogLevel.INFO, a, "Ending IP scan");
		// These are cleared only after all saving is done, because SaveAsset dereferences
		// MyPrinterInfo and HardDisks without null checks.
		a.MyPrinterInfo = null;
		a.HardDisks = null;
	}

	/// <summary>
	/// Recognition first receives the scanned values and then overwrites asset fields from its
	/// result, so the order of the two calls matters.
	/// </summary>
	private static void ScanWithRecognition(IAssetDeviceData asset)
	{
		_scannedAssetRecognitionManager.SendToRecognition(asset);
		_scannedAssetRecognitionManager.ReplaceFieldsFromRecognition(asset);
	}

	/// <summary>
	/// Scans the Xen pool only when the license grants feature access and asset type id 71 is
	/// absent from the exclusion table. Both skips are logged.
	/// </summary>
	private static void SetXenPoolInfo(IAssetDeviceData a, IScanConfig config)
	{
		if (config.LicenseCache.License.HasAccessToFeatures())
		{
			if (config.TsysAssetTypeExclude.GetData(71) != null)
			{
				Logging.LogSection(LogSection.OUTPUT, LogLevel.INFO, a, "Skipping Xen Management API scan: Citrix Pool asset type excluded");
				return;
			}
			Logging.LogSection(LogSection.ipScan, LogLevel.INFO, a, "Starting Xen Management API scan");
			_citrixScanning.ScanXenserver(a, a.Credentials);
		}
		else
		{
			Logging.LogSection(LogSection.citrix, LogLevel.INFO, a, "Skipping Xen Management API scan due to outdated unlimited asset license...");
		}
	}

	/// <summary>
	/// Decides whether a suspected Windows asset goes to the Windows queue. Three routes set
	/// result: the name equals this server or a domain is already known, WMI access yields a
	/// domain, or a Windows row with the same MAC exists. A queued asset gets type windows.
	/// Otherwise the asset is saved as unknown. Exceptions are logged, and whatever result was
	/// reached is returned.
	/// </summary>
	private static bool UpdateInfoIfDelayed(Asset a, IScanConfig config, IDbConnection ADOconn, IDateTimeService dateTimeProvider)
	{
		bool result = false;
		try
		{
			if (!a.IPIgnoreWindows)
			{
				if (string.Equals(a.AssetName, config.ThisServer, StringComparison.InvariantCultureIgnoreCase) || a.Domain != string.Empty)
				{
					result = true;
					Logging.LogSection(LogSection.MULTITHREADING, LogLevel.INFO, a, "Adding to queue (1) during update windows");
				}
				if (!result)
				{
					if (a.Port135Open)
					{
						// The WMI probe runs only when Port135Open, which CheckForWindows sets
						// only after RPC answered. The probe may fill Domain, which is tested
						// next.
						_computerScanning.CheckWMIAccessIP(a, (Asset otherAsset) => _computerScanning.CheckWMIInitialAccessOK(otherAsset));
						if (a.Domain != string.Empty)
						{
							result = true;
							Logging.LogSection(LogSection.MULTITHREADING, LogLevel.INFO, a, "Found domain " + a.Domain + ", adding to queue (2) during update windows");
						}
						if (!result && !string.IsNullOrWhiteSpace(a.Mac))
						{
							DB.Instance.OpenConn(ADOconn);
							// Looks for a stored asset of the Windows type (the value passed as
							// @win) with the same MAC. On a match, its unique, name and domain are
							// adopted so the queued scan writes to that row.
							using (DataTable dataTable = DB.Instance.ExecuteDataset(ADOconn, "SELECT AssetUnique, Domain, AssetName FROM tblAssets WHERE Mac=@mac AND Assettype=@win", DB.Instance.NewDBParameter("@mac", a.Mac), DB.Instance.NewDBParameter("@win", -1)))
							{
								// The connection is closed before the rows are read, which works
								// because a filled DataTable holds its data without a connection.
								DB.Instance.CloseConn(ADOconn);
								if (dataTable.Rows.Count > 0)
								{
									result = true;
									a.AssetUnique = (dataTable.Rows[0]["AssetUnique"] as string);
									a.AssetName = (dataTable.Rows[0]["AssetName"] as string);
									a.Domain = (dataTable.Rows[0]["Domain"] as string);
									Logging.LogSection(LogSection.MULTITHREADING, LogLevel.INFO, a, "Found existing Windows asset, adding to queue (3) during update windows");
								}
							}
						}
					}
					else
					{
						Logging.LogSection(LogSection.MULTITHREADING, LogLevel.INFO, a, "Port 135 closed, logging RPC error during update windows");
						a.AssetErrors.Add(new AssetError
						{
							Errortype = AssetErrorType.NO_WIN_RPC,
							ErrorText = a.IpAddress
						});
					}
				}
				if (!result)
				{
					// Fallback save as unknown. The name is taken from Hostname, then the DNS
					// name, then the raw IP, and the unique is keyed by IP and site.
					Logging.LogSection(LogSection.MULTITHREADING, LogLevel.INFO, a, "Could not connect, save unknown asset during update windows");
					a.AssetType = AssetTypes.unknown;
					a.AssetName = a.Hostname;
					a.AssetUnique = a.IpAddress + "\\" + config.SiteId;
					if (string.IsNullOrWhiteSpace(a.Model) && !string.IsNullOrWhiteSpace(a.HttpServer))
					{
						a.Model = a.HttpServer;
					}
					if (string.IsNullOrWhiteSpace(a.AssetName))
					{
						a.DNSName = DnsHelpers.GetDnsName(a);
						a.AssetName = a.DNSName;
					}
					if (string.IsNullOrWhiteSpace(a.AssetName))
					{
						a.AssetName = a.IpAddress;
					}
					a.DNSName = DnsHelpers.GetDnsName(a);
					SaveAsset(a, ADOconn, dateTimeProvider, false, false);
				}
			}
			else
			{
				Logging.LogSection(LogSection.MULTITHREADING, LogLevel.INFO, a, "Ignoring Windows during update windows");
			}
			// With IPIgnoreKnownWindows set, an AssetUnique already in tblAssets cancels queueing.
			// SELECT 1 returns the integer 1, and a missing row returns null, which reads as 0.
			if (result && a.IPIgnoreKnownWindows)
			{
				DB.Instance.OpenConn(ADOconn);
				object known = DB.Instance.ExecuteScalar(ADOconn, "SELECT 1 FROM tblAssets WHERE AssetUnique=@AssetUnique", DB.Instance.NewDBParameter("@AssetUnique", a.AssetUnique));
				DB.Instance.CloseConn(ADOconn);
				if ((known as int?).GetValueOrDefault() > 0)
				{
					Logging.LogSection(LogSection.MULTITHREADING, LogLevel.INFO, a, "Ignoring known Windows asset during update windows");
					result = false;
				}
			}
			if (result)
			{
				a.AssetType = AssetTypes.windows;
				Logging.LogSection(LogSection.MULTITHREADING, LogLevel.INFO, a, "All checks done, adding to Windows queue during update windows");
				_scanProgressManager.AddComputerToQueue(a, false);
			}
		}
		catch (Exception ex)
		{
			Logging.Info(ex, "Error during update windows");
		}
		return result;
	}

	/// <summary>
	/// Classifies an asset that is still unknown from flags gathered earlier. The branches are
	/// tried in order and only the first match applies. For example, with port 9100 open and an SSH
	/// banner present, the device becomes a printer, because the 9100 test comes first.
	/// </summary>
	private static void FinalChecks(IAssetDeviceData a, IScanConfig e, IDateTimeService i)
	{
		if (a.IsPrinter)
		{
			a.AssetType = AssetTypes.printer;
		}
		else if (string.Equals(a.Manufacturer, "apple computer", StringComparison.InvariantCultureIgnoreCase))
		{
			a.AssetType = AssetTypes.Mac;
		}
		else if (a.IsNetwork)
		{
			a.AssetType = AssetTypes.NetworkDevice;
		}
		else if (a.PortScanner.CheckOpenPortTcp(a.SipPort) && SipPhoneScanner.DetectSipDevice(a, e, i, a.HttpData.SelectMany((HttpInfo o) => o.HttpsCertificateIssuers).ToList(), a.HttpData.SelectMany((HttpInfo s) => s.HttpHeaderWwwAuthenticate).ToList()))
		{
			a.SIP = true;
			a.AssetType = AssetTypes.PhoneSip;
		}
		else if (a.PortScanner.CheckOpenPortTcp(9100))
		{
			a.JetDirect = true;
			a.AssetType = AssetTypes.printer;
		}
		else if (a.Port139Open && a.SSHServer == string.Empty)
		{
			a.AssetType = AssetTypes.Samba;
		}
		else if (a.SSHServer != string.Empty)
		{
			if (a.ObjectID != string.Empty)
			{
				if (!IsWebLinkOid(a.ObjectID))
				{
					DeviceHelpers.MakeSnmpWebLink(a.ObjectID, a);
				}
				a.SNMP = true;
			}
			if (a.AssetType == AssetTypes.unknown)
			{
				a.AssetType = AssetTypes.Linux;
			}
		}
		else if (ListHelper.HasItems(a.HttpData))
		{
			a.AssetType = AssetTypes.WebDevice;
		}
		else if (a.SMTP)
		{
			a.AssetType = AssetTypes.SMTPServer;
		}
		else if (a.FTP)
		{
			a.AssetType = AssetTypes.FTPServer;
		}
		else if (a.SNMP)
		{
			a.AssetType = AssetTypes.NetworkDevice;
		}
		else if (a.PortScanner.CheckOpenPortTcp(23))
		{
			a.AssetType = AssetTypes.NetworkDevice;
		}
		else if (!ChromecastDetector.TryIdentifyChromecast(a) && AppleDeviceDetector.IsAppleDevice(a))
		{
			a.AssetType = AssetTypes.Ios;
		}
	}

	/// <summary>
	/// Skips SSH for Windows, SNMP, IsCisco, VMware, VmwareCenter and printer assets unless
	/// forceSsh holds. For example, an SNMP asset whose OID passes IsWebLinkOid is forced, so SSH
	/// proceeds. Further exits follow for NoSsh, a closed port, or a banner that marks the device
	/// IsCisco.
	/// </summary>
	private static void CheckSSH(Asset a, bool isWindows, IDbConnection ADOconn)
	{
		Logging.LogSection(LogSection.ipScan, LogLevel.INFO, a, "Starting SSH scan");
		bool forceSsh = a.AssetType == AssetTypes.Linux || a.AssetType == AssetTypes.Mac || a.AssetType == AssetTypes.Unix || (!string.IsNullOrWhiteSpace(a.ObjectID) && (IsWebLinkOid(a.ObjectID) || IsDellOid(a.ObjectID)));
		if ((isWindows || a.SNMP || a.IsCisco || a.AssetType == AssetTypes.VMware || a.AssetType == AssetTypes.VmwareCenter || a.IsPrinter) && !forceSsh)
		{
			string reason = "type=" + a.AssetType.ToString() + ",";
			if (isWindows)
			{
				reason += " Windows,";
			}
			if (a.SNMP)
			{
				reason += " SNMP,";
			}
			if (a.IsCisco)
			{
				reason += " Cisco,";
			}
			if (a.AssetType == AssetTypes.VMware)
			{
				reason += " VMware server,";
			}
			if (a.AssetType == AssetTypes.VmwareCenter)
			{
				reason += " VMware vCenter,";
			}
			if (a.IsPrinter)
			{
				reason += " printer,";
			}
			if (!string.IsNullOrWhiteSpace(a.ObjectID))
			{
				reason = reason + " OID=" + a.ObjectID + ",";
			}
			// Builds the skip reason and trims the trailing separator. "type=printer, SNMP,
			// printer," becomes "type=printer, SNMP, printer".
			reason = reason.Trim(',', ' ');
			Logging.LogSection(LogSection.ssh, LogLevel.INFO, "Skipping SSH scan for " + a.IpAddress + ": " + reason);
			return;
		}
		// An SSH port of zero or below means 22, the same default used by the port sweeps.
		int sshPort = ((a.SshPort <= 0) ? 22 : a.SshPort);
		if (a.NoSsh)
		{
			Logging.LogSection(LogSection.ssh, LogLevel.INFO, "Skipping SSH scan for " + a.IpAddress + ": SSH scan disabled");
			return;
		}
		if (!a.PortScanner.CheckOpenPortTcp(sshPort))
		{
			Logging.LogSection(LogSection.ssh, LogLevel.INFO, "Skipping SSH scan for " + a.IpAddress + ": port " + sshPort.ToString() + " closed");
			return;
		}
		// CheckSsh fills SSHServer with the banner. A banner containing "cisco" in any case sets
		// IsCisco and returns before RunSsh tries any credential.
		DeviceHelpers.CheckSsh(a, sshPort);
		if (!string.IsNullOrWhiteSpace(a.SSHServer) && a.SSHServer.ToLowerInvariant().Contains("cisco"))
		{
			Logging.LogSection(LogSection.ssh, LogLevel.INFO, "Skipping SSH scan for " + a.IpAddress + ": detected Cisco network device");
			a.IsCisco = true;
			return;
		}
		// RunSsh takes the credential manager from the global ScanConfig rather than from the
		// config passed to ScanAsset.
		DeviceHelpers.RunSsh(a, ADOconn, ServiceStarter.ScanConfig.CredentialManager);
	}

	/// <summary>
	/// Tries each VMWARE-family credential in turn until one logs in. An ESXi scan is used for the
	/// VMware type, and also for VmwareCenter when the license lacks feature access. A vCenter scan
	/// is used otherwise. After the loop, a failure leaves exactly one asset error describing why.
	/// Unexpected exceptions are only logged.
	/// </summary>
	private static void ScanVmware(IAssetDeviceData a, IScanConfig config)
	{
		Logging.LogSection(LogSection.ipScan, LogLevel.INFO, a, "Starting VMware scan");
		try
		{
			if (a.AssetType == AssetTypes.VmwareCenter)
			{
				// A vCenter gets a placeholder hostname made from "VMware " and its IP.
				a.Hostname = "VMware " + a.IpAddress;
			}
			bool loggedIn = false;
			Exception exception = null;
			List<ICredential> vmwareCredentials = a.Credentials.Get(CredentialFamily.VMWARE);
			for (int i = 0; i < vmwareCredentials.Count; i++)
			{
				ICredential credential = vmwareCredentials[i];
				if (a.AssetType == AssetTypes.VMware || (a.AssetType == AssetTypes.VmwareCenter && !config.LicenseCache.License.HasAccessToFeatures()))
				{
					if (a.AssetType == AssetTypes.VmwareCenter && !config.LicenseCache.License.HasAccessToFeatures())
					{
						Logging.LogSection(LogSection.ipScan, LogLevel.INFO, a, "Replaced VMware vCenter with VMware ESXi scan due to obsolete unlimited asset license...");
					}
					// Credentials typed VMWARE_CENTER are skipped on the ESXi path. The exception
					// left from an earlier attempt is kept, so the error handling after the loop
					// can still see it.
					if (credential.Type == CredentialType.VMWARE_CENTER)
					{
						continue;
					}
					DeviceHelpers.ScanEsxi(a, credential, out exception);
					// ESXi details are copied only when the type is not VmwareCenter. In the
					// licence downgrade case the ESXi scan runs, but these fields are left
					// unchanged.
					if (exception == null && a.AssetType != AssetTypes.VmwareCenter)
					{
						Esxi esxi = a.Esxi;
						if (esxi != null)
						{
							List<VmwareNetwork> networkDevices = esxi.NetworkDevices;
							if (networkDevices != null)
							{
								foreach (VmwareNetwork item in networkDevices)
								{
									a.MacAddresses.AddLast(item.Mac);
								}
							}
							// A missing uptime becomes 0, which SaveAsset stores as NULL.
							a.Uptime = esxi.UpTime.GetValueOrDefault();
							a.Hostname = esxi.Hostname ?? string.Empty;
							a.Model = esxi.Model ?? string.Empty;
							a.Manufacturer = esxi.Vendor ?? string.Empty;
							a.SerialNumber = esxi.Serial ?? string.Empty;
						}
					}
				}
				else
				{
					DeviceHelpers.ScanVcenter(a, credential, out exception);
					if (exception == null)
					{
						VmwareProductInfo productInfo = a.VCenter.ProductInfo;
						if (productInfo != null)
						{
							a.Manufacturer = productInfo.Vendor;
							a.OSVersion = productInfo.FullName;
						}
					}
				}
				// Only a SoapException adds an error inside the loop. Any other exception simply
				// moves on to the next credential, and the last one is examined after the loop.
				if (exception != null)
				{
					loggedIn = false;
					System.Web.Services.Protocols.SoapException ex = exception as System.Web.Services.Protocols.SoapException;
					if (ex != null)
					{
						string soapError = "Soap error when scanning VMware on asset " + a.AssetUnique + ". Actor: " + ex.Actor + ", Code: " + ex.Code.Name + ", Error: " + ex.Message;
						if (ex.Detail != null)
						{
							soapError = soapError + " XML:\r\n\t" + ex.Detail.OuterXml;
						}
						a.AssetErrors.Add(new AssetError
						{
							Errortype = AssetErrorType.VMWARE_FAIL,
							ErrorText = (string.IsNullOrWhiteSpace(ex.Message) ? ex.GetType().Name : ex.Message)
						});
						Logging.DBG(soapError);
					}
				}
				else
				{
					loggedIn = true;
					a.LoginSucceeded = true;
					// On success, the working credential is remembered by MAC when the asset is on
					// the same subnet, and by IP otherwise.
					config.CredentialManager.SetCorrectCredentialForIpMacAddress(a.SameSubnet ? a.Mac : a.IpAddress, CredentialFamily.VMWARE, credential.ID);
				}
				if (loggedIn)
				{
					break;
				}
			}
			// Reports an error when no login succeeded, or when neither Esxi nor VCenter data was
			// produced. The checks are made in order: no credentials, a rejected username or
			// password, another exception, and finally an unknown error.
			if (!loggedIn || (a.Esxi == null && a.VCenter == null))
			{
				if (vmwareCredentials.Count == 0)
				{
					string errorText = "No Vmware ESXi credentials defined.";
					if (a.AssetType == AssetTypes.VmwareCenter)
					{
						errorText = "No VCenter credentials defined.";
					}
					a.AssetErrors.Add(new AssetError
					{
						Errortype = AssetErrorType.ASSET_CREDENTIALS,
						ErrorText = errorText
					});
				}
				else if (exception != null && (exception.Message.ToLowerInvariant().Contains("incorrect user name or password") || exception.Message.ToLowerInvariant().Contains("bad username or password")))
				{
					string credentialsError = "Could not scan VMware ESXi with credentials";
					if (a.AssetType == AssetTypes.VmwareCenter)
					{
						credentialsError = "Could not scan VCenter with credentials";
					}
					foreach (ICredential triedCredential in vmwareCredentials)
					{
						// Lists only credentials of the matching kind. For example, a VmwareCenter
						// asset tried with a VMWARE credential "a" and a VMWARE_CENTER credential
						// "b" reports only "b", and the trailing comma is trimmed.
						if ((a.AssetType != AssetTypes.VmwareCenter || triedCredential.Type == CredentialType.VMWARE_CENTER) && (a.AssetType != AssetTypes.VMware || triedCredential.Type == CredentialType.VMWARE))
						{
							credentialsError = credentialsError + " " + triedCredential.DisplayName + " - " + triedCredential.Username + ",";
						}
					}
					List<AssetError> assetErrors = a.AssetErrors;
					AssetError credentialsFailure = new AssetError
					{
						Errortype = AssetErrorType.CREDENTIALS_FAILURE,
						ErrorText = credentialsError.Trim(',')
					};
					assetErrors.Add(credentialsFailure);
				}
				else if (exception != null)
				{
					a.AssetErrors.Add(new AssetError
					{
						Errortype = AssetErrorType.VMWARE_FAIL,
						ErrorText = exception.Message
					});
				}
				else
				{
					a.AssetErrors.Add(new AssetError
					{
						Errortype = AssetErrorType.VMWARE_FAIL,
						ErrorText = "Unknown error"
					});
				}
			}
		}
		catch (Exception ex)
		{
			Logging.DBG(a, ex, "VMware");
		}
	}

	/// <summary>
	/// Grabs FTP and SMTP banners, sweeps common ports and runs up to four HTTP probes, updating
	/// the asset and returning the revised Windows verdict. The duplicate flags force a banner grab
	/// when a stored MAC-less non-Windows row at this IP already has that banner. Otherwise,
	/// Windows or SNMP assets skip it.
	/// </summary>
	private static bool JunkScans(IAssetDeviceData a, bool isWindows, IDbConnection ADOconn, IScanConfig config, IDbContext dbContext)
	{
		DuplicateFlags duplicateFlags = CheckExistingDuplicate(a, ADOconn);
		Logging.LogSection(LogSection.ipScan, LogLevel.INFO, a, "Starting various scans");
		// Ports 21 and 25 are probed first, because the banner checks below read their open state.
		a.PortScanner.ScanOpenPortTCP(21, 25);
		// FTP is grabbed for assets that are neither Windows nor SNMP, or whenever the duplicate
		// flag is set. An SNMP asset with no FTP flag skips it, and the reason is logged.
		if ((!isWindows && !a.SNMP) || (duplicateFlags & DuplicateFlags.FtpBanner) == DuplicateFlags.FtpBanner)
		{
			if (a.PortScanner.CheckOpenPortTcp(21))
			{
				a.FTP = true;
				a.FtpHeader = a.PortScanner.GetPortHeader(a.IpAddress, 21, a.FtpHeader);
				if (FeatureTogglesProvider.IsDeviceRecognitionExtendedFingerPrintEnabled && !string.IsNullOrWhiteSpace(a.FtpHeader))
				{
					_recognitionManager.UpdateDeviceData(a, CaptureProtocol.Ftp, a.FtpHeader, dbContext);
				}
				// A banner containing this text marks the asset as Windows. FtpHeader is used
				// without a null check here, unlike in the log line below.
				if (a.FtpHeader.CaseInsensitiveContains("microsoft ftp service"))
				{
					isWindows = true;
				}
				Logging.LogSection(LogSection.portScan, LogLevel.INFO, a, "FTP: " + a.FtpHeader?.TrimEnd('\0', '\r', '\n'));
			}
			else
			{
				Logging.LogSection(LogSection.portScan, LogLevel.INFO, a, "No FTP");
			}
		}
		else
		{
			string ftpReason = "Skipping FTP";
			if (isWindows)
			{
				ftpReason += ", Windows";
			}
			if (a.SNMP)
			{
				ftpReason += ", SNMP";
			}
			if ((duplicateFlags & DuplicateFlags.FtpBanner) == DuplicateFlags.FtpBanner)
			{
				ftpReason += ", duplicate with FTP";
			}
			Logging.LogSection(LogSection.portScan, LogLevel.INFO, a, ftpReason);
		}
		// SMTP is skipped only for SNMP assets without the duplicate flag; unlike FTP, a Windows
		// verdict does not skip it.
		if (!a.SNMP || (duplicateFlags & DuplicateFlags.SmtpBanner) == DuplicateFlags.SmtpBanner)
		{
			if (a.PortScanner.CheckOpenPortTcp(25))
			{
				a.SMTP = true;
				a.SMTPHeader = a.PortScanner.GetPortHeader(a.IpAddress, 25, a.SMTPHeader);
				// Banner texts are tried in order and the first match wins. One switches Windows
				// on; the other two switch it off and set Linux or Unix.
				if (a.SMTPHeader.ToLowerInvariant().Contains("microsoft esmtp mail service"))
				{
					isWindows = true;
				}
				else if (a.SMTPHeader.ToLowerInvariant().Contains("phne_"))
				{
					isWindows = false;
					a.AssetType = AssetTypes.Linux;
				}
				else if (a.SMTPHeader.ToLowerInvariant().Contains("hp-ux"))
				{
					isWindows = false;
					a.AssetType = AssetTypes.Unix;
				}
				Logging.LogSection(LogSection.portScan, LogLevel.INFO, a, "SMTP: " + a.SMTPHeader?.TrimEnd('\0', '\r', '\n'));
			}
			else
			{
				Logging.LogSection(LogSection.portScan, LogLevel.INFO, a, "No SMTP");
			}
		}
		else
		{
			string smtpReason = "Skipping SMTP";
			if (a.SNMP)
			{
				smtpReason += ", SNMP";
			}
			if ((duplicateFlags & DuplicateFlags.SmtpBanner) == DuplicateFlags.SmtpBanner)
			{
				smtpReason += ", duplicate with SMTP";
			}
			Logging.LogSection(LogSection.portScan, LogLevel.INFO, a, smtpReason);
		}
		// The full sweep runs only for non-Windows assets. CheckSSH, the telnet banner,
		// FinalChecks and the HTTP probes all read these results later.
		if (!isWindows)
		{
			IPortScanner portScanner = a.PortScanner;
			int[] ports = new int[12];
			ports[0] = 21;
			ports[1] = ((a.SshPort <= 0) ? 22 : a.SshPort);
			ports[2] = 23;
			ports[3] = 25;
			ports[4] = 80;
			ports[5] = 443;
			ports[6] = 8080;
			ports[7] = 8443;
			ports[8] = 8008;
			ports[9] = 62078;
			ports[10] = a.SipPort;
			ports[11] = 9100;
			portScanner.ScanOpenPortTCP(ports);
		}
		if (isWindows)
		{
			Logging.LogSection(LogSection.http, LogLevel.INFO, a, "Skipping HTTP, Windows detected");
		}
		else
		{
			// HttpScanner receives isWindows by reference and may switch it on, which then blocks
			// the remaining HTTP probes.
			HttpScanner.Scan(80, HTTPProtocol.HTTP, a, config, ref isWindows);
		}
		// Port 443 is still probed for the VMware type; only IsCisco, VmwareCenter, Linux and
		// Windows assets skip it.
		if (!isWindows && !a.IsCisco && a.AssetType != AssetTypes.VmwareCenter && a.AssetType != AssetTypes.Linux)
		{
			HttpScanner.Scan(443, HTTPProtocol.HTTPS, a, config, ref isWindows);
		}
		else
		{
			string httpsReason = "Skipping HTTPS";
			if (isWindows)
			{
				httpsReason += ", Windows detected";
			}
			if (a.IsCisco)
			{
				httpsReason += ", Cisco detected";
			}
			if (a.AssetType == AssetTypes.VMware)
			{
				httpsReason += ", VMware server detected";
			}
			if (a.AssetType == AssetTypes.VmwareCenter)
			{
				httpsReason += ", VMware vCenter detected";
			}
			if (a.AssetType == AssetTypes.Linux)
			{
				httpsReason += ", Linux detected";
			}
			Logging.LogSection(LogSection.http, LogLevel.INFO, a, httpsReason);
		}
		// Port 8080 is only a fallback, used when no HTTP result exists yet; 8443 below plays the
		// same role for HTTPS.
		if (!isWindows && !a.IsCisco && a.AssetType != AssetTypes.VMware && a.AssetType != AssetTypes.VmwareCenter && a.AssetType != AssetTypes.Linux && !a.HttpData.Any((HttpInfo info) => info.HttpProtocol == HTTPProtocol.HTTP))
		{
			HttpScanner.Scan(8080, HTTPProtocol.HTTP, a, config, ref isWindows);
		}
		else
		{
			string http8080Reason = "Skipping HTTP 8080";
			if (isWindows)
			{
				http8080Reason += ", Windows detected";
			}
			if (a.IsCisco)
			{
				http8080Reason += ", Cisco detected";
			}
			if (a.AssetType == AssetTypes.VMware)
			{
				http8080Reason += ", VMware server detected";
			}
			if (a.AssetType == AssetTypes.VmwareCenter)
			{
				http8080Reason += ", VMware vCenter detected";
			}
			if (a.AssetType == AssetTypes.Linux)
			{
				http8080Reason += ", Linux detected";
			}
			Logging.LogSection(LogSection.http, LogLevel.INFO, a, http8080Reason);
		}
		if (!isWindows && !a.IsCisco && a.AssetType != AssetTypes.VMware && a.AssetType != AssetTypes.VmwareCenter && a.AssetType != AssetTypes.Linux && !a.HttpData.Any((HttpInfo info) => info.HttpProtocol == HTTPProtocol.HTTPS))
		{
			HttpScanner.Scan(8443, HTTPProtocol.HTTPS, a, config, ref isWindows);
		}
		else
		{
			string http8443Reason = "Skipping HTTP 8443";
			if (isWindows)
			{
				http8443Reason += ", Windows detected";
			}
			if (a.IsCisco)
			{
				http8443Reason += ", Cisco detected";
			}
			if (a.AssetType == AssetTypes.VMware)
			{
				http8443Reason += ", VMware server detected";
			}
			if (a.AssetType == AssetTypes.VmwareCenter)
			{
				http8443Reason += ", VMware vCenter detected";
			}
			if (a.AssetType == AssetTypes.Linux)
			{
				http8443Reason += ", Linux detected";
			}
			Logging.LogSection(LogSection.http, LogLevel.INFO, a, http8443Reason);
		}
		Logging.LogSection(LogSection.MULTITHREADING, LogLevel.INFO, a, "Port checks done, result: " + (isWindows ? "Windows" : "not Windows"));
		// Condenses HttpData into flat fields. The title is the first non-blank title of either
		// protocol, while the HTTP and HTTPS servers are each taken from their own protocol. Each
		// field is an empty string when nothing is found.
		if (ListHelper.HasItems(a.HttpData))
		{
			a.HTTP = a.HttpData.Any((HttpInfo info) => info.HttpProtocol == HTTPProtocol.HTTP);
			a.HTTPS = a.HttpData.Any((HttpInfo info) => info.HttpProtocol == HTTPProtocol.HTTPS);
			a.HttpTitle = a.HttpData.FirstOrDefault((HttpInfo info) => !string.IsNullOrWhiteSpace(info.HttpTitle))?.HttpTitle ?? string.Empty;
			a.HttpServer = a.HttpData.FirstOrDefault((HttpInfo info) => info.HttpProtocol == HTTPProtocol.HTTP && !string.IsNullOrWhiteSpace(info.HttpServer))?.HttpServer ?? string.Empty;
			a.HttpsServer = a.HttpData.FirstOrDefault((HttpInfo info) => info.HttpProtocol == HTTPProtocol.HTTPS && !string.IsNullOrWhiteSpace(info.HttpServer))?.HttpServer ?? string.Empty;
			if (FeatureTogglesProvider.IsDeviceRecognitionExtendedFingerPrintEnabled)
			{
				_recognitionManager.UpdateDeviceData(a, CaptureProtocol.Http, JsonConvert.SerializeObject(a.HttpData), dbContext);
			}
		}
		return isWindows;
	}

	/// <summary>
	/// Decides whether the address is Windows from RPC, NetBIOS, nbtstat and SMB answers, and fills
	/// name, domain and unique along the way. The verdict comes from the RPC and SSH step; a
	/// NetBIOS major version from 1 to 4 can clear it, and an "mshome" domain can set it.
	/// </summary>
	private static bool CheckForWindows(IAssetDeviceData a)
	{
		bool result = false;
		Logging.LogSection(LogSection.ipScan, LogLevel.INFO, a, "Starting port scan");
		bool port135Open = a.PortScanner.CheckOpenPortTcp(135);
		bool rpcAnswered = false;
		if (port135Open)
		{
			rpcAnswered = DeviceHelpers.CheckRpc(a.IpAddress);
		}
		// Port135Open needs both an open port and an RPC answer; UpdateInfoIfDelayed later uses it
		// to decide whether WMI is worth trying.
		a.Port135Open = (port135Open && rpcAnswered);
		Logging.LogSection(LogSection.MULTITHREADING, LogLevel.INFO, a, "Port 135 " + (port135Open ? ("open, RPC probe " + (rpcAnswered ? "successful" : "failed")) : "closed"));
		if (a.Port135Open)
		{
			// With RPC answering, the asset counts as Windows unless a readable SSH banner
			// contains "sun" or "hpn". A closed SSH port or NoSsh leaves it as Windows.
			int sshPort = (a.SshPort <= 0) ? 22 : a.SshPort;
			if (a.NoSsh || !a.PortScanner.CheckOpenPortTcp(sshPort))
			{
				result = true;
			}
			else
			{
				DeviceHelpers.CheckSsh(a, sshPort);
				if (string.IsNullOrWhiteSpace(a.SSHServer) || !a.SSHServer.ToLowerInvariant().Contains("sun"))
				{
					if (!a.SSHServer.CaseInsensitiveContains("hpn"))
					{
						result = true;
					}
					else
					{
						Logging.LogSection(LogSection.MULTITHREADING, LogLevel.INFO, a, "HP-UX RPC is not Windows, SSH: " + a.SSHServer);
					}
				}
				else
				{
					Logging.LogSection(LogSection.MULTITHREADING, LogLevel.INFO, a, "Sun RPC is not Windows, SSH: " + a.SSHServer);
				}
			}
		}
		a.Port139Open = a.PortScanner.CheckOpenPortTcp(139);
		Logging.LogSection(LogSection.MULTITHREADING, LogLevel.INFO, a, "Port 139 " + (a.Port139Open ? "open" : "closed"));
		a.Port445Open = a.PortScanner.CheckOpenPortTcp(445);
		Logging.LogSection(LogSection.MULTITHREADING, LogLevel.INFO, a, "Port 445 " + (a.Port445Open ? "open" : "closed"));
		if (a.Port139Open || a.Port445Open)
		{
			Logging.LogSection(LogSection.MULTITHREADING, LogLevel.INFO, a, "Trying GetNetBiosInfo From Net Api");
			DeviceHelpers.GetNetBiosInfo(a);
			if (!string.IsNullOrWhiteSpace(a.NetbiosName))
			{
				Logging.LogSection(LogSection.MULTITHREADING, LogLevel.INFO, a, "Netbios name:" + a.NetbiosName + ", version: " + a.VersionMajor + "." + a.VersionMinor);
				// A non-zero major version below 5 clears the verdict. "4" gives false, while "0"
				// and "10" leave the verdict unchanged. int.Parse expects numeric text here.
				if (int.Parse(a.VersionMajor) < 5 && int.Parse(a.VersionMajor) != 0)
				{
					result = false;
					if (string.IsNullOrWhiteSpace(a.Description))
					{
						a.Description = a.NetbiosDomain + "\\" + a.NetbiosName + " " + a.VersionMajor + "." + a.VersionMinor;
					}
					a.Hostname = a.AssetName;
					a.AssetUnique = a.NetbiosDomain + "\\" + a.NetbiosName + "\\" + ServiceStarter.ScanConfig.SiteId;
				}
				else
				{
					a.Hostname = a.NetbiosDomain + "\\" + a.NetbiosName;
					a.AssetUnique = a.NetbiosDomain + "\\" + a.NetbiosName + "\\" + ServiceStarter.ScanConfig.SiteId;
				}
			}
			else
			{
				Logging.LogSection(LogSection.MULTITHREADING, LogLevel.INFO, a, "GetNetBiosInfo From Net Api failed");
			}
		}
		// Nbtstat runs when the name, the domain or the MAC is still missing. It overwrites the
		// name and domain only with non-empty values, appends its MAC last, and recomputes the
		// manufacturer from a.Mac.
		if (string.IsNullOrWhiteSpace(a.NetbiosName) || string.IsNullOrWhiteSpace(a.NetbiosDomain) || string.IsNullOrWhiteSpace(a.Mac))
		{
			Logging.LogSection(LogSection.MULTITHREADING, LogLevel.INFO, a, "Trying Nbtstat");
			NbtstatProbeResult nbtstatProbeResult = NbtstatProbe.NetbiosProbe(IPAddress.Parse(a.IpAddress));
			if (nbtstatProbeResult != null)
			{
				Logging.LogSection(LogSection.MULTITHREADING, LogLevel.INFO, a, "Domain and name from netbios: " + nbtstatProbeResult.DomainName + "\\" + nbtstatProbeResult.ComputerName);
				if (!string.IsNullOrEmpty(nbtstatProbeResult.ComputerName))
				{
					a.AssetName = nbtstatProbeResult.ComputerName;
					a.NetbiosName = nbtstatProbeResult.ComputerName;
				}
				if (!string.IsNullOrEmpty(nbtstatProbeResult.DomainName))
				{
					a.Domain = nbtstatProbeResult.DomainName;
					a.NetbiosDomain = nbtstatProbeResult.DomainName;
				}
				string macAddress = nbtstatProbeResult.MacAddress;
				Logging.LogSection(LogSection.MULTITHREADING, LogLevel.INFO, a, "MAC from netbios: " + macAddress + " (previous: " + a.Mac + ")");
				a.MacAddresses.AddLast(macAddress);
				a.Manufacturer = DeviceHelpers.GetMacManufacturer(a.Mac, ServiceStarter.ScanConfig);
			}
			else
			{
				Logging.LogSection(LogSection.MULTITHREADING, LogLevel.INFO, a, "Nbtstat failed");
			}
			// The "mshome" check, which ignores case, sits inside the nbtstat block. It therefore
			// applies only when that block ran, and it can switch the verdict on even after the
			// version rule switched it off.
			if (string.Equals(a.Domain, "mshome", StringComparison.InvariantCultureIgnoreCase))
			{
				Logging.LogSection(LogSection.MULTITHREADING, LogLevel.INFO, a, "Mshome workgroup");
				result = true;
			}
		}
		// SMB is read when port 445 is open and the domain is blank or contains control
		// characters. For example, a domain with an embedded NUL character triggers a fresh read.
		if (a.Port445Open && (string.IsNullOrWhiteSpace(a.Domain) || a.Domain.Any(char.IsControl)))
		{
			Logging.LogSection(LogSection.MULTITHREADING, LogLevel.INFO, a, "Trying SMB Netbios");
			if (string.IsNullOrWhiteSpace(a.NetbiosName) || string.IsNullOrWhiteSpace(a.NetbiosDomain) || a.Domain.Any(char.IsControl))
			{
				Dictionary<string, string> netBiosInfoViaSMB = SmbInfoReader.ReadSmbSystemInfo(IPAddress.Parse(a.IpAddress));
				if (!netBiosInfoViaSMB.IsNullOrEmpty())
				{
					string computerName;
					if (netBiosInfoViaSMB.TryGetValue("ComputerName", out computerName))
					{
						a.AssetName = computerName;
						a.NetbiosName = computerName;
					}
					string domain;
					if (netBiosInfoViaSMB.TryGetValue("Domain", out domain))
					{
						a.Domain = domain;
						a.NetbiosDomain = domain;
					}
					Logging.LogSection(LogSection.MULTITHREADING, LogLevel.INFO, a, "Domain and name from netbios via SMB: '" + domain + "\\" + computerName + "'");
				}
			}
			// The DNS fallback keeps the first label: "host1.corp.example" gives "host1".
			// IsAssetNameDerivedFromDns records where the name came from.
			if (string.IsNullOrWhiteSpace(a.AssetName) || a.AssetName.Any(char.IsControl))
			{
				Logging.LogSection(LogSection.MULTITHREADING, LogLevel.INFO, a, "Trying IP to DNS conversion");
				a.DNSName = DnsHelpers.GetDnsName(a);
				if (!string.IsNullOrWhiteSpace(a.DNSName))
				{
					a.IsAssetNameDerivedFromDns = true;
					a.AssetName = (a.DNSName.Contains(".") ? a.DNSName.Split('.')[0] : a.DNSName);
				}
				Logging.LogSection(LogSection.MULTITHREADING, LogLevel.INFO, a, "Ip to DNS conversion done");
			}
			// The "localhost" hostname rewrite happens only inside the port 445 block.
			if (string.Equals(a.Hostname, "localhost", StringComparison.InvariantCultureIgnoreCase))
			{
				a.Hostname = "Nas-Localhost";
			}
		}
		// This overwrites any unique set above. Domain "WORKGROUP", name "PC01" and site S give
		// "WORKGROUP\PC01\S"; an empty domain gives "\PC01\S".
		if (!string.IsNullOrWhiteSpace(a.AssetName))
		{
			a.AssetUnique = a.Domain + "\\" + a.AssetName + "\\" + ServiceStarter.ScanConfig.SiteId;
		}
		Logging.LogSection(LogSection.MULTITHREADING, LogLevel.INFO, a, "Windows checks done, result: " + (result ? "Windows" : "not Windows"));
		return result;
	}

	/// <summary>
	/// Returns flags for a stored non-Windows asset at this IP with no MAC that already holds an
	/// FTP or SMTP banner. MAX over no rows is NULL, so the CASE yields 0 and the result is none.
	/// </summary>
	private static DuplicateFlags CheckExistingDuplicate(IAssetDeviceData asset, IDbConnection conn)
	{
		Logging.LogSection(LogSection.ipScan, LogLevel.INFO, asset, "Checking existing duplicate");
		DuplicateFlags foundDuplicate = DuplicateFlags.none;
		using (DbDataAdapter dbDataAdapter = DB.Instance.NewDbDataAdapter())
		{
			dbDataAdapter.SelectCommand = DB.Instance.NewDbCommand("SELECT   CASE WHEN MAX(CASE WHEN (FTPheader <> '' AND FTPheader IS NOT NULL) THEN 1 ELSE 0 END) = 1 THEN 1 ELSE 0 END AS FTPheader,   CASE WHEN MAX(CASE WHEN (SMTPheader <> '' AND SMTPheader IS NOT NULL) THEN 1 ELSE 0 END) = 1 THEN 1 ELSE 0 END AS SMTPheader FROM tblAssets a    JOIN tblAssetCustom c on a.AssetID = c.AssetID WHERE    (Mac = '' OR Mac IS NULL)   AND IPAddress = @ip   AND Assettype <> @windows ", conn);
			DB.Instance.AddParameterWithValue(dbDataAdapter.SelectCommand, "@ip", asset.IpAddress);
			DB.Instance.AddParameterWithValue(dbDataAdapter.SelectCommand, "@windows", -1);
			DataTable dataTable = new DataTable();
			try
			{
				// Fill opens a closed connection itself and closes it again; the CloseConn after
				// this block leaves the shared connection closed, so later callers reopen it.
				dbDataAdapter.Fill(dataTable);
				foreach (DataRow row in dataTable.Rows)
				{
					if (Convert.ToBoolean(row["FTPheader"]))
					{
						foundDuplicate |= DuplicateFlags.FtpBanner;
					}
					if (Convert.ToBoolean(row["SMTPheader"]))
					{
						foundDuplicate |= DuplicateFlags.SmtpBanner;
					}
				}
			}
			finally
			{
				dataTable.Dispose();
			}
		}
		DB.Instance.CloseConn(conn);
		return foundDuplicate;
	}

	/// <summary>
	/// Name fallback chain: AssetName, Hostname, DNS name (which is stored on the asset), then a
	/// name derived from the type. For example, with nothing else set, the HTTP title "Login" gives
	/// "Login", and no title gives the manufacturer, a space and the IP.
	/// </summary>
	public static string GetAssetName(IAssetDeviceData a)
	{
		string name = a.AssetName;
		if (!string.IsNullOrWhiteSpace(name))
		{
			return name;
		}
		name = a.Hostname;
		if (!string.IsNullOrWhiteSpace(name))
		{
			return name;
		}
		a.DNSName = DnsHelpers.GetDnsName(a);
		name = a.DNSName;
		if (!string.IsNullOrWhiteSpace(name))
		{
			return name;
		}
		if (a.AssetType == AssetTypes.Ios)
		{
			name = "Ipad/Iphone " + a.IpAddress;
		}
		else if (a.AssetType != AssetTypes.VMware && a.AssetType != AssetTypes.VmwareCenter)
		{
			if (!string.IsNullOrWhiteSpace(a.HttpTitle))
			{
				name = MyStrings.Left(a.HttpTitle, 50);
			}
			else
			{
				name = a.Manufacturer + " " + a.IpAddress.Trim();
			}
		}
		else
		{
			name = "VMware " + a.IpAddress.Trim();
		}
		return name;
	}

	/// <summary>
	/// Hands the SNMP-family credentials to the credential updater and then ORs in IsWindowsSnmp. A
	/// true input therefore always stays true.
	/// </summary>
	private static bool CheckForWindowsSNMP(Asset a, IDbConnection conn, IDbContext dbContext, bool isWindows, bool isFromDeviceRecognition)
	{
		Logging.LogSection(LogSection.ipScan, LogLevel.INFO, a, "Starting SNMP scan");
		List<ICredential> snmpCredentials = new List<ICredential>();
		snmpCredentials.AddRange(a.Credentials.Get(CredentialFamily.SNMP));
		_credentialUpdater.UpdateCredentials(a, snmpCredentials, conn, dbContext, isFromDeviceRecognition);
		isWindows |= a.IsWindowsSnmp;
		Logging.LogSection(LogSection.MULTITHREADING, LogLevel.INFO, a, "SNMP Windows check done, result: " + (isWindows ? "Windows" : "not Windows"));
		return isWindows;
	}

	/// <summary>
	/// Writes tblAssets, then tblAssetCustom, then the detail tables, and finally the asset errors.
	/// It returns null when the type is excluded, a similar Windows asset exists, the duplicate
	/// check says Skip, or a new row would exceed the asset limit; in those cases nothing is
	/// counted as processed. Exceptions inside are logged and the asset is still returned.
	/// </summary>
	public static Asset SaveAsset(Asset a, IDbConnection conn, IDateTimeService dateTimeProvider, bool updatedByDeviceRecognition, bool isLsAgentScan)
	{
		using (DataTable dataTable = new DataTable())
		{
			using (DbDataAdapter dbDataAdapter = DB.Instance.NewDbDataAdapter())
			{
				Logging.LogSection(LogSection.OUTPUT, LogLevel.INFO, a, "Starting update checks");
				try
				{
					if (IsExcludedFromScanning(a))
					{
						Logging.LogSection(LogSection.OUTPUT, LogLevel.INFO, a, "Skipping: asset type excluded");
						return null;
					}
					// The duplicate check needs an IP, or a VmwareCenter asset with at least one
					// MAC.
					if (!string.IsNullOrWhiteSpace(a.IpAddress) || (a.AssetType == AssetTypes.VmwareCenter && a.MacAddresses != null && a.MacAddresses.Any()))
					{
						DuplicateResult duplicateResult = CheckForDuplicates(a, conn, dateTimeProvider);
						if (duplicateResult == DuplicateResult.SimilarWindowsAsset)
						{
							Logging.DBG("Skipping unknown device " + a.IpAddress + ", found similar Windows asset. Check credentials for IP-range scanning");
							Logging.LogSection(LogSection.OUTPUT, LogLevel.INFO, a, "Skipping unknown device, found similar Windows asset");
							return null;
						}
						// On Skip, CheckForDuplicates has already pointed AssetID at the best
						// match, so the scan errors are logged against that existing row.
						if (duplicateResult == DuplicateResult.Skip)
						{
							_computerScanning.DeleteOldScanErrors(a, conn);
							foreach (AssetError error in a.AssetErrors)
							{
								DbLogging.LogAssetError(error.Errortype, a.AssetIdNumeric, error.ErrorText, conn);
							}
							Logging.LogSection(LogSection.OUTPUT, LogLevel.INFO, a, "Skipping: error while checking duplicates");
							return null;
						}
					}
					// The lookup runs by AssetUnique, which CheckForDuplicates may have just
					// rewritten to the MAC, on both the asset and the stored row.
					dbDataAdapter.SelectCommand = DB.Instance.NewDbCommand("select * from tblAssets where AssetUnique=@AssetUnique", conn);
					DB.Instance.AddParameterWithValue(dbDataAdapter.SelectCommand, "@AssetUnique", a.AssetUnique);
					dbDataAdapter.Fill(dataTable);
					DateTime now = dateTimeProvider.GetDatabaseDateTime();
					DataRow dataRow;
					if (dataTable.Rows.Count == 0)
					{
						Logging.LogSection(LogSection.OUTPUT, LogLevel.INFO, a, "Adding new asset");
						if (ServiceStarter.ScanConfig.IsOverAssetLimit(conn))
						{
							return null;
						}
						dataRow = dataTable.NewRow();
						dataRow["AssetUnique"] = a.AssetUnique;
						dataRow["Ipaddress"] = a.IpAddress;
						// An IP that cannot be turned into a number is stored as NULL.
						dataRow["IPnumeric"] = (object)IpTools.IPtoIPnumeric(a.IpAddress) ?? DBNull.Value;
						dataRow["Mac"] = ServiceStarter.ScanConfig.MacAddressBlackListFilter.Filter(a.Mac);
						dataRow["ManualMAC"] = false;
						dataRow["Domain"] = a.Domain;
						dataRow["AssetType"] = a.AssetType;
						dataRow["Assetname"] = MyStrings.Left(a.AssetName.Trim(), 200);
						dataRow["Description"] = MyStrings.Left(a.Description.Trim(), 250);
						dataRow["ServiceVersion"] = ServiceStarter.ScanConfig.ServiceVersion;
						dataRow["FirstSeen"] = now;
						dataRow["siteID"] = ServiceStarter.ScanConfig.SiteId;
						if (a.Uptime != 0L)
						{
							dataRow["uptime"] = a.Uptime;
						}
						else
						{
							dataRow["uptime"] = DBNull.Value;
						}
						dataRow["lasttried"] = now;
						// For SSH-capable assets that are not NoSsh, LastSeen is set only after a
						// successful login; every other asset is marked seen on each save.
						if (!a.NoSsh && (a.SSHServer != string.Empty || a.AssetType == AssetTypes.Linux || a.AssetType == AssetTypes.Unix || a.AssetType == AssetTypes.VMware || a.AssetType == AssetTypes.Mac || a.AssetType == AssetTypes.VmwareCenter))
						{
							if (a.LoginSucceeded)
							{
								dataRow["LastSeen"] = now;
							}
						}
						else
						{
							dataRow["LastSeen"] = now;
						}
						dataRow["LocationID"] = ServiceStarter.ScanConfig.TsysIPLocations.GetLocationIdForIp(a.IpAddress);
						dataTable.Rows.Add(dataRow);
						Logging.LogSection(LogSection.assetUpdate, LogLevel.INFO, "Creating new asset with IP " + a.IpAddress + ", unique " + a.AssetUnique + " and type " + a.AssetType.ToString());
					}
					else
					{
						Logging.LogSection(LogSection.OUTPUT, LogLevel.INFO, a, "Updating existing asset");
						dataRow = dataTable.Rows[0];
						dataRow.BeginEdit();
						string oldIpAddress = Utils.FixDbNull<string>(dataRow["Ipaddress"]);
						if (string.IsNullOrWhiteSpace(oldIpAddress) || !IpTools.IsPrivateIp(oldIpAddress) || string.IsNullOrWhiteSpace(a.IpAddress) || !IpTools.IsPublicIp(a.IpAddress))
						{
							dataRow["Ipaddress"] = a.IpAddress;
							dataRow["IPnumeric"] = (object)IpTools.IPtoIPnumeric(a.IpAddress) ?? DBNull.Value;
						}
						if (!Utils.FixDbNull<bool>(dataRow["ManualMAC"]))
						{
							dataRow["Mac"] = a.Mac;
						}
						// Unless the type is locked, any new type other than NetworkDevice
						// replaces the stored one.
						if (!Utils.Locked(dataRow["AssetTypeLock"]))
						{
							if (dataRow["AssetType"] == (object)"1" || a.AssetType != AssetTypes.NetworkDevice)
							{
								dataRow["AssetType"] = a.AssetType;
							}
						}
						// For Mac, VMware and VmwareCenter assets, the name is refreshed only when
						// their detailed scan produced data; other types refresh it whenever the
						// name is not locked.
						if (a.AssetType == AssetTypes.Mac)
						{
							if (a.MacScanResult != null && a.MacScanResult.MacOSInfo != null && !Utils.Locked(dataRow["Assetnamelock"]))
							{
								dataRow["Assetname"] = MyStrings.Left(a.AssetName.Trim(), 200);
							}
						}
						else if (a.AssetType == AssetTypes.VMware)
						{
							if (a.Esxi != null && !Utils.Locked(dataRow["Assetnamelock"]))
							{
								dataRow["Assetname"] = MyStrings.Left(a.AssetName.Trim(), 200);
							}
						}
						else if (a.AssetType == AssetTypes.VmwareCenter)
						{
							if (a.VCenter != null && !Utils.Locked(dataRow["Assetnamelock"]))
							{
								dataRow["Assetname"] = MyStrings.Left(a.AssetName.Trim(), 200);
							}
						}
						else if (!Utils.Locked(dataRow["Assetnamelock"]))
						{
							dataRow["Assetname"] = MyStrings.Left(a.AssetName.Trim(), 200);
						}
						if (!Utils.Locked(dataRow["Descriptionlock"]))
						{
							dataRow["Description"] = MyStrings.Left(a.Description.Trim(), 250);
						}
						// An empty domain does not erase a stored one, except for the windows
						// type.
						if (a.AssetType == AssetTypes.windows || !string.IsNullOrEmpty(a.Domain))
						{
							dataRow["Domain"] = a.Domain;
						}
						if (!string.IsNullOrEmpty(ServiceStarter.ScanConfig.SiteId))
						{
							dataRow["siteID"] = ServiceStarter.ScanConfig.SiteId;
						}
						if (a.Uptime != 0L)
						{
							dataRow["uptime"] = a.Uptime;
						}
						else
						{
							dataRow["uptime"] = DBNull.Value;
						}
						dataRow["lasttried"] = now;
						if (!a.NoSsh && (a.SSHServer != string.Empty || a.AssetType == AssetTypes.Linux || a.AssetType == AssetTypes.VMware || a.AssetType == AssetTypes.Mac || a.AssetType == AssetTypes.VmwareCenter))
						{
							if (a.LoginSucceeded)
							{
								dataRow["LastSeen"] = now;
							}
						}
						else
						{
							dataRow["LastSeen"] = now;
						}
						dataRow["ServiceVersion"] = ServiceStarter.ScanConfig.ServiceVersion;
						dataRow["LocationID"] = ServiceStarter.ScanConfig.TsysIPLocations.GetLocationIdForIp(a.IpAddress);
						dataRow.EndEdit();
						Logging.LogSection(LogSection.assetUpdate, LogLevel.INFO, "Editing existing asset " + dataRow["assetid"]?.ToString() + " with IP " + a.IpAddress + ", unique " + a.AssetUnique + " and type " + a.AssetType.ToString());
					}
					// Scanserver and LastIPScan are stamped only for a plain IP scan; the LsAgent
					// path stamps its own columns instead.
					if (!updatedByDeviceRecognition && !isLsAgentScan)
					{
						dataRow["Scanserver"] = ServiceStarter.ScanConfig.ThisServer;
						dataRow["LastIPScan"] = now;
					}
					if (isLsAgentScan)
					{
						dataRow["Scanserver"] = ServiceStarter.ScanConfig.ThisServer;
						dataRow["LsAgentVersion"] = a.LsAgentVersion;
						dataRow["LastLsAgent"] = now;
					}
					// ScannedBy is a bit set. For example, a stored IpScan on an IP scan gets
					// a.ScannedBy added; a stored None on an AssetRadar scan becomes AssetRadar
					// alone.
					ScannedBy scannedBy = (ScannedBy)Utils.FixDbNullInt(dataRow["ScannedBy"]);
					if (a.ScanMethod == ScanMethod.AssetRadar)
					{
						dataRow["ScannedBy"] = (scannedBy == ScannedBy.AssetRadar || scannedBy == ScannedBy.None) ? ScannedBy.AssetRadar : (a.ScannedBy | ScannedBy.AssetRadar);
						dataRow["LastAssetRadarScan"] = now;
					}
					else if ((scannedBy & ScannedBy.IpScan) != ScannedBy.IpScan)
					{
						dataRow["ScannedBy"] = scannedBy | ScannedBy.IpScan;
					}
					else
					{
						dataRow["ScannedBy"] = scannedBy | a.ScannedBy;
					}
					TableUpdater.UpdateTable(dbDataAdapter, "UpdateDevice", dataTable, conn);
					// The id is read back by AssetUnique, because a newly inserted row gets its id
					// from the database.
					int assetId = GetAssetId(a.AssetUnique, conn);
					a.AssetID = assetId.ToString();
					// The commands are cleared so that commands built for tblAssets are not reused
					// against tblAssetCustom.
					dbDataAdapter.InsertCommand = null;
					dbDataAdapter.DeleteCommand = null;
					dbDataAdapter.UpdateCommand = null;
					dbDataAdapter.SelectCommand = DB.Instance.NewDbCommand("select * from tblAssetCustom where assetid =@assetid", conn);
					DB.Instance.AddParameterWithValue(dbDataAdapter.SelectCommand, "@assetid", a.AssetIdNumeric);
					// Reset also drops the old schema, which is needed because tblAssetCustom has
					// different columns.
					dataTable.Reset();
					dbDataAdapter.Fill(dataTable);
					bool isNew;
					// A new custom row starts in state 1; an existing one is set active only when
					// this server's MAKEACTIVE flag is on.
					if (dataTable.Rows.Count == 0)
					{
						isNew = true;
						dataRow = dataTable.NewRow();
						dataTable.Rows.Add(dataRow);
						dataRow.BeginEdit();
						dataRow["AssetiD"] = a.AssetID;
						dataRow["State"] = 1;
					}
					else
					{
						isNew = false;
						dataRow = dataTable.Rows[0];
						dataRow.BeginEdit();
						if (ServiceStarter.ScanConfig.TsysAsServersCache.ThisServer.MAKEACTIVE)
						{
							dataRow["State"] = 1;
						}
					}
					dataRow["HTTPTitle"] = MyStrings.Left(a.HttpTitle.Trim(), 500);
					dataRow["SnmpOID"] = MyStrings.Left(a.ObjectID.Trim(), 150);
					dataRow["HttpServer"] = MyStrings.Left(a.HttpServer.Replace("\0", string.Empty).Trim(), 500);
					dataRow["HttpsServer"] = MyStrings.Left(a.HttpsServer.Replace("\0", string.Empty).Trim(), 500);
					dataRow["FTPheader"] = MyStrings.Left(a.FtpHeader.Replace("\0", string.Empty).Trim(), 500);
					dataRow["SMTPheader"] = MyStrings.Left(a.SMTPHeader.Replace("\0", string.Empty).Trim(), 500);
					dataRow["DNSName"] = MyStrings.Left(a.DNSName.Replace("\0", string.Empty).Trim(), 500);
					dataRow["SSHServer"] = MyStrings.Left(a.SSHServer.Trim(), 255);
					dataRow["DmidecodeError"] = a.DmidecodeNotInstalled;
					dataRow["Printerstatus"] = a.MyPrinterInfo.PrinterStatus;
					dataRow["HardwareVersion"] = MyStrings.Left(a.HardwareVersion.Trim(), 50);
					dataRow["SoftwareVersion"] = MyStrings.Left(a.SoftwareVersion.Trim(), 50);
					dataRow["FirmwareVersion"] = MyStrings.Left(a.FirmwareVersion.Trim(), 50);
					dataRow["DeviceVersion"] = MyStrings.Left(a.DeviceVersion.Trim(), 50);
					int printedPages;
					// Page counters are stored only when they parse as int: "12345" is kept and ""
					// becomes NULL. The same holds for the colour and mono counters.
					if (int.TryParse(a.MyPrinterInfo.PrintedPages, out printedPages))
					{
						dataRow["Printedpages"] = printedPages.ToString();
					}
					else
					{
						dataRow["Printedpages"] = DBNull.Value;
					}
					int printedColorPages;
					if (int.TryParse(a.MyPrinterInfo.PrintedColorPages, out printedColorPages))
					{
						dataRow["PrintedColorPages"] = printedColorPages.ToString();
					}
					else
					{
						dataRow["PrintedColorPages"] = DBNull.Value;
					}
					int printedMonoPages;
					if (int.TryParse(a.MyPrinterInfo.PrintedMonoPages, out printedMonoPages))
					{
						dataRow["PrintedMonoPages"] = printedMonoPages.ToString();
					}
					else
					{
						dataRow["PrintedMonoPages"] = DBNull.Value;
					}
					// Locked columns are respected on existing rows only; a new row always takes
					// the scanned values.
					if (isNew || !Utils.Locked(dataRow["Locationlock"]))
					{
						dataRow["Location"] = MyStrings.Left(a.Location.Trim(), 300);
					}
					if (isNew || !Utils.Locked(dataRow["Manufacturerlock"]))
					{
						dataRow["Manufacturer"] = MyStrings.Left(a.Manufacturer.Trim(), 200);
					}
					if (isNew || !Utils.Locked(dataRow["Contactlock"]))
					{
						dataRow["Contact"] = MyStrings.Left(a.Contact.Trim(), 200);
					}
					if (isNew || !Utils.Locked(dataRow["Modellock"]))
					{
						dataRow["Model"] = MyStrings.Left(a.Model.Trim(), 200);
					}
					if (isNew || !Utils.Locked(dataRow["serialnumberlock"]))
					{
						if (!string.IsNullOrEmpty(a.SerialNumber))
						{
							dataRow["Serialnumber"] = MyStrings.Left(a.SerialNumber.Trim(), 100);
						}
						else
						{
							dataRow["Serialnumber"] = string.Empty;
						}
					}
					if (isNew || !Utils.Locked(dataRow["LockSystemSKU"]))
					{
						if (!string.IsNullOrEmpty(a.SystemSKU))
						{
							dataRow["SystemSku"] = MyStrings.Left(a.SystemSKU.Trim(), 200);
						}
						else
						{
							dataRow["SystemSku"] = string.Empty;
						}
					}
					dataRow["Lastchanged"] = dateTimeProvider.GetDatabaseDateTime();
					ExtraDebugInfoEx.UpdateAssetWWWHeaders(a.DebugInfo, dataRow, ServiceStarter.ScanConfig);
					dataRow.EndEdit();
					TableUpdater.UpdateTable(dbDataAdapter, "UpdateDeviceCust", dataTable, conn);
					_computerScanning.DeleteOldScanErrors(a, conn);
					DiContainer.GetInstance<IScanHistory>().LogScan(a, conn);
					// Adds an AssetID-only link row unless one with AssetGroupID 0 already exists
					// for this asset.
					DB.Instance.ExecuteNonQuery(conn, "INSERT INTO tblassetgrouplink (AssetID) select AssetID from tblAssets where AssetID = @AssetID and AssetID not in (select AssetID from tblassetgrouplink where AssetGroupID=0)", DB.Instance.NewDBParameter("@AssetID", a.AssetIdNumeric));
					// Linux, Unix and Mac assets with no SSH banner get an SSH error, unless SSH
					// is disabled for them.
					if (!a.NoSsh && a.AssetType == AssetTypes.Linux && a.SSHServer == string.Empty)
					{
						a.AssetErrors.Add(new AssetError
						{
							Errortype = AssetErrorType.LINUX_SSH,
							ErrorText = string.Empty
						});
					}
					if (!a.NoSsh && a.AssetType == AssetTypes.Unix && a.SSHServer == string.Empty)
					{
						a.AssetErrors.Add(new AssetError
						{
							Errortype = AssetErrorType.UNIX_SSH,
							ErrorText = string.Empty
						});
					}
					if (!a.NoSsh && a.AssetType == AssetTypes.Mac && a.SSHServer == string.Empty)
					{
						a.AssetErrors.Add(new AssetError
						{
							Errortype = AssetErrorType.MAC_SSH,
							ErrorText = string.Empty
						});
					}
					// Each detail table is saved only when its data exists. HardDisks and
					// MyPrinterInfo.Toners must be non-null here.
					if (a.HardDisks.Count > 0)
					{
						SaveHarddisks(a, conn);
					}
					if (a.MyPrinterInfo.Toners.Count > 0)
					{
						SaveToners(a, conn);
					}
					if (a.SnmpInterfaceInfo != null)
					{
						SaveSNMPInfo(a, conn, dateTimeProvider);
					}
					if (a.AssetType == AssetTypes.VmwareCenter && a.VCenter != null)
					{
						// Detail rows need the numeric id; AssetID holds the value GetAssetId
						// returned.
						a.VCenter.AssetId = int.Parse(a.AssetID);
						SaveVCenterInfo(a, conn);
					}
					if (a.AssetType == AssetTypes.VMware && a.Esxi != null)
					{
						a.Esxi.AssetId = int.Parse(a.AssetID);
						SaveEsxiInfo(a, conn);
					}
					if (a.MacScanResult != null)
					{
						new MacRepository().SaveMacInfo(a, conn);
					}
					if (a.LinuxScanResult != null)
					{
						new LinuxScanningRepository().SaveLinuxInfo(a, conn);
					}
					if (a.MacAddresses.Any())
					{
						SaveMacAddresses(a, conn);
					}
					if (a.UpsSnmpInfo != null)
					{
						SaveUpsSnmpInfo(a, conn);
					}
					if (a.Relations != null)
					{
						SaveRelations(a, conn);
					}
					// Errors are written last, so the SSH errors added above are included; the old
					// ones were removed by DeleteOldScanErrors earlier.
					foreach (AssetError error in a.AssetErrors)
					{
						Logging.LogSection(LogSection.OUTPUT, LogLevel.INFO, a, "Adding error: " + error.Errortype.ToString() + " - " + error.ErrorText);
						DbLogging.LogAssetError(error.Errortype, a.AssetIdNumeric, error.ErrorText, conn);
					}
				}
				catch (Exception ex)
				{
					Logging.Info(a, ex);
				}
			}
		}
		ServiceStarter.ScanConfig.IncrementTotalProcessed();
		if (!string.IsNullOrWhiteSpace(a.SerialNumber) && !string.IsNullOrWhiteSpace(a.Manufacturer))
		{
			_warrantyScanning.AddAssetIfNeeded(a, conn);
		}
		DB.Instance.CloseConn(conn);
		return a;
	}

	/// <summary>
	/// Builds a throwaway asset only to reuse the type-exclusion lookup.
	/// </summary>
	public bool AssetTypeIsExcluded(AssetTypes a)
	{
		Asset asset = new Asset
		{
			AssetType = a
		};
		return IsExcludedFromScanning(asset);
	}

	private static bool IsExcludedFromScanning(Asset asset)
	{
		return ServiceStarter.ScanConfig.TsysAssetTypeExclude.GetData((int)asset.AssetType) != null;
	}

	/// <summary>
	/// Finds stored rows that describe the same device, keeps the best one, merges the others into
	/// it, and deletes them. It re-keys the kept row to the asset's unique and returns Skip when
	/// the new scan holds less data than the kept row.
	/// </summary>
	private static DuplicateResult CheckForDuplicates(Asset asset, IDbConnection dbConnection, IDateTimeService dateTimeProvider)
	{
		// A known MAC replaces AssetUnique, so MAC-keyed rows win over IP-keyed ones.
		if (!string.IsNullOrWhiteSpace(asset.Mac))
		{
			asset.AssetUnique = asset.Mac;
		}
		Logging.LogSection(LogSection.assetUpdate, LogLevel.INFO, asset, "Starting duplicate check for asset with MAC addresses " + string.Join(", ", asset.MacAddresses));
		// For two MACs this gives "@mac_0,@mac_1"; with none it is empty, which selects the
		// IP-only queries.
		string macParameters = string.Join(",", asset.MacAddresses.Select((string macAddress, int index) => "@mac_" + index));
		DuplicateCandidateList candidates = new DuplicateCandidateList();
		bool manualMac = false;
		// An unknown asset whose IP (when no MAC is known) or any MAC matches a stored Windows
		// asset returns SimilarWindowsAsset at once, before any merge.
		if (asset.AssetType == AssetTypes.unknown)
		{
			List<IDbDataParameter> parameters = new List<IDbDataParameter>();
			string cmdText;
			if (string.IsNullOrWhiteSpace(macParameters))
			{
				cmdText = "SELECT COUNT(1) FROM tblAssets WHERE IPAddress = @ip AND Assettype = @windows";
				parameters.Add(DB.Instance.NewDBParameter("@ip", asset.IpAddress));
				parameters.Add(DB.Instance.NewDBParameter("@windows", -1));
			}
			else
			{
				cmdText = "SELECT COUNT(1) FROM (\n  SELECT DISTINCT(a.AssetID) \n  FROM tblAssets a LEFT JOIN tblAssetMacAddress m on a.AssetID = m.AssetID \n  WHERE Assettype = @windows AND \n  (     m.Mac IN (" + macParameters + ") \n    OR \n    a.Mac IN (" + macParameters + ") \n  )\n) tmp";
				parameters.AddRange(asset.MacAddresses.Select((string macAddress, int index) => DB.Instance.NewDBParameter("@mac_" + index, macAddress)));
				parameters.Add(DB.Instance.NewDBParameter("@windows", -1));
			}
			DB.Instance.OpenConn(dbConnection);
			object windowsCount = DB.Instance.ExecuteScalar(dbConnection, cmdText, parameters.ToArray());
			int result;
			if (windowsCount != null && int.TryParse(windowsCount.ToString(), out result) && result > 0)
			{
				return DuplicateResult.SimilarWindowsAsset;
			}
		}
		using (DbDataAdapter dbDataAdapter = DB.Instance.NewDbDataAdapter())
		{
			using (DataTable dataTable = new DataTable())
			{
				// Each banner column matches when the stored value is blank, the new value is
				// blank, or the two are equal. Stored "X" with new "" matches; stored "X" with new
				// "Y" does not.
				string query = "SELECT DISTINCT a.AssetID, a.AssetUnique, a.ManualMAC, a.HostTypeId, a.Mac,\r\n                                CASE WHEN b.macCount IS NULL THEN 0 ELSE b.macCount END AS macCount, \r\n                                CASE WHEN c.SnmpOID IS NULL OR c.SnmpOid = '' THEN 0 ELSE 1 END AS OidFound\r\n                                FROM tblAssets a \r\n                                LEFT JOIN (SELECT AssetID, COUNT(1) macCount  FROM tblAssetMacAddress m GROUP BY AssetID) b on a.AssetID = b.AssetID \r\n                                INNER JOIN tblAssetCustom c on a.AssetID = c.AssetID \r\n                                LEFT JOIN tblAssetMacAddress m ON a.AssetID = m.AssetID \r\n                                WHERE a.Assettype <> @windows AND a.IPAddress <> '' AND a.IPAddress IS NOT NULL AND \r\n                                (\r\n                                    (\r\n                                        a.IPAddress=@ip AND \r\n                                        (c.HttpServer   IS NULL OR c.HttpServer   = '' OR @httpServer   = CAST('' AS nvarchar(500 )) OR c.HttpServer   = @httpServer  ) AND \r\n                                        (c.HttpsServer  IS NULL OR c.HttpsServer  = '' OR @httpsServer  = CAST('' AS nvarchar(500 )) OR c.HttpsServer  = @httpsServer ) AND \r\n                                        (c.HTTPTitle    IS NULL OR c.HTTPTitle    = '' OR @httpTitle    = CAST('' AS nvarchar(1000)) OR c.HTTPTitle    = @httpTitle   ) AND \r\n                                        (c.FTPheader    IS NULL OR c.FTPheader    = '' OR @ftpHeader    = CAST('' AS nvarchar(500 )) OR c.FTPheader    = @ftpHeader   ) AND \r\n                                        (c.SMTPheader   IS NULL OR c.SMTPheader   = '' OR @smtpHeader   = CAST('' AS nvarchar(500 )) OR c.SMTPheader   = @smtpHeader  ) AND \r\n                                        (c.SSHServer    IS NULL OR c.SSHServer    = '' OR @sshServer    = CAST('' AS nvarchar(255 )) OR c.SSHServer    = @sshServer   ) AND \r\n                                        (c.Serialnumber IS NULL OR c.Serialnumber = '' OR @serialnumber = CAST('' AS nvarchar(100 )) OR c.Serialnumber = @serialnumber)";
				// With no MACs, only the IP-and-banner branch applies. With MACs, that branch also
				// needs the stored row to have no MACs, and any row sharing a MAC is added.
				if (string.IsNullOrWhiteSpace(macParameters))
				{
					query += ")\r\n                                )";
				}
				else if (ServiceStarter.ScanConfig.IsSqlServer && ServiceStarter.ScanConfig.SqlServerVersion >= 10)
				{
					query += " AND (CASE WHEN b.macCount IS NULL THEN 0 ELSE b.macCount END <= 0 AND (a.Mac = '' OR a.Mac IS NULL))\r\n                                 )\r\n                                 OR m.Mac IN (SELECT Mac FROM @maclist) \r\n                                 OR a.Mac IN (SELECT Mac FROM @maclist)\r\n                             )";
				}
				else
				{
					query = query + " AND (CASE WHEN b.macCount IS NULL THEN 0 ELSE b.macCount END <= 0 AND (a.Mac = '' OR a.Mac IS NULL)) \r\n                                ) \r\n                                OR m.Mac IN (" + macParameters + ") \r\n                                OR a.Mac IN (" + macParameters + ")\r\n                            ) ";
				}
				using (DbCommand dbCommand = DB.Instance.NewDbCommand(query, dbConnection))
				{
					DB.Instance.AddParameterWithValue(dbCommand, "@ip", asset.IpAddress);
					DB.Instance.AddParameterWithValue(dbCommand, "@windows", -1);
					DB.Instance.AddParameterWithValue(dbCommand, "@httpServer", MyStrings.Left((asset.HttpServer == null) ? string.Empty : asset.HttpServer.Replace("\0", string.Empty).Trim(), 500));
					DB.Instance.AddParameterWithValue(dbCommand, "@httpsServer", MyStrings.Left((asset.HttpsServer == null) ? string.Empty : asset.HttpsServer.Replace("\0", string.Empty).Trim(), 500));
					DB.Instance.AddParameterWithValue(dbCommand, "@httpTitle", MyStrings.Left((asset.HttpTitle == null) ? string.Empty : asset.HttpTitle.Replace("\0", string.Empty).Trim(), 1000));
					DB.Instance.AddParameterWithValue(dbCommand, "@ftpHeader", MyStrings.Left((asset.FtpHeader == null) ? string.Empty : asset.FtpHeader.Replace("\0", string.Empty).Trim(), 500));
					DB.Instance.AddParameterWithValue(dbCommand, "@smtpHeader", MyStrings.Left((asset.SMTPHeader == null) ? string.Empty : asset.SMTPHeader.Replace("\0", string.Empty).Trim(), 500));
					DB.Instance.AddParameterWithValue(dbCommand, "@sshServer", MyStrings.Left((asset.SSHServer == null) ? string.Empty : asset.SSHServer.Replace("\0", string.Empty).Trim(), 255));
					DB.Instance.AddParameterWithValue(dbCommand, "@serialnumber", MyStrings.Left((asset.SerialNumber == null) ? string.Empty : asset.SerialNumber.Replace("\0", string.Empty).Trim(), 100));
					if (ServiceStarter.ScanConfig.IsSqlServer && ServiceStarter.ScanConfig.SqlServerVersion >= 10)
					{
						DataTable macList = new DataTable();
						macList.Columns.Add("Mac");
						foreach (string macAddress in asset.MacAddresses)
						{
							macList.Rows.Add(macAddress);
						}
						System.Data.SqlClient.SqlParameter sqlParameter = new System.Data.SqlClient.SqlParameter("@maclist", macList)
						{
							SqlDbType = SqlDbType.Structured,
							TypeName = "MacList"
						};
						dbCommand.Parameters.Add(sqlParameter);
					}
					else
					{
						foreach (KeyValuePair<string, string> item in asset.MacAddresses.Select((string macAddress, int index) => new KeyValuePair<string, string>(macAddress, "@mac_" + index)))
						{
							DB.Instance.AddParameterWithValue(dbCommand, item.Value, item.Key);
						}
					}
					dbDataAdapter.SelectCommand = dbCommand;
					dbDataAdapter.Fill(dataTable);
				}
				foreach (DataRow row in dataTable.Rows)
				{
					DuplicateCandidate candidate = new DuplicateCandidate();
					candidate.SetAssetId(Utils.FixDbNullInt(row["AssetId"]));
					candidate.SetAssetUnique(row["AssetUnique"].ToString());
					candidate.SetMac(row["Mac"].ToString());
					candidate.SetMacCount(Convert.ToInt32(row["macCount"]));
					candidate.SetHasOid(Convert.ToBoolean(row["OidFound"]));
					candidate.SetHostTypeId((row["HostTypeId"] != DBNull.Value) ? new int?(Convert.ToInt16(row["HostTypeId"])) : null);
					candidates.AddCandidate(candidate);
					// manualMac ends up holding the value from the last row read.
					manualMac = Convert.ToBoolean(row["ManualMAC"]);
				}
			}
		}
		// The sentinel MAC count of -1 lets any real candidate win. With no candidates, bestMatch
		// keeps AssetId 0 and a null unique, so the unique update below runs against id 0 and
		// UniqueUpdated is returned.
		DuplicateCandidate bestMatch = new DuplicateCandidate();
		bestMatch.SetMacCount(-1);
		foreach (DuplicateCandidate candidate in candidates)
		{
			// Most MACs wins, and a tie goes to the one with an OID. A with 2 MACs and no OID, B
			// with 2 MACs and an OID, and C with 1 MAC give B.
			if (candidate.GetMacCount() > bestMatch.GetMacCount() || (candidate.GetMacCount() == bestMatch.GetMacCount() && candidate.HasOid() && !bestMatch.HasOid()))
			{
				bestMatch = candidate;
			}
			Logging.LogSection(LogSection.assetUpdate, LogLevel.INFO, asset, "Found possible duplicate with assetID: " + candidate.GetAssetId().ToString() + ", unique: " + candidate.GetAssetUnique() + ", " + candidate.GetMacCount().ToString() + " MAC addresses and " + (candidate.HasOid() ? "OID" : "no OID"));
		}
		DbContextFactory dbContextFactory = new DbContextFactory();
		VcenterRepository vcenterRepository = new VcenterRepository(dbContextFactory);
		// Every other candidate is logged as a merge, merged into the best match, stripped of its
		// vCenter records, and deleted.
		foreach (DuplicateCandidate candidate in candidates)
		{
			if (candidate.GetAssetId() != bestMatch.GetAssetId())
			{
				Asset duplicate = new Asset
				{
					AssetID = candidate.GetAssetId().ToString(),
					AssetUnique = candidate.GetAssetUnique()
				};
				duplicate.MacAddresses.AddFirst(candidate.GetMac());
				Asset otherAsset = new Asset
				{
					AssetID = asset.AssetID,
					AssetUnique = asset.AssetUnique
				};
				otherAsset.MacAddresses.AddFirst(asset.Mac);
				_computerScanning.AddMergeLoggingAndComment(otherAsset, duplicate, dbConnection, "[MERGE] Removing duplicate asset with id " + candidate.GetAssetId().ToString() + " and unique " + candidate.GetAssetUnique() + " while scanning " + asset.IpAddress + ", writing to asset with id " + bestMatch.GetAssetId().ToString() + " and unique " + bestMatch.GetAssetUnique() + " instead.", string.Empty);
				_computerScanning.MergeAssets(candidate.GetAssetId(), bestMatch.GetAssetId(), dbConnection);
				using (DataTable vcenters = DB.Instance.ExecuteDataset(dbConnection, "SELECT VcenterID FROM tblVmwareVcenters WHERE AssetID=@AssetID", DB.Instance.NewDBParameter("@AssetID", candidate.GetAssetId())))
				{
					using (IDbContext dbContext = dbContextFactory.Create())
					{
						foreach (DataRow vcenterRow in vcenters.Rows)
						{
							vcenterRepository.RemoveVCenter(Utils.FixDbNullInt(vcenterRow["VcenterID"]), dbContext);
						}
					}
				}
				DB.Instance.ExecuteNonQuery(dbConnection, "delete from tblAssets where AssetId=@assetId", DB.Instance.NewDBParameter("@assetId", candidate.GetAssetId()));
			}
			else
			{
				Logging.LogSection(LogSection.assetUpdate, LogLevel.INFO, asset, "Best match for " + asset.IpAddress + ": id " + candidate.GetAssetId().ToString() + " and unique " + candidate.GetAssetUnique());
			}
		}
		bool skipSave = false;
		// Skip applies when the scan found at most one MAC, the MAC was not set manually, the best
		// match has more MACs or has an OID this scan lacks, and the asset is SNMP or carries the
		// OID error. For example, 1 MAC against a stored 3 on an SNMP asset gives Skip.
		if (!asset.MacAddresses.Any() || asset.MacAddresses.Count() == 1)
		{
			if (!manualMac && (bestMatch.GetMacCount() > asset.MacAddresses.Count() || (bestMatch.HasOid() && string.IsNullOrWhiteSpace(asset.ObjectID))) && (asset.SNMP || asset.AssetErrors.Any((AssetError err) => err.Errortype == AssetErrorType.ADD_OID_TO_CISCO_NETWORK_DEVICE)))
			{
				skipSave = true;
				asset.AssetID = bestMatch.GetAssetId().ToString();
				if (bestMatch.HasOid() && string.IsNullOrWhiteSpace(asset.ObjectID))
				{
					asset.AssetErrors.Add(new AssetError
					{
						Errortype = AssetErrorType.DUPLICATE_SNMP_RESULTS,
						ErrorText = "SNMP was not scanned, but existing record has SNMP info."
					});
				}
				else
				{
					asset.AssetErrors.Add(new AssetError
					{
						Errortype = AssetErrorType.DUPLICATE_SNMP_RESULTS,
						ErrorText = "New scan found " + asset.MacAddresses.Count().ToString() + " MAC addresses, the existing record has " + bestMatch.GetMacCount().ToString() + ". Check your SNMP and SSH connections."
					});
				}
				DB.Instance.ExecuteNonQuery(dbConnection, "UPDATE tblAssets SET Lasttried = @Lasttried where AssetID = @assetId", DB.Instance.NewDBParameter("@assetId", bestMatch.GetAssetId()), DB.Instance.NewDBParameter("@Lasttried", dateTimeProvider.GetDatabaseDateTime()));
			}
		}
		// The kept row takes the asset's unique, so SaveAsset's lookup by AssetUnique finds it.
		bool uniqueChanged = bestMatch.GetAssetUnique() != asset.AssetUnique;
		if (uniqueChanged)
		{
			DB.Instance.ExecuteNonQuery(dbConnection, "update tblAssets set AssetUnique=@unique where AssetId=@AssetId", DB.Instance.NewDBParameter("@unique", asset.AssetUnique), DB.Instance.NewDBParameter("@AssetId", bestMatch.GetAssetId()));
		}
		if (skipSave)
		{
			return DuplicateResult.Skip;
		}
		if (uniqueChanged)
		{
			return DuplicateResult.UniqueUpdated;
		}
		return DuplicateResult.Unchanged;
	}

	/// <summary>
	/// Returns 0 when the query throws, after logging the error.
	/// </summary>
	public static int GetAssetId(string assetUnique, IDbConnection conn)
	{
		try
		{
			return Utils.FixDbNullInt(DB.Instance.ExecuteScalar(conn, "select AssetID from tblAssets where AssetUnique=@AssetUnique", DB.Instance.NewDBParameter("@AssetUnique", assetUnique)));
		}
		catch (Exception exception)
		{
			Logging.DBG(exception, "Error during get assetid from asset unique");
		}
		return 0;
	}

	/// <summary>
	/// Replaces an asset's SNMP interfaces and connected-MAC rows. PortName values are carried over
	/// from stored rows with the same IfIndex. Each table is written as a diff against what is
	/// stored.
	/// </summary>
	private static void SaveSNMPInfo(Asset asset, IDbConnection conn, IDateTimeService dateTimeProvider)
	{
		try
		{
			using (DbDataAdapter dbDataAdapter = DB.Instance.NewDbDataAdapter())
			{
				using (DbDataAdapter dbDataAdapter2 = DB.Instance.NewDbDataAdapter())
				{
					using (DbCommand selectCommand = DB.Instance.NewDbCommand("SELECT * FROM tblSNMPInfo where Assetid=@Assetid", conn))
					{
						using (DbCommand selectCommand2 = DB.Instance.NewDbCommand("SELECT * FROM tblSNMPAssetMac where Assetid=@Assetid", conn))
						{
							dbDataAdapter.SelectCommand = selectCommand;
							DB.Instance.AddParameterWithValue(dbDataAdapter.SelectCommand, "@Assetid", asset.AssetIdNumeric);
							DataTable storedInterfaces = new DataTable();
							dbDataAdapter.Fill(storedInterfaces);
							DataTable newInterfaces = storedInterfaces.Clone();
							newInterfaces.Clear();
							dbDataAdapter2.SelectCommand = selectCommand2;
							DB.Instance.AddParameterWithValue(dbDataAdapter2.SelectCommand, "@Assetid", asset.AssetIdNumeric);
							DataTable storedMacs = new DataTable();
							dbDataAdapter2.Fill(storedMacs);
							DataTable newMacs = storedMacs.Clone();
							DataRow interfaceRow;
							foreach (InterfaceInfo item in asset.SnmpInterfaceInfo)
							{
								interfaceRow = newInterfaces.NewRow();
								interfaceRow["Assetid"] = asset.AssetID;
								interfaceRow["IfIndex"] = ConvertToDbValue(item.Index);
								interfaceRow["Uplink"] = item.IsUplink;
								interfaceRow["IfDescription"] = MyStrings.Left(item.Descr, 255);
								interfaceRow["IfType"] = ConvertToDbValue(item.Type);
								interfaceRow["IfMTU"] = ConvertToDbValue(item.MTU);
								string speed = item.Speed;
								// HighSpeed overrides Speed when it is present and not "0": "1000"
								// becomes "1000000000".
								if (!string.IsNullOrWhiteSpace(item.HighSpeed) && item.HighSpeed != "0")
								{
									speed = item.HighSpeed + "000000";
								}
								interfaceRow["IfSpeed"] = ConvertToDbValue(speed);
								interfaceRow["IfIPAddress"] = MyStrings.Left(item.IpAddress, 50);
								interfaceRow["IfMask"] = MyStrings.Left(item.Mask, 50);
								interfaceRow["IfName"] = MyStrings.Left(item.Name, 255);
								interfaceRow["IfAlias"] = MyStrings.Left(item.Alias, 255);
								interfaceRow["Vlan"] = MyStrings.Left(string.Join(";", item.vlans), 2048);
								interfaceRow["DefaultGateway"] = MyStrings.Left(item.DefaultGateway, 50);
								// Space-separated hardware addresses become colon-separated, so
								// "00 11 22" becomes "00:11:22".
								interfaceRow["IfMacaddress"] = MyStrings.Left(item.PhysAddress, 50).Replace(' ', ':');
								interfaceRow["IfAdminstatus"] = ConvertToDbValue(item.AdminStatus);
								interfaceRow["IfOperstatus"] = ConvertToDbValue(item.OperStatus);
								newInterfaces.Rows.Add(interfaceRow);
								// Uplink ports record no MACs. A port with no connected devices
								// gets copies of its stored MAC rows marked offline.
								if (item.IsUplink)
								{
									continue;
								}
								if (item.connectedDevices.Count > 0)
								{
									foreach (string connectedDevice in item.connectedDevices)
									{
										if (!string.IsNullOrWhiteSpace(connectedDevice))
										{
											DataRow connectedMacRow = newMacs.NewRow();
											connectedMacRow["Assetid"] = asset.AssetID;
											connectedMacRow["IfIndex"] = ConvertToDbValue(item.Index);
											connectedMacRow["AssetMacaddress"] = connectedDevice.Replace(' ', ':');
											connectedMacRow["Online"] = 1;
											connectedMacRow["LastSeen"] = dateTimeProvider.GetDatabaseDateTime();
											newMacs.Rows.Add(connectedMacRow);
										}
									}
									continue;
								}
								foreach (DataRow row in storedMacs.Rows)
								{
									if (row["IfIndex"].ToString() == item.Index)
									{
										DataRow offlineMacRow = newMacs.NewRow();
										offlineMacRow.ItemArray = row.ItemArray;
										offlineMacRow["Online"] = 0;
										newMacs.Rows.Add(offlineMacRow);
									}
								}
							}
							foreach (DataRow newRow in newInterfaces.Rows)
							{
								foreach (DataRow storedRow in storedInterfaces.Rows)
								{
									int? newIfIndex = newRow["IfIndex"] as int?;
									int? storedIfIndex = storedRow["IfIndex"] as int?;
									// Two rows match when both IfIndex values are null or both are
									// equal; only a non-blank stored PortName is copied.
									if (newIfIndex.GetValueOrDefault() == storedIfIndex.GetValueOrDefault() && newIfIndex.HasValue == storedIfIndex.HasValue && !string.IsNullOrWhiteSpace(storedRow["PortName"] as string))
									{
										newRow["PortName"] = storedRow["PortName"];
										break;
									}
								}
							}
							AssetDataWriter.CompareForDb(storedInterfaces, newInterfaces, "tblSNMPInfo", new string[] { "PortName" });
							TableUpdater.UpdateTable(dbDataAdapter, "SaveSNMPInfo", storedInterfaces, conn);
							AssetDataWriter.CompareForDb(storedMacs, newMacs, "tblSNMPAssetMac", null);
							TableUpdater.UpdateTable(dbDataAdapter2, "SavetblSNMPAssetMac", storedMacs, conn);
							newMacs.Dispose();
							storedInterfaces.Dispose();
						}
					}
				}
			}
		}
		catch (Exception exception)
		{
			Logging.Info(asset, exception);
		}
	}

	private static void SaveVCenterInfo(IAssetDeviceData a, IDbConnection conn)
	{
		using (IDbContext dbContext = _dbContextFactory.Create(conn))
		{
			_vCenterManager.SaveOrUpdateData(a.VCenter, dbContext);
		}
	}

	private static void SaveEsxiInfo(IAssetDeviceData a, IDbConnection conn)
	{
		using (IDbContext dbContext = _dbContextFactory.Create(conn))
		{
			_esxiManager.SaveOrUpdateData(a.Esxi, dbContext);
		}
	}

	/// <summary>
	/// Null becomes DBNull; anything else is stored as its string form, so 5 becomes "5".
	/// </summary>
	private static object ConvertToDbValue(object value)
	{
		if (value == null)
		{
			return DBNull.Value;
		}
		return value.ToString();
	}

	/// <summary>
	/// Replaces the asset's disk rows with those from HardDisks, diffing against the stored rows.
	/// Errors are logged and not rethrown.
	/// </summary>
	private static void SaveHarddisks(IAssetDeviceData a, IDbConnection conn)
	{
		DataTable dataTable = new DataTable();
		DataTable newData = null;
		using (DbDataAdapter dbDataAdapter = DB.Instance.NewDbDataAdapter())
		{
			try
			{
				dbDataAdapter.SelectCommand = DB.Instance.NewDbCommand("SELECT * FROM tblcustdevHD where Assetid=@Assetid", conn);
				DB.Instance.AddParameterWithValue(dbDataAdapter.SelectCommand, "@Assetid", a.AssetIdNumeric);
				dbDataAdapter.Fill(dataTable);
				newData = dataTable.Clone();
				newData.Clear();
				foreach (SSHHarddisk hardDisk in a.HardDisks)
				{
					DataRow dataRow = newData.NewRow();
					dataRow["Assetid"] = a.AssetIdNumeric;
					dataRow["Available"] = hardDisk.Available;
					dataRow["Filesystem"] = hardDisk.Filesystem;
					dataRow["MountedOn"] = hardDisk.MountedOn;
					dataRow["Size"] = hardDisk.Size;
					dataRow["Used"] = hardDisk.Used;
					dataRow["UsePCT"] = hardDisk.UsePct;
					newData.Rows.Add(dataRow);
				}
				AssetDataWriter.CompareForDb(dataTable, newData, "tblCustDevHD", null);
				TableUpdater.UpdateTable(dbDataAdapter, "SaveHarddisks", dataTable, conn);
			}
			catch (Exception ex)
			{
				Logging.Info(a, ex);
			}
			newData?.Dispose();
			dataTable.Dispose();
		}
	}

	private static void SaveToners(IAssetDeviceData a, IDbConnection conn)
	{
		DataTable dataTable = new DataTable();
		DataTable newData = null;
		using (DbDataAdapter dbDataAdapter = DB.Instance.NewDbDataAdapter())
		{
			try
			{
				dbDataAdapter.SelectCommand = DB.Instance.NewDbCommand("SELECT * FROM tblcustdevPrinter where AssetID=@AssetId", conn);
				DB.Instance.AddParameterWithValue(dbDataAdapter.SelectCommand, "@AssetId", a.AssetIdNumeric);
				dbDataAdapter.Fill(dataTable);
				newData = dataTable.Clone();
				newData.Clear();
				foreach (Printer.Toner toner in a.MyPrinterInfo.Toners)
				{
					DataRow dataRow = newData.NewRow();
					dataRow["AssetID"] = a.AssetIdNumeric;
					dataRow["Tonernr"] = toner.Number;
					dataRow["Tonername"] = toner.Name;
					// A toner without a colour is stored as "Black" with colour number "1".
					if (toner.Color != null)
					{
						dataRow["TonerColorName"] = toner.Color;
						dataRow["TonerColorNr"] = toner.ColorNr;
					}
					else
					{
						dataRow["TonerColorName"] = "Black";
						dataRow["TonerColorNr"] = "1";
					}
					dataRow["TonerMaximum"] = toner.MaximumTonerLevel;
					dataRow["TonerRemaining"] = toner.RemainingTonerLevel;
					newData.Rows.Add(dataRow);
				}
				AssetDataWriter.CompareForDb(dataTable, newData, "tblcustdevPrinter", null);
				TableUpdater.UpdateTable(dbDataAdapter, "SaveToners", dataTable, conn);
			}
			catch (Exception ex)
			{
				Logging.Info(a, ex);
			}
			newData?.Dispose();
			dataTable.Dispose();
		}
	}

	/// <summary>
	/// Rewrites the asset's MAC list after the blacklist filter; any MAC the filter empties is
	/// dropped. The primary MAC is then copied to tblassets.
	/// </summary>
	public static void SaveMacAddresses(IAssetDeviceData a, IDbConnection conn)
	{
		DataTable dataTable = new DataTable();
		DataTable newData = null;
		using (DbDataAdapter dbDataAdapter = DB.Instance.NewDbDataAdapter())
		{
			try
			{
				dbDataAdapter.SelectCommand = DB.Instance.NewDbCommand("SELECT * FROM tblassetMacAddress where AssetID=@AssetId", conn);
				DB.Instance.AddParameterWithValue(dbDataAdapter.SelectCommand, "@AssetId", a.AssetIdNumeric);
				dbDataAdapter.Fill(dataTable);
				newData = dataTable.Clone();
				newData.Clear();
				foreach (string macAddress in a.MacAddresses)
				{
					DataRow dataRow = newData.NewRow();
					string filteredMac = ServiceStarter.ScanConfig.MacAddressBlackListFilter.Filter(macAddress);
					dataRow["AssetID"] = a.AssetID;
					dataRow["mac"] = filteredMac;
					if (!string.IsNullOrEmpty(filteredMac))
					{
						newData.Rows.Add(dataRow);
					}
				}
				AssetDataWriter.CompareForDb(dataTable, newData, "tblassetMacAddress", null);
				TableUpdater.UpdateTable(dbDataAdapter, "SaveMacAddresses", dataTable, conn);
				if (!string.IsNullOrWhiteSpace(a.Mac))
				{
					DB.Instance.ExecuteNonQuery(conn, "UPDATE tblassets SET mac=@mac WHERE AssetID=@AssetID", DB.Instance.NewDBParameter("@mac", a.Mac), DB.Instance.NewDBParameter("@AssetID", a.AssetIdNumeric));
				}
			}
			catch (Exception ex)
			{
				Logging.DBG(a, ex);
			}
			newData?.Dispose();
			dataTable.Dispose();
			dbDataAdapter.SelectCommand?.Dispose();
		}
	}

	/// <summary>
	/// True for blank-free placeholder OIDs, for entries of the list above, and for OIDs whose
	/// cached lookup type is Linux, Mac, Unix or CitrixXenServer.
	/// </summary>
	private static bool IsWebLinkOid(string oid)
	{
		if (string.IsNullOrWhiteSpace(oid))
		{
			return false;
		}
		oid = oid.Trim();
		if (oid == "0" || oid == "0.0" || oid == "0.1" || oid == "1.0" || oid == "1")
		{
			return true;
		}
		if (_deadAlternativeSnmpOidUsage.Contains(oid))
		{
			return true;
		}
		TsysOidLookupCachedRow data = ServiceStarter.ScanConfig.TsysOidLookup.GetData(oid);
		if (data != null && (data.ItemType == AssetTypes.Linux || data.ItemType == AssetTypes.Mac || data.ItemType == AssetTypes.Unix || data.ItemType == AssetTypes.CitrixXenServer))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// A narrower test than IsWebLinkOid, used by ScanAsset: only the placeholder values and one
	/// listed OID qualify.
	/// </summary>
	private static bool IsWebLinkOidForSave(string oid)
	{
		if (string.IsNullOrWhiteSpace(oid))
		{
			return false;
		}
		oid = oid.Trim();
		if (oid == "0" || oid == "0.0" || oid == "0.1" || oid == "1.0" || oid == "1")
		{
			return true;
		}
		if (oid == "1.3.6.1.4.1.8072.3.2.10")
		{
			return true;
		}
		return false;
	}

	public static bool IsDellOid(string oid)
	{
		if (oid == null)
		{
			return false;
		}
		oid = oid.Trim();
		// The trailing dot means "1.3.6.1.4.1.674.10892" alone does not match, while
		// "1.3.6.1.4.1.674.10892.1" does.
		return oid.StartsWith("1.3.6.1.4.1.674.10892.");
	}

	/// <summary>
	/// Replaces the asset's single UPS row with one filled by UpsSnmpInfo. A null UpsSnmpInfo
	/// returns without touching the table.
	/// </summary>
	private static void SaveUpsSnmpInfo(Asset a, IDbConnection conn)
	{
		if (a.UpsSnmpInfo == null)
		{
			return;
		}
		DataTable dataTable = new DataTable();
		DataTable newData = null;
		try
		{
			using (DbDataAdapter dbDataAdapter = DB.Instance.NewDbDataAdapter())
			{
				dbDataAdapter.SelectCommand = DB.Instance.NewDbCommand("SELECT * FROM tblUps where AssetID=@AssetId", conn);
				DB.Instance.AddParameterWithValue(dbDataAdapter.SelectCommand, "@AssetId", a.AssetID);
				dbDataAdapter.Fill(dataTable);
				newData = dataTable.Clone();
				newData.Clear();
				DataRow dataRow = newData.NewRow();
				dataRow["AssetId"] = a.AssetID;
				a.UpsSnmpInfo.FillDataRow(dataRow);
				newData.Rows.Add(dataRow);
				AssetDataWriter.CompareForDb(dataTable, newData, "tblUps", null);
				TableUpdater.UpdateTable(dbDataAdapter, "saveUpsSnmpInfo", dataTable, conn);
			}
		}
		catch (Exception exception)
		{
			Logging.DBG(exception, "Error saving ups smnp info for " + a.AssetUnique);
		}
		newData?.Dispose();
		dataTable.Dispose();
	}

	/// <summary>
	/// Inserts each relation that is not already stored. A BIDIRECTIONAL relation found in either
	/// direction counts as existing, and a new one is stored as other to this. An unknown direction
	/// ends the whole loop.
	/// </summary>
	private static void SaveRelations(IAssetDeviceData a, IDbConnection conn)
	{
		try
		{
			DB.Instance.OpenConn(conn);
			foreach (Relation relation in a.Relations)
			{
				string query;
				switch (relation.Direction)
				{
				case Relation.RelationDirection.BIDIRECTIONAL:
					query = "SELECT RelationID FROM tblAssetRelations WHERE ((ParentAssetID = @thisId AND ChildAssetID = @otherId) OR (ParentAssetID = @otherId AND ChildAssetID = @thisId)) AND Type = @type";
					break;
				case Relation.RelationDirection.FROM_OTHER:
					query = "SELECT RelationID FROM tblAssetRelations WHERE ParentAssetID = @otherId AND ChildAssetID = @thisId AND Type = @type";
					break;
				case Relation.RelationDirection.TO_OTHER:
					query = "SELECT RelationID FROM tblAssetRelations WHERE ParentAssetID = @thisId AND ChildAssetID = @otherId AND Type = @type";
					break;
				default:
					return;
				}
				object relationId = DB.Instance.ExecuteScalar(conn, query, DB.Instance.NewDBParameter("@thisId", a.AssetIdNumeric), DB.Instance.NewDBParameter("@otherId", relation.RelatedAssetId), DB.Instance.NewDBParameter("@type", relation.Type));
				if (relationId != null && !(relationId is DBNull))
				{
					continue;
				}
				switch (relation.Direction)
				{
				case Relation.RelationDirection.FROM_OTHER:
				case Relation.RelationDirection.BIDIRECTIONAL:
					query = "INSERT INTO tblAssetRelations (ParentAssetID, ChildAssetID, Type, Comments) VALUES (@otherId, @thisId, @type, @comment)";
					break;
				case Relation.RelationDirection.TO_OTHER:
					query = "INSERT INTO tblAssetRelations (ParentAssetID, ChildAssetID, Type, Comments) VALUES (@thisId, @otherId, @type, @comment)";
					break;
				default:
					return;
				}
				DB.Instance.ExecuteNonQuery(conn, query, DB.Instance.NewDBParameter("@thisId", a.AssetIdNumeric), DB.Instance.NewDBParameter("@otherId", relation.RelatedAssetId), DB.Instance.NewDBParameter("@type", relation.Type), DB.Instance.NewDBParameter("@comment", relation.Comment));
			}
		}
		catch (Exception exception)
		{
			Logging.Info(a, exception);
		}
		finally
		{
			DB.Instance.CloseConn(conn);
		}
	}

	/// <summary>
	/// Keeps one candidate per AssetId, the one with the most MACs; on a tie, the first one added
	/// stays. The loop runs backwards so RemoveAt does not skip entries.
	/// </summary>
	private sealed class DuplicateCandidateList : IEnumerable<DuplicateCandidate>, IEnumerable
	{
		private readonly List<DuplicateCandidate> _values;

		public DuplicateCandidateList()
		{
			_values = new List<DuplicateCandidate>();
		}

		public void AddCandidate(DuplicateCandidate item)
		{
			bool isNew = true;
			for (int i = _values.Count - 1; i >= 0; i--)
			{
				DuplicateCandidate existing = _values[i];
				if (existing.GetAssetId() == item.GetAssetId())
				{
					if (existing.GetMacCount() >= item.GetMacCount())
					{
						isNew = false;
					}
					else
					{
						_values.RemoveAt(i);
					}
				}
			}
			if (isNew)
			{
				_values.Add(item);
			}
		}

		public IEnumerator<DuplicateCandidate> GetEnumerator()
		{
			return _values.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _values.GetEnumerator();
		}
	}

	private sealed class DuplicateCandidate
	{
		private int _assetId;

		private string _assetUnique;

		private int _macCount;

		private bool _hasOid;

		private int? _hostTypeId;

		private string _mac;

		public int GetAssetId()
		{
			return _assetId;
		}

		public void SetAssetId(int assetId)
		{
			_assetId = assetId;
		}

		public string GetAssetUnique()
		{
			return _assetUnique;
		}

		public void SetAssetUnique(string assetUnique)
		{
			_assetUnique = assetUnique;
		}

		public int GetMacCount()
		{
			return _macCount;
		}

		public void SetMacCount(int macCount)
		{
			_macCount = macCount;
		}

		public bool HasOid()
		{
			return _hasOid;
		}

		public void SetHasOid(bool hasOid)
		{
			_hasOid = hasOid;
		}

		public int? GetHostTypeId()
		{
			return _hostTypeId;
		}

		public void SetHostTypeId(int? hostTypeId)
		{
			_hostTypeId = hostTypeId;
		}

		public string GetMac()
		{
			return _mac;
		}

		public void SetMac(string mac)
		{
			_mac = mac;
		}
	}

	/// <summary>
	/// Bits set by CheckExistingDuplicate; JunkScans tests each one separately.
	/// </summary>
	[Flags]
	private enum DuplicateFlags
	{
		none = 0,
		FtpBanner = 1,
		SmtpBanner = 2
	}

	/// <summary>
	/// SaveAsset stops on Skip and SimilarWindowsAsset; UniqueUpdated and Unchanged both let the
	/// save continue.
	/// </summary>
	private enum DuplicateResult
	{
		UniqueUpdated = 0,
		Unchanged = 1,
		Skip = 2,
		SimilarWindowsAsset = 3
	}
}

/*
 * Holds what is known about one scanned device: its identity, network data, operating system
 * details, detected services, and the WMI objects used to read its registry. Most members are
 * plain field-backed properties, but a few setters do more. AssetID also keeps a parsed integer
 * copy, and Model, Manufacturer, SerialNumber and SystemSKU pass their values through translations
 * on ServiceStarter.ScanConfig. The registry readers need Objregistry and the matching MboParams
 * objects to be assigned before the first call, and they reuse those parameter objects on every
 * call. FillLastScannedTimes loads per-section scan times from the database by AssetID, so AssetID
 * must be set before it runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Management;
using System.Security;
using System.Text;
using Ralvorix.Scanning;
using Ralvorix.Scanning.Linux;
using Ralvorix.Scanning.Mac;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Domain.Bonjour;
using PrineMex.Domain.Enums;
using PrineMex.Domain.PerformanceCounters;
using PrineMex.Domain.vCenter;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Collections.Chains;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Filters;
using PrineMex.Utilities.IpScanning;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.MacAddresses;

namespace PrineMex.BaseClasses
{
    /// <summary>
    /// Instances start almost entirely at their field defaults. The constructor only prepares the
    /// error list and the MAC address collection. Every other value arrives through the setters or
    /// the public fields at the end of the class.
    /// </summary>
    public class Asset : ILinux, IAsset, IHasLoggingDescription, IMac
    {
		#region privates

		/// <summary>
		/// Every backing field is marked DebuggerBrowsable Never, which hides it from debugger
		/// variable windows. Each value then shows up once, through its property, instead of twice.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string assetUnique;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool firstScan;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string assetID = string.Empty;

		/// <summary>
		/// A value of -1 means "no numeric ID". It matches the initial empty assetID, because an
		/// empty string also fails int.TryParse in the AssetID setter and maps to -1.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int assetIdNumeric = -1;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private AssetTypes assetType;

		/// <summary>
		/// This field is nullable, so "not yet determined" stays distinct from every real HostType
		/// member. Readers must handle null.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private HostType? hostType;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private ScannedBy scannedBy;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string ipAddress = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string ipAddressV6 = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string oldIpAddress = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string assetName = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool isAssetNameDerivedFromDns;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string description = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string model = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string manufacturer = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private long uptime;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string lsAgentVersion = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private ScanMethod scanMethod;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string scanMethodDescription = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool bForceFullRescan;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool scanOnIP;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool dontPing;

		/// <summary>
		/// The default is 4. The PingTimeoutSeconds setter stores whatever it is given with no
		/// range check, so zero or negative values pass through unchanged.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int pingTimeoutSeconds = 4;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool ipIgnoreWindows;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool ipIgnoreKnownWindows;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool noSsh;

		/// <summary>
		/// The default of 22 is the standard SSH port. It can be overridden through SshPort for
		/// devices that listen elsewhere.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int sshPort = 22;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool savePingedIP;

		/// <summary>
		/// The default of 5060 is the standard SIP port. It can be overridden through SipPort.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int sipPort = 5060;

		/// <summary>
		/// This field has no initializer, so Ports returns null until something assigns a
		/// dictionary. Callers must check for null before indexing.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private Dictionary<int, bool> ports;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string scanDestination;

		/// <summary>
		/// Keys are compared with the invariant culture and ignoring case, so "Foo" and "FOO" refer
		/// to the same entry. This holds only while this dictionary instance is in use.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private Dictionary<string, WaitTimeField> tblWaitTime = new Dictionary<string, WaitTimeField>(StringComparer.InvariantCultureIgnoreCase);

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string domain = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string domainAdsi = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string adsite = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string bias = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string userName = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string userDomain = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string netbiosName;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string netbiosDomain;

		/// <summary>
		/// This field stays null until FillLastScannedTimes runs or the SectionLastScannedTimes
		/// setter is called.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private Dictionary<int, LastScannedField> sectionLastScannedTimes;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool is64Bit;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private DateTime loggedOn;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool isNotCurrentDomain;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string ou = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string otherTypeDescription = string.Empty;

		/// <summary>
		/// This starts as true, unlike the other flags. A device stays counted as part of a domain
		/// until something sets PartOfDomain to false.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool partOfDomain = true;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string loggedOnUserSID = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool isRPCunavailable;

		/// <summary>
		/// This starts as an empty list, so FallBackTargets can be appended to without a null check
		/// unless the setter replaces it with null.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private List<string> fallBackTargets = new List<string>();

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int windowsProductType;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string windowsServicePack;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string fQDN = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string oScode;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private WindowsVersion windowsVersion;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string oSVersion;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string oSBuildNumber;

		/// <summary>
		/// These are the input-parameter objects for the registry methods. GetBinaryValue writes
		/// its inputs into the BIN one and GetStringValue into the String one on every call. The
		/// other kinds are only stored here.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private ManagementBaseObject mboParamsBIN;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private ManagementBaseObject mboParamsDword;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private ManagementBaseObject mboParamsQword;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private ManagementBaseObject mboParamsEnumKey;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private ManagementBaseObject mboParamsEnumValues;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private ManagementBaseObject mboParamsExpanded;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private ManagementBaseObject mboParamsMulti;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private ManagementBaseObject mboParamsString;

		/// <summary>
		/// This is the management class whose InvokeMethod calls GetStringValue and GetBinaryValue
		/// use. Those methods dereference it directly, so it must be assigned before either is
		/// called.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private ManagementClass objregistry;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private ManagementScope omsRegistry;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private ManagementScope omsWMI;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private ManagementScope omsVirtualization;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private ConnectionOptions options;

		/// <summary>
		/// The constructor assigns this field on both of its paths. The Mac property calls it
		/// without a null check.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private IMacAddressCollection macAddresses;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private List<BonjourService> dnsSdServices;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private IUpnp upnpInfo;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private ISnmp snmpInfo;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string programfiles = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string programfilesX86 = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string systemDrive = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string systemRoot = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string programData = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string windir = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string allUsersProfile = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool stopScanning;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string login = string.Empty;

		/// <summary>
		/// The property hands out this same SecureString reference, so disposing or changing it
		/// through Password affects the asset itself.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private SecureString password;

		/// <summary>
		/// This field is readonly and created once per asset. Callers can change the KeyRing's
		/// contents through Credentials, but they cannot replace it.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly KeyRing credentials = new KeyRing();

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly ExtraDebugInfo debugInfo = new ExtraDebugInfo();

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private IPortScanner portScanner;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool ftp;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string ftpHeader = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool http;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool https;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private ArrayList hardDisks = new ArrayList();

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private List<HttpInfo> httpData = new List<HttpInfo>();

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string httpsServer = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string httpServer = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string httpTitle = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool jetDirect;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string location = string.Empty;

		/// <summary>
		/// This starts as a new Printer, so MyPrinterInfo is not null by default and printer
		/// details can be written into it directly.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private Printer myPrinterInfo = new Printer();

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool sip;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool smtp;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string smtpHeader = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool snmp;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool ssh;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool isPrinter;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool isCisco;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string ciscoName = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool isNetwork;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool isWindowsSNMP;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string objectID = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool port139open;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool port135open;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool port445open;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string versionMajor = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string versionMinor = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool isApache;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string dnsName = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string sshServer = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int pingTTL;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool alreadyCheckedDnsName;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string hardwareVersion = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string softwareVersion = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string firmwareVersion = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string deviceVersion = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string hostname = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string serialNumber = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool loginSucceeded;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool isSolaris;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string systemSku = string.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool sameSubnet;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private VCenter vCenter;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private Esxi esxi;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private MacScanResult macScanResult;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private LinuxScanResult linuxScanResult;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string sudo;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool dmidecodeNotInstalled;

		/// <summary>
		/// The constructor fills this with an empty list before doing anything else.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private List<AssetError> assetErrors;

		/// <summary>
		/// This list is readonly. Relations exposes the same list, so callers add and remove
		/// entries but never swap the list itself.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly List<Relation> relations = new List<Relation>();

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private PerformanceMetrics performanceMetrics;

		#endregion

		public ManagementScope OmsRegistry
		{
			get => omsRegistry;
			set => omsRegistry = value;
		}

		public ManagementScope OmsWMI
		{
			get => omsWMI;
			set => omsWMI = value;
		}

        /// <summary>
        /// Reads a registry string value through WMI. It writes the hive, key path and value name
        /// into the shared MboParamsString object, invokes "GetStringValue" on Objregistry, and
        /// returns the "sValue" output as text. Because the inputs are stored on a shared object,
        /// each call overwrites the previous call's key and value names.
        /// </summary>
        public string GetStringValue(RegHive hive, string keyname, string valueName)
        {
            MboParamsString["hDefKey"] = hive;
            MboParamsString["sSubKeyName"] = keyname;
            MboParamsString["sValueName"] = valueName;
            // A TimeSpan of 0 hours, 10 minutes and 0 seconds gives this call a ten-minute
            // timeout. The null context argument passes no extra WMI context.
            ManagementBaseObject objInParams = Objregistry.InvokeMethod("GetStringValue", MboParamsString, new InvokeMethodOptions(null, new TimeSpan(0, 10, 0)));
            // The result is null when the invoke returns no output object or when "sValue" is
            // absent. Callers must treat null as "not read".
            return objInParams?["sValue"]?.ToString();
        }

        /// <summary>
        /// This follows the same pattern as GetStringValue but uses the shared MboParamsBIN object
        /// and the "GetBinaryValue" method, returning the raw bytes from the "uValue" output.
        /// </summary>
        public byte[] GetBinaryValue(RegHive hive, string keyname, string valueName)
        {
            MboParamsBIN["hDefKey"] = hive;
            MboParamsBIN["sSubKeyName"] = keyname;
            MboParamsBIN["sValueName"] = valueName;
            ManagementBaseObject objInParams = Objregistry.InvokeMethod("GetBinaryValue", MboParamsBIN, new InvokeMethodOptions(null, new TimeSpan(0, 10, 0)));
            // A null output object, or a null "uValue", yields a null array. An output value that
            // is not a byte array would throw InvalidCastException at this cast.
            return (byte[])(objInParams?["uValue"]);
        }

        /// <summary>
        /// Rebuilds SectionLastScannedTimes from the TsysLastscan table. It loads every row for
        /// this AssetID into a DataTable and maps each CFGcode to its last scan time and scan
        /// duration. The adapter, table and command are all disposed when the method ends. The
        /// caller owns sqlCon and its open or closed state.
        /// </summary>
        public void FillLastScannedTimes(System.Data.IDbConnection sqlCon)
        {
            // The dictionary is replaced before the query runs. If the query throws, the asset is
            // left with an empty map rather than the previous contents.
            SectionLastScannedTimes = new Dictionary<int, LastScannedField>();
			using (var aTemp = DB.Instance.NewDbDataAdapter())
			using (var scanTimesTable = new System.Data.DataTable())
			{
				using (var aCommand = DB.Instance.NewDbCommand("SELECT CFGcode, Lasttime, Scantime FROM TsysLastscan WHERE AssetID = @AssetID", sqlCon))
				{
					aTemp.SelectCommand = aCommand;

					// AssetID is passed as a parameter, not concatenated into the SQL text. It is
					// the string form, so it must already be set. An empty ID simply matches no
					// rows.
					DB.Instance.AddParameterWithValue(aTemp.SelectCommand, "@AssetID", AssetID);
					aTemp.Fill(scanTimesTable);
					foreach (System.Data.DataRow row in scanTimesTable.Rows)
					{
						// Each row is converted on its own. A row whose CFGcode, Lasttime or
						// Scantime cannot be converted, such as a DBNull value, is skipped without
						// affecting the others.
						try
						{
							// Example: a row with CFGcode 5, a Lasttime and Scantime 1.5 becomes
							// entry [5] = LastScannedField(that time, 1.5). If two rows share a
							// CFGcode, the later row overwrites the earlier one.
							SectionLastScannedTimes[Convert.ToInt32(row["CFGcode"])] = new LastScannedField(Convert.ToDateTime(row["Lasttime"]), Convert.ToDouble(row["Scantime"]));
						}
						catch
						{
							//ignore
						}

					}
				}
            }
        }

        /// <summary>
        /// This returns AssetUnique unchanged. That field has no initializer, so ToString returns
        /// null until AssetUnique is assigned.
        /// </summary>
        public override string ToString()
        {
            return AssetUnique;
        }

        public string LoggingDescription
        {
            get
            {
                StringBuilder logDescription = new StringBuilder();

				if (!string.IsNullOrWhiteSpace(AssetName))
				{
					logDescription.Append("AssetName:" + AssetName + " ");
				}

				if (!string.IsNullOrWhiteSpace(AssetUnique))
				{
					logDescription.Append("AssetUnique:" + AssetUnique + " ");
				}

				if (!string.IsNullOrWhiteSpace(Domain))
				{
					logDescription.Append("Domain:" + Domain + " ");
				}

				if (!string.IsNullOrWhiteSpace(AssetID))
				{
					logDescription.Append("AssetID:" + AssetID + " ");
				}

				if (!string.IsNullOrWhiteSpace(IpAddress))
				{
					logDescription.Append("IP:" + IpAddress + " ");
				}

				// The scan method is left out only for the exact pairing of ScanMethod.Application
				// with the description "deployment", compared case-insensitively. Any other
				// method, or Application with any other description, includes it.
				if (ScanMethod != ScanMethod.Application || !string.Equals(ScanMethodDescription, "deployment", StringComparison.InvariantCultureIgnoreCase))
				{
					logDescription.Append("ScanMethod:" + GetScanMethod() + " ");
				}

				if (!string.IsNullOrWhiteSpace(ScanMethodDescription))
				{
					logDescription.Append("Description:" + ScanMethodDescription + " ");
				}

				// Every piece ends with a space, so a non-empty result carries a trailing space.
				// If nothing qualifies, the result is an empty string.
				return logDescription.ToString();
            }
        }

		/// <summary>
		/// Prepares the error list and a MAC address collection that is never left null. When
		/// ServiceStarter.ScanConfig is available, its blacklist filter is part of the collection's
		/// chain. Otherwise, or if building that chain throws, a fallback chain without the
		/// blacklist is used.
		/// </summary>
		public Asset()
		{
			AssetErrors = new List<AssetError>();
			bool created = false;
			try
			{
				// ScanConfig can be null at construction time, so it is checked here. The Model,
				// Manufacturer, SerialNumber and SystemSKU setters do not check it, and they throw
				// if it is null.
				if (ServiceStarter.ScanConfig != null)
				{
					// Addresses pass first through a MacAddressConverter. They then go into a
					// FilteredChain that applies the inverted blacklist filter from ScanConfig,
					// and finally into an OrderedSetChain.
					var chain = new ConverterChain<string>(new MacAddressConverter(), new FilteredChain<string>(new InvertedFilter<string>(ServiceStarter.ScanConfig.MacAddressBlackListFilter), new OrderedSetChain<string>()));
					MacAddresses = new MacAddressCollection(chain);
					created = true;
				}
			}
			catch (Exception)
			{
			}
			// The flag is set only after a successful build. An exception anywhere in the try
			// block, including inside the chain constructors, leads here, so MacAddresses is
			// always assigned.
			if (!created)
			{
				// This fallback uses an inverted DummyFilter constructed with false and passes
				// null as the next chain, so no ScanConfig blacklist takes part.
				MacAddresses = new MacAddressCollection(new ConverterChain<string>(new MacAddressConverter(), new FilteredChain<string>(new InvertedFilter<string>(new DummyFilter<string>(false)), null)));
			}
		}

		public string AssetUnique
        {
            get => assetUnique;
			set => assetUnique = value;
		}

		public bool FirstScan
        {
            get => firstScan;
			set => firstScan = value;
		}

        /// <summary>
        /// Setting the ID also refreshes AssetIdNumeric. For example, "42" gives 42, while "abc",
        /// an empty string or null gives -1.
        /// </summary>
        public string AssetID
        {
            get => assetID;
            set
            {
                // Assigning the current value again skips the re-parse. When the value changes,
                // both fields always update together.
                if (assetID == value)
                {
                    return;
                }
                assetID = value;
                int nTemp;
                SetAssetIdNumeric(int.TryParse((assetID), out nTemp) ? nTemp : -1);
            }
        }

        public int AssetIdNumeric => assetIdNumeric;

        /// <summary>
        /// This is the only place that writes assetIdNumeric after construction. The AssetID setter
        /// is its only caller.
        /// </summary>
        private void SetAssetIdNumeric(int a)
        {
            assetIdNumeric = a;
        }

        public AssetTypes AssetType
        {
            get => assetType;
			set => assetType = value;
		}

        public HostType? HostType { get => hostType; set => hostType = value; }

        public ScannedBy ScannedBy
        {
            get => scannedBy;
            set => scannedBy = value;
        }

        public string IpAddress
        {
            get => ipAddress;
			set => ipAddress = value;
		}

		public string IpAddressV6
		{
			get => ipAddressV6;
			set => ipAddressV6 = value;
		}

		public string OldIpAddress
        {
            get => oldIpAddress;
			set => oldIpAddress = value;
		}

		/// <summary>
		/// Returns the first address in the collection, or an empty string if there is none. It
		/// never returns null as long as MacAddresses is non-null.
		/// </summary>
		public string Mac => macAddresses.GetFirst() ?? String.Empty;

		public string AssetName
        {
            get => assetName;
			set => assetName = value;
		}

		public bool IsAssetNameDerivedFromDns
		{
			get => isAssetNameDerivedFromDns;
			set => isAssetNameDerivedFromDns = value;
		}

		public string Description
        {
            get => description;
			set => description = value;
		}

		/// <summary>
		/// The stored value is the translated one, so reading Model may not return what was
		/// assigned. This needs ServiceStarter.ScanConfig to be non-null.
		/// </summary>
		public string Model
        {
            get => model;
			set => model = ServiceStarter.ScanConfig.TranslateModel(value);
		}

        /// <summary>
        /// Like Model, this stores ScanConfig's translation of the incoming value rather than the
        /// raw value.
        /// </summary>
        public string Manufacturer
        {
            get => manufacturer;
			set => manufacturer = ServiceStarter.ScanConfig.TranslateManufacturer(value);
		}

		public long Uptime
        {
            get => uptime;
			set => uptime = value;
		}

		public string LsAgentVersion
        {
            get => lsAgentVersion;
			set => lsAgentVersion = value;
		}

		public ScanMethod ScanMethod
        {
            get => scanMethod;
			set => scanMethod = value;
		}

		/// <summary>
		/// Returns the enum member's name. For a value with no defined member, Enum.ToString gives
		/// its number as text instead.
		/// </summary>
		public string GetScanMethod()
        {
            return ScanMethod.ToString();
        }

        public string ScanMethodDescription
        {
            get => scanMethodDescription;
			set => scanMethodDescription = value;
		}

		public bool ForceFullRescan
        {
            get => bForceFullRescan;
			set => bForceFullRescan = value;
		}

		public bool ScanOnIP
        {
            get => scanOnIP;
			set => scanOnIP = value;
        }

        public bool DontPing
        {
            get => dontPing;
			set => dontPing = value;
        }

		public int PingTimeoutSeconds
		{
			get => pingTimeoutSeconds;
			set => pingTimeoutSeconds = value;
		}

		public bool IPIgnoreWindows
        {
            get => ipIgnoreWindows;
			set => ipIgnoreWindows = value;
		}

		public bool IPIgnoreKnownWindows
		{
			get => ipIgnoreKnownWindows;
			set => ipIgnoreKnownWindows = value;
		}

		public bool NoSsh
        {
            get => noSsh;
			set => noSsh = value;
		}

		public int SshPort
        {
            get => sshPort;
			set => sshPort = value;
		}

		public bool SavePingedIP
        {
            get => savePingedIP;
			set => savePingedIP = value;
		}

		public int SipPort
        {
            get => sipPort;
			set => sipPort = value;
		}

		public Dictionary<int, bool> Ports
        {
            get => ports;
			set => ports = value;
		}

		public string ScanDestination
        {
            get => scanDestination;
			set => scanDestination = value;
		}

		/// <summary>
		/// Replacing the dictionary also replaces its key comparer. A dictionary assigned here
		/// keeps its own comparer, not the case-insensitive one set on the initial field.
		/// </summary>
		public Dictionary<string, WaitTimeField> TblWaitTime
        {
            get => tblWaitTime;
			set => tblWaitTime = value;
		}

		public string Domain
        {
            get => domain;
			set => domain = value;
		}

		public string DomainAdsi
        {
            get => domainAdsi;
			set => domainAdsi = value;
		}

		public string ADsite
        {
            get => adsite;
			set => adsite = value;
		}

		public string Bias
        {
            get => bias;
			set => bias = value;
		}

		public string UserName
        {
            get => userName;
			set => userName = value;
		}

		public string UserDomain
        {
            get => userDomain;
			set => userDomain = value;
		}

		public string NetbiosName
        {
            get => netbiosName;
			set => netbiosName = value;
		}

		public string NetbiosDomain
        {
            get => netbiosDomain;
			set => netbiosDomain = value;
		}

		/// <summary>
		/// FillLastScannedTimes sets this by replacing the whole dictionary, not by merging entries
		/// into the existing one.
		/// </summary>
		public Dictionary<int, LastScannedField> SectionLastScannedTimes
        {
            get => sectionLastScannedTimes;
			set => sectionLastScannedTimes = value;
		}

		public bool Is64Bit
        {
            get => is64Bit;
			set => is64Bit = value;
		}

		public DateTime LoggedOn
        {
            get => loggedOn;
			set => loggedOn = value;
		}

		public bool IsNotCurrentDomain
        {
            get => isNotCurrentDomain;
			set => isNotCurrentDomain = value;
		}

		public string OU
        {
            get => ou;
			set => ou = value;
		}

		public string OtherTypeDescription
        {
            get => otherTypeDescription;
			set => otherTypeDescription = value;
		}

		public bool PartOfDomain
        {
            get => partOfDomain;
			set => partOfDomain = value;
		}

		public string LoggedOnUserSID
        {
            get => loggedOnUserSID;
			set => loggedOnUserSID = value;
		}

		public bool IsRPCUnavailable
		{
			get => isRPCunavailable;
			set => isRPCunavailable = value;
		}

		public List<string> FallBackTargets
        {
            get => fallBackTargets;
			set => fallBackTargets = value;
		}

		public int WindowsProductType
        {
            get => windowsProductType;
			set => windowsProductType = value;
		}

		public string WindowsServicePack
        {
            get => windowsServicePack;
			set => windowsServicePack = value;
		}

		public string FQDN
        {
            get => fQDN;
			set => fQDN = value;
		}

		public string OScode
        {
            get => oScode;
			set => oScode = value;
		}

		public WindowsVersion WindowsVersion
        {
            get => windowsVersion;
			set => windowsVersion = value;
		}

        /// <summary>
        /// This compares the enum's underlying number with 60, so any WindowsVersion member whose
        /// numeric value is 60 or higher counts as true.
        /// </summary>
        public bool IsVistaOrLater => (int)WindowsVersion >= 60;

        /// <summary>
        /// This is an exact match on one enum member. Unlike IsVistaOrLater, it is not a range
        /// test.
        /// </summary>
        public bool IsWin2000 => WindowsVersion == WindowsVersion.Windows2000;

        public string OSVersion
        {
            get => oSVersion;
            set => oSVersion = value;
        }

        public string OSBuildNumber
        {
            get => oSBuildNumber;
            set => oSBuildNumber = value;
        }

        /// <summary>
        /// GetBinaryValue reads and writes through this property. Assigning a new object changes
        /// the inputs for every later binary read.
        /// </summary>
        public ManagementBaseObject MboParamsBIN
        {
            get => mboParamsBIN;
			set => mboParamsBIN = value;
		}

		public ManagementBaseObject MboParamsDword
        {
            get => mboParamsDword;
			set => mboParamsDword = value;
		}

		public ManagementBaseObject MboParamsQword
        {
            get => mboParamsQword;
			set => mboParamsQword = value;
		}

		public ManagementBaseObject MboParamsEnumKey
        {
            get => mboParamsEnumKey;
			set => mboParamsEnumKey = value;
		}

		public ManagementBaseObject MboParamsEnumValues
        {
            get => mboParamsEnumValues;
			set => mboParamsEnumValues = value;
		}

		public ManagementBaseObject MboParamsExpanded
        {
            get => mboParamsExpanded;
			set => mboParamsExpanded = value;
		}

		public ManagementBaseObject MboParamsMulti
        {
            get => mboParamsMulti;
			set => mboParamsMulti = value;
		}

		/// <summary>
		/// GetStringValue writes its hive, key and value name into whatever object is assigned
		/// here, so it must have those three properties.
		/// </summary>
		public ManagementBaseObject MboParamsString
        {
            get => mboParamsString;
			set => mboParamsString = value;
		}

		// WMI stuff
		public ManagementClass Objregistry
        {
            get => objregistry;
			set => objregistry = value;
		}

		public ManagementScope OmsVirtualization
        {
            get => omsVirtualization;
			set => omsVirtualization = value;
		}

		public ConnectionOptions Options
        {
            get => options;
			set => options = value;
		}

		/// <summary>
		/// The setter can replace the collection the constructor built, which bypasses the
		/// ScanConfig blacklist chain. Assigning null makes the Mac property throw.
		/// </summary>
		public IMacAddressCollection MacAddresses
        {
            get => macAddresses;
			set => macAddresses = value;
		}

		public List<BonjourService> DnsSdServices
        {
            get => dnsSdServices;
			set => dnsSdServices = value;
		}

		public IUpnp UpnpInfo
        {
            get => upnpInfo;
			set => upnpInfo = value;
		}

		public ISnmp SnmpInfo
        {
            get => snmpInfo;
			set => snmpInfo = value;
		}

		public string Programfiles
        {
            get => programfiles;
			set => programfiles = value;
		}

		public string ProgramfilesX86
        {
            get => programfilesX86;
			set => programfilesX86 = value;
		}

		public string SystemDrive
        {
            get => systemDrive;
			set => systemDrive = value;
		}

		public string SystemRoot
        {
            get => systemRoot;
			set => systemRoot = value;
		}

		public string ProgramData
        {
            get => programData;
			set => programData = value;
		}

		public string Windir
        {
            get => windir;
			set => windir = value;
		}

		public string AllUsersProfile
        {
            get => allUsersProfile;
			set => allUsersProfile = value;
		}

		public bool StopScanning
        {
            get => stopScanning;
			set => stopScanning = value;
		}

		public string Login
        {
            get => login;
			set => login = value;
		}

		public SecureString Password
        {
            get => password;
			set => password = value;
		}

		/// <summary>
		/// There is no setter. The KeyRing created with the asset is the only one it ever has.
		/// </summary>
		public KeyRing Credentials => credentials;

		public ExtraDebugInfo DebugInfo => debugInfo;

		public IPortScanner PortScanner
        {
            get => portScanner;
			set => portScanner = value;
		}

		public bool FTP
        {
            get => ftp;
			set => ftp = value;
		}

		public string FtpHeader
        {
            get => ftpHeader;
			set => ftpHeader = value;
		}

		public bool HTTP
        {
            get => http;
			set => http = value;
		}

		public bool HTTPS
        {
            get => https;
			set => https = value;
		}

		public ArrayList HardDisks
        {
            get => hardDisks;
			set => hardDisks = value;
		}

		public List<HttpInfo> HttpData
        {
            get => httpData;
			set => httpData = value;
		}

		public string HttpsServer
        {
            get => httpsServer;
			set => httpsServer = value;
		}

		public string HttpServer
        {
            get => httpServer;
			set => httpServer = value;
		}

		public string HttpTitle
        {
            get => httpTitle;
			set => httpTitle = value;
		}

		public bool JetDirect
        {
            get => jetDirect;
			set => jetDirect = value;
		}

		public string Location
        {
            get => location;
			set => location = value;
		}

		public Printer MyPrinterInfo
        {
            get => myPrinterInfo;
			set => myPrinterInfo = value;
		}

		public bool SIP
        {
            get => sip;
			set => sip = value;
		}

		public bool SMTP
        {
            get => smtp;
			set => smtp = value;
		}

		public string SMTPHeader
        {
            get => smtpHeader;
			set => smtpHeader = value;
		}

		public bool SNMP
        {
            get => snmp;
			set => snmp = value;
		}

		public bool SSH
        {
            get => ssh;
			set => ssh = value;
		}

		public bool IsPrinter
        {
            get => isPrinter;
			set => isPrinter = value;
		}

		public bool IsCisco
        {
            get => isCisco;
			set => isCisco = value;
		}

		public string CiscoName
        {
            get => ciscoName;
			set => ciscoName = value;
		}

		public bool IsNetwork
        {
            get => isNetwork;
			set => isNetwork = value;
		}

		public bool IsWindowsSnmp
        {
            get => isWindowsSNMP;
			set => isWindowsSNMP = value;
		}

		public string ObjectID
        {
            get => objectID;
			set => objectID = value;
		}

		public bool Port139Open
        {
            get => port139open;
			set => port139open = value;
		}

		public bool Port135Open
        {
            get => port135open;
			set => port135open = value;
		}

		public bool Port445Open
        {
            get => port445open;
			set => port445open = value;
		}

		public string VersionMajor
        {
            get => versionMajor;
			set => versionMajor = value;
		}

		public string VersionMinor
        {
            get => versionMinor;
			set => versionMinor = value;
		}

		public bool IsApache
        {
            get => isApache;
			set => isApache = value;
		}

		public string DNSName
        {
            get => dnsName;
			set => dnsName = value;
		}

		public string SSHServer
        {
            get => sshServer;
			set => sshServer = value;
		}

		public int PingTTL
        {
            get => pingTTL;
			set => pingTTL = value;
		}

		public bool AlreadyCheckedDnsName
        {
            get => alreadyCheckedDnsName;
			set => alreadyCheckedDnsName = value;
		}

		public string HardwareVersion
        {
            get => hardwareVersion;
			set => hardwareVersion = value;
		}

		public string SoftwareVersion
        { get => softwareVersion; set => softwareVersion = value; }

        public string FirmwareVersion
        { get => firmwareVersion; set => firmwareVersion = value; }

        public string DeviceVersion
        { get => deviceVersion; set => deviceVersion = value; }

        public string Hostname
        { get => hostname; set => hostname = value; }

        /// <summary>
        /// The stored serial number is ScanConfig's translation of the value, and the setter needs
        /// ScanConfig to be non-null.
        /// </summary>
        public string SerialNumber
        { get => serialNumber; set => serialNumber = ServiceStarter.ScanConfig.TranslateSerial(value); }

        public bool LoginSucceeded
        { get => loginSucceeded; set => loginSucceeded = value; }

        public bool IsSolaris
        { get => isSolaris; set => isSolaris = value; }

        /// <summary>
        /// Like SerialNumber, this stores the translated SKU and needs ServiceStarter.ScanConfig to
        /// be set.
        /// </summary>
        public string SystemSKU
        { get => systemSku; set => systemSku = ServiceStarter.ScanConfig.TranslateSystemSku(value); }

        public bool SameSubnet
        { get => sameSubnet; set => sameSubnet = value; }

        public VCenter VCenter
        {
            get => vCenter;
            set => vCenter = value;
        }

        public Esxi Esxi
        {
            get => esxi;
			set => esxi = value;
		}

		public MacScanResult MacScanResult
        {
            get => macScanResult;
			set => macScanResult = value;
		}

		public LinuxScanResult LinuxScanResult
        {
            get => linuxScanResult;
			set => linuxScanResult = value;
		}

		public string Sudo
        { get => sudo; set => sudo = value; }

        public bool DmidecodeNotInstalled
        {
            get => dmidecodeNotInstalled;
			set => dmidecodeNotInstalled = value;
		}

		public List<AssetError> AssetErrors
        {
            get => assetErrors;
			set => assetErrors = value;
		}

		/// <summary>
		/// This returns the readonly list itself, so changes made through it are visible to
		/// everyone holding the asset.
		/// </summary>
		public List<Relation> Relations => relations;

	    public PerformanceMetrics PerformanceMetrics
	    {
	        get => performanceMetrics;
			set => performanceMetrics = value;
		}

		/// <summary>
		/// The members from here on are public fields, not properties. They carry no translation or
		/// validation, and their defaults come only from these initializers.
		/// </summary>
		public string Contact = string.Empty;

		public string ComputerSystemProductVersion = string.Empty;

		public string LsPushVersion = string.Empty;

		/// <summary>
		/// This starts as true, so fallback scanning stays enabled unless something turns it off.
		/// </summary>
		public bool DoFallbackScanning = true;

		/// <summary>
		/// UpsSnmpInfo and SnmpInterfaceInfo have no initializer and are null until assigned.
		/// RebootShutdownAfterScan starts at 0.
		/// </summary>
		public UpsSnmpInfo UpsSnmpInfo;

		public int RebootShutdownAfterScan;

		public List<InterfaceInfo> SnmpInterfaceInfo;

		public bool IpForwarding;

		public bool FallBack;

		/// <summary>
		/// This starts as an empty list, so entries can be added without a null check.
		/// </summary>
		public List<string> oidDataList = new List<string>();

		/// <summary>
		/// ShutdownTime starts at 15 rather than zero, and ShutdownMsg starts as an empty string.
		/// </summary>
		public int ShutdownTime = 15;

		public string ShutdownMsg = string.Empty;
	}
}

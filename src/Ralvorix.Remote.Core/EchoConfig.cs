/*
 * Builds a snapshot of the local Windows machine and the agent's stored settings, for use by the
 * inventory and communication code. The EchoConfig constructor first loads the registry settings
 * through ReadFromRegistry. It then works out the OS version flags from NetWkstaGetInfo and fills
 * hardware, OS, network and domain-role details from a series of WMI queries. Last, it resolves
 * the logged-on user and their SID through RefreshCurrentUser and getCurrentUser. Each probe
 * catches its own exceptions, so a failing query leaves only its own properties unset and the rest
 * still run.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Management;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace Ralvorix.Remote.Core
{
    /// <summary>
    /// All state lives in private fields behind plain get/set properties. Only the NotChecked and
    /// LastInventoryScan setters also write through to the registry, so assigning those two has a
    /// side effect that the others lack.
    /// </summary>
    public class EchoConfig : IConfig
    {
        #region Declarations
        private Guid _companyId = Guid.Empty;
        private string _communicationKey = "";
        private Guid _computerId = Guid.Empty;
        private string _computerName = "";
        private bool _modeDebug;
        private string _url;
        private string _windowsversion;
        private string _oScode;
        private string _windowsDescription;
        private string _windowsOtherTypeDescription;
        private string _bias;
        private string _uptime;
        private string _echoVersion;
        private string _username;
        private string _userdomain;
        private string _computername;
        private string _computerdomain;
        private string _computerUnique;
        private string _lastknownIp;
        private string _loggedOnUserSid;
        private string _model;
        private string _manufacturer;
        private string _serialNumber;
        private string _macAddress;
        private int _retryMinutes;
        /// <summary>
        /// Defaults that stay in force when the registry holds no parsable value: 720 hours (30
        /// days) between full sends and 24 hours between partial sends.
        /// </summary>
        private int _sendFullEveryXHours = 720;
        private int _sendPartialEveryXHours = 24;
        private int _windowsProducttype;
        private int _windowsServicepack;
        private bool _access;
        private bool _isWin2000;
        private bool _isVistaOrHigher;
        private bool _isWin7OrHigher;
        private bool _isWin10OrHigher;
        private bool _isDomainController;
        private bool _partOfDomain;
        private bool _isWow64;
        private bool _needsFullRescan;
        private bool _needsPartialRescan;
        /// <summary>
        /// Starts as true, and ReadFromRegistry then replaces it from the stored "Checked" value.
        /// </summary>
        private bool _notChecked = true;
        private DateTime _lastInventoryScan;
        private string _configFile;
        private List<ScanRegistry> _registryList = new List<ScanRegistry>();
        private List<ScanFile> _fileList = new List<ScanFile>();
        private List<ScanSerials> _serialsList = new List<ScanSerials>();
        /// <summary>
        /// Fallbacks kept when the registry has no SNAME or SPORT value at all. ReadFromRegistry
        /// substitutes its own values for empty or "0" entries.
        /// </summary>
        private string _ralvorixServerName = "localhost";
        private string _ralvorixServerPort = "9524";

        public bool ModeDebug
        {
            get
            {
                return _modeDebug;
            }
            set
            {
                _modeDebug = value;
            }
        }

        public Guid CompanyId
        {
            get
            {
                return _companyId;
            }
            set
            {
                _companyId = value;
            }
        }

        public string CommunicationKey
        {
            get
            {
                return _communicationKey;
            }

            set
            {
                _communicationKey = value;
            }
        }

        public Guid ComputerId
        {
            get
            {
                return _computerId;
            }
            set
            {
                _computerId = value;
            }
        }

        /// <summary>
        /// Holds the computer name stored in the registry under "ComputerName". This is distinct
        /// from Computername below, which is always the live machine name.
        /// </summary>
        public string ComputerName
        {
            get
            {
                return _computerName;
            }
            set
            {
                _computerName = value;
            }
        }

        public string Url
        {
            get
            {
                return _url;
            }
            set
            {
                _url = value;
            }
        }

        public string Windowsversion
        {
            get
            {
                return _windowsversion;
            }
            set
            {
                _windowsversion = value;
            }
        }

        public string OScode
        {
            get
            {
                return _oScode;
            }

            set
            {
                _oScode = value;
            }
        }

        public string WindowsDescription
        {
            get
            {
                return _windowsDescription;
            }
            set
            {
                _windowsDescription = value;
            }
        }

        public string WindowsOtherTypeDescription
        {
            get
            {
                return _windowsOtherTypeDescription;
            }
            set
            {
                _windowsOtherTypeDescription = value;
            }
        }

        public string bias
        {
            get
            {
                return _bias;
            }
            set
            {
                _bias = value;
            }
        }

        public string Uptime
        {
            get
            {
                return _uptime;
            }
            set
            {
                _uptime = value;
            }
        }

        public string EchoVersion
        {
            get
            {
                return _echoVersion;
            }
            set
            {
                _echoVersion = value;
            }
        }

        public string Username
        {
            get
            {
                return _username;
            }
            set
            {
                _username = value;
            }
        }

        public string Userdomain
        {
            get
            {
                return _userdomain;
            }
            set
            {
                _userdomain = value;
            }
        }

        /// <summary>
        /// Lower-cased Environment.MachineName, set in the constructor. RefreshCurrentUser uses it
        /// as the user domain when the logon gives ".".
        /// </summary>
        public string Computername
        {
            get
            {
                return _computername;
            }
            set
            {
                _computername = value;
            }
        }

        public string Computerdomain
        {
            get
            {
                return _computerdomain;
            }
            set
            {
                _computerdomain = value;
            }
        }

        public string ComputerUnique
        {
            get
            {
                return _computerUnique;
            }
            set
            {
                _computerUnique = value;
            }
        }

        public string LastknownIP
        {
            get
            {
                return _lastknownIp;
            }
            set
            {
                _lastknownIp = value;
            }
        }

        public string LoggedOnUserSID
        {
            get
            {
                return _loggedOnUserSid;
            }

            set
            {
                _loggedOnUserSid = value;
            }
        }

        public string Model
        {
            get
            {
                return _model;
            }
            set
            {
                _model = value;
            }
        }

        public string Manufacturer
        {
            get
            {
                return _manufacturer;
            }
            set
            {
                _manufacturer = value;
            }
        }

        public string SerialNumber
        {
            get
            {
                return _serialNumber;
            }
            set
            {
                _serialNumber = value;
            }
        }

        public string MacAddress
        {
            get
            {
                return _macAddress;
            }
            set
            {
                _macAddress = value;
            }
        }

        public int RetryMinutes
        {
            get
            {
                return _retryMinutes;
            }
            set
            {
                _retryMinutes = value;
            }
        }

        public int WindowsProducttype
        {
            get
            {
                return _windowsProducttype;
            }
            set
            {
                _windowsProducttype = value;
            }
        }

        public int WindowsServicepack
        {
            get
            {
                return _windowsServicepack;
            }
            set
            {
                _windowsServicepack = value;
            }
        }

        public int SendFullEveryXHours
        {
            get
            {
                return _sendFullEveryXHours;
            }
            set
            {
                _sendFullEveryXHours = value;
            }
        }

        public int SendPartialEveryXHours
        {
            get
            {
                return _sendPartialEveryXHours;
            }
            set
            {
                _sendPartialEveryXHours = value;
            }
        }

        public bool IsWin2000
        {
            get
            {
                return _isWin2000;
            }
            set
            {
                _isWin2000 = value;
            }
        }

        public bool IsVistaOrHigher
        {
            get
            {
                return _isVistaOrHigher;
            }
            set
            {
                _isVistaOrHigher = value;
            }
        }

        public bool IsWin7OrHigher
        {
            get
            {
                return _isWin7OrHigher;
            }
            set
            {
                _isWin7OrHigher = value;
            }
        }

        public bool IsWin10OrHigher
        {
            get
            {
                return _isWin10OrHigher;
            }
            set
            {
                _isWin10OrHigher = value;
            }
        }

        public bool IsDomainController
        {
            get
            {
                return _isDomainController;
            }
            set
            {
                _isDomainController = value;
            }
        }

        public bool PartOfDomain
        {
            get
            {
                return _partOfDomain;
            }
            set
            {
                _partOfDomain = value;
            }
        }

        public bool IsWOW64
        {
            get
            {
                return _isWow64;
            }
            set
            {
                _isWow64 = value;
            }
        }

        public bool NeedsFullRescan
        {
            get
            {
                return _needsFullRescan;
            }
            set
            {
                _needsFullRescan = value;
            }
        }

        public bool NeedsPartialRescan
        {
            get
            {
                return _needsPartialRescan;
            }
            set
            {
                _needsPartialRescan = value;
            }
        }

        public bool NotChecked
        {
            get
            {
                return _notChecked;
            }
            set
            {
                _notChecked = value;
                // Persists the flag as a DWORD under the agent's root key: true is written as 1
                // and false as 0.
                RegHelper.WriteDword("", "Checked", Convert.ToInt32(_notChecked));
            }
        }

        public DateTime LastInventoryScan
        {
            get
            {
                return _lastInventoryScan;
            }
            set
            {
                _lastInventoryScan = value;
                // Every assignment through this property is written under the "Inventory" key.
                // ReadFromRegistry sets the backing field directly instead, so loading a value
                // does not write it straight back.
                RegHelper.WriteDate("Inventory", "LastScan", _lastInventoryScan);
            }
        }

        public string ConfigFile
        {
            get
            {
                return _configFile;
            }
            set
            {
                _configFile = value;
            }
        }

        public List<ScanRegistry> RegistryList
        {
            get
            {
                return _registryList;
            }
            set
            {
                _registryList = value;
            }
        }

        public List<ScanFile> FileList
        {
            get
            {
                return _fileList;
            }
            set
            {
                _fileList = value;
            }
        }

        public List<ScanSerials> SerialsList
        {
            get
            {
                return _serialsList;
            }
            set
            {
                _serialsList = value;
            }
        }

        public string RalvorixServerName
        {
            get
            {
                return _ralvorixServerName;
            }
            set
            {
                _ralvorixServerName = value;
            }
        }

        public string RalvorixServerPort
        {
            get
            {
                return _ralvorixServerPort;
            }
            set
            {
                _ralvorixServerPort = value;
            }
        }

        /// <summary>
        /// Values rise with each release (major*10+minor, with Win10 at 100), so the constructor
        /// can test "this version or later" with &gt;= comparisons.
        /// </summary>
        public enum WindowsVersion
        {
            /// <summary>
            /// Other is negative, so an unrecognised version string makes every "&gt;=
            /// WinVista/Win7/Win10" test false.
            /// </summary>
            Other = -1,
            Unknown = 0,
            WinNT = 40,
            Win2000 = 50,
            WinXP = 51,
            Win2003 = 52,
            WinVista = 60,
            Win7 = 61,
            Win8 = 62,
            Win8_1 = 63,
            Win10 = 100,
            /// <summary>
            /// int.MaxValue sorts above every named version, so any "&gt;= X" flag is true for it.
            /// </summary>
            OtherFuture = int.MaxValue
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The order of steps matters. The registry is read first, Computername and IsWin2000 are
        /// set before RefreshCurrentUser runs (GetUserSid checks IsWin2000 and the "." domain is
        /// replaced with Computername), and OScode is built only after the OS and domain-role
        /// queries have filled its inputs.
        /// </summary>
        public EchoConfig()
        {
            try
            {
                // Only the exact string "1" turns debug on. A missing key gives null, so the mode
                // stays false.
                if (ConfigurationManager.AppSettings["debug"] == "1")
                {
                    ModeDebug = true;
                }
            }
            catch
            {
                ModeDebug = false;
            }

            // Directory.CreateDirectory also creates missing parents and does nothing if the
            // folder already exists, so these calls are harmless on every start.
            Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + @"Inventory");
            Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + @"Inventory\Echo");
            // Creates the Inventory key before ReadFromRegistry reads LastScan from it.
            RegHelper.CreateKey("Inventory");
            ReadFromRegistry();
            Computername = Environment.MachineName.ToLowerInvariant();
            var versionMaj = "";
            var versionMin = "";
            // Passing the local machine name asks NetWkstaGetInfo about this workstation. On
            // failure both parts stay "0", giving "0.0".
            GetNetbiosInfo(Computername, out versionMaj, out versionMin);
            // Example: major 6, minor 1 gives "6.1", which maps to Win7. Then IsVistaOrHigher and
            // IsWin7OrHigher are true and IsWin10OrHigher is false. "0.0" maps to Other (-1), so
            // all four flags become false.
            var wv = GetWindowsVersion(versionMaj + "." + versionMin);
            IsWin2000 = wv == WindowsVersion.Win2000;
            IsVistaOrHigher = wv >= WindowsVersion.WinVista;
            IsWin7OrHigher = wv >= WindowsVersion.Win7;
            IsWin10OrHigher = wv >= WindowsVersion.Win10;
            // True when pointers are 8 bytes, meaning the process itself runs as 64-bit.
            IsWOW64 = IntPtr.Size == 8;
            EchoVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            LastknownIP = GetLocalIPv4Addres();
            var osi = Environment.OSVersion;
            // Takes only the last character of the service pack text. For example, "Service Pack
            // 3" gives 3, and an empty or missing string gives 0.
            if (string.IsNullOrWhiteSpace(osi.ServicePack))
            {
                WindowsServicepack = 0;
            }
            else
            {
                WindowsServicepack = Convert.ToInt32(MyStrings.Right(osi.ServicePack, 1));
            }
            // This one-minute timeout applies to the connection to root\cimv2, which is shared by
            // every query below. Each query also sets its own 15-minute operation timeout.
            var scoWmi = new ConnectionOptions
            {
                Timeout = new TimeSpan(0, 1, 0)
            };
            var manWmi = new ManagementScope("root\\cimv2", scoWmi);
            var model = "";
            using (var searcher = new ManagementObjectSearcher("select version, CurrentTimeZone, OtherTypeDescription, description from Win32_OperatingSystem"))
            {
                try
                {
                    // ReturnImmediately with Rewindable=false returns a forward-only result that
                    // can be enumerated only once. Each loop here reads it a single time.
                    searcher.Options.ReturnImmediately = true;
                    searcher.Options.Rewindable = false;
                    searcher.Options.Timeout = new TimeSpan(0, 15, 0);
                    searcher.Scope = manWmi;
                    foreach (var tblItems in searcher.Get())
                    {
                        Windowsversion = tblItems["version"].ToString();
                        WindowsDescription = tblItems["description"].ToString();
                        // CurrentTimeZone is the offset from UTC in minutes. Positive values get
                        // an explicit sign: 60 becomes "+60", while -300 and 0 stay as they are.
                        bias = tblItems["CurrentTimeZone"].ToString();
                        if (Convert.ToInt32(bias) > 0)
                        {
                            bias = "+" + bias;
                        }
                        WindowsOtherTypeDescription = (string)tblItems["OtherTypeDescription"];
                    }
                }
                catch (Exception exc)
                {
                    Logging.Log(exc.Message + " " + exc.StackTrace);
                }
            }
            using (var searcher = new ManagementObjectSearcher("select Manufacturer, Model from Win32_ComputerSystem"))
            {
                try
                {
                    searcher.Options.ReturnImmediately = true;
                    searcher.Options.Rewindable = false;
                    searcher.Options.Timeout = new TimeSpan(0, 15, 0);
                    searcher.Scope = manWmi;
                    foreach (var tblItems in searcher.Get())
                    {
                        Manufacturer = tblItems["Manufacturer"].ToString().Replace("\t", "").Trim();
                        // Tabs are stripped and the model is cut to at most 255 characters. With
                        // several result rows, the last row wins.
                        Model = MyStrings.Left(tblItems["Model"].ToString().Replace("\t", "").Trim(), 255);
                    }
                }
                catch (Exception exc)
                {
                    Logging.Log(exc.Message + " " + exc.StackTrace);
                }
            }
            // The Version column goes into the local model, not the Model property. It is used
            // below only for one manufacturer, and for every other machine Model keeps the
            // Win32_ComputerSystem value.
            using (var searcher = new ManagementObjectSearcher("select Version, IdentifyingNumber FROM Win32_ComputerSystemProduct"))
            {
                try
                {
                    searcher.Options.ReturnImmediately = true;
                    searcher.Options.Rewindable = false;
                    searcher.Options.Timeout = new TimeSpan(0, 15, 0);
                    searcher.Scope = manWmi;
                    foreach (var tblItems in searcher.Get())
                    {
                        model = tblItems["Version"].ToString().Trim().Replace("\t", "");
                        SerialNumber = tblItems["IdentifyingNumber"].ToString().Trim();
                    }
                    // This runs after the loop, so it uses the Version from the last row returned.
                    // If Manufacturer was never set, the null dereference throws and is caught and
                    // logged here.
                    if (Manufacturer.ToLowerInvariant().Contains("lenovo"))
                    {
                        Model = model;
                    }
                }
                catch (Exception exc)
                {
                    Logging.Log(exc.Message + " " + exc.StackTrace);
                }
            }
            using (var searcher = new ManagementObjectSearcher("SELECT MACaddress FROM Win32_NetworkAdapterConfiguration where IPEnabled=true and MACaddress IS NOT NULL"))
            {
                try
                {
                    searcher.Options.ReturnImmediately = true;
                    searcher.Options.Rewindable = false;
                    searcher.Options.Timeout = new TimeSpan(0, 15, 0);
                    searcher.Scope = manWmi;
                    // Only IP-enabled adapters that report a MAC are returned. With several of
                    // them, MacAddress ends up as the last one enumerated.
                    foreach (var tblItems in searcher.Get())
                    {
                        MacAddress = tblItems["MACaddress"].ToString().Trim();
                    }
                }
                catch (Exception exc)
                {
                    Logging.Log(exc.Message + " " + exc.StackTrace);
                }
            }


            using (var searcher = new ManagementObjectSearcher("select domainrole from Win32_Computersystem"))
            {
                try
                {
                    searcher.Options.ReturnImmediately = true;
                    searcher.Options.Rewindable = false;
                    searcher.Options.Timeout = new TimeSpan(0, 15, 0);
                    searcher.Scope = manWmi;
                    foreach (var tblItems in searcher.Get())
                    {
                        var domainRole = tblItems["domainrole"].ToString();
                        // Each row starts from "domain member, not a DC" and is then narrowed by
                        // the role code below.
                        PartOfDomain = true;
                        IsDomainController = false;
                        //Values from ms spec 0: Standalone, 1: Member Workstation, 2: Standalone Server, 3: Member Server,
                        //4: Backup Domain Controller, 5: Primary Domain Controller
                        if (domainRole == "0" || domainRole == "2")
                        {
                            PartOfDomain = false;
                        }
                        if (domainRole == "4" || domainRole == "5")
                        {
                            IsDomainController = true;
                        }
                        // Maps the six domain roles onto three product types: roles 0/1 give 1,
                        // roles 2/3 give 3, and roles 4/5 give 2. Any other code leaves
                        // WindowsProducttype unchanged (0 if this query never ran).
                        switch (domainRole)
                        {
                            case "0":
                                WindowsProducttype = 1;
                                break;
                            case "1":
                                WindowsProducttype = 1;
                                break;
                            case "2":
                                WindowsProducttype = 3;
                                break;
                            case "3":
                                WindowsProducttype = 3;
                                break;
                            case "4":
                                WindowsProducttype = 2;
                                break;
                            case "5":
                                WindowsProducttype = 2;
                                break;
                        }
                    }
                }
                catch (Exception exc)
                {
                    Logging.Log(exc.Message + " " + exc.StackTrace);
                }
            }

            // Example: version "10.0.17763" on a member server (role 3, type 3) gives
            // "10.0.17763S". A null OtherTypeDescription passes the != "" test but appends
            // nothing.
            OScode = Windowsversion;
            if (WindowsOtherTypeDescription != "")
            {
                OScode += WindowsOtherTypeDescription;
            }
            if (WindowsProducttype == 2 || WindowsProducttype == 3)
            {
                OScode += "S";
            }

            // SystemUpTime from the formatted performance class is stored as text, exactly as WMI
            // returns it.
            using (var searcher = new ManagementObjectSearcher("select systemuptime from Win32_PerfFormattedData_PerfOS_System"))
            {
                try
                {
                    searcher.Options.ReturnImmediately = true;
                    searcher.Options.Rewindable = false;
                    searcher.Options.Timeout = new TimeSpan(0, 15, 0);
                    searcher.Scope = manWmi;
                    foreach (var tblItems in searcher.Get())
                    {
                        Uptime = tblItems["systemuptime"].ToString();
                    }
                }
                catch (Exception exc)
                {
                    Logging.Log(exc.Message + " " + exc.StackTrace);
                }
            }
            // Must run after Computername and IsWin2000 are set, because both are read inside.
            RefreshCurrentUser();
            Computerdomain = Winapi.GetCurrentNetBiosDomainAPI();
            // Example: domain "CORP" and machine "pc01" give "CORP\pc01\1".
            ComputerUnique = Computerdomain + "\\" + Computername + "\\1";
        }

        /// <summary>
        /// Retrieves the operating system major and minor version of the given workstation through NetWkstaGetInfo
        /// </summary>
        public static void GetNetbiosInfo(string serverName, out string versionMaj, out string versionMin)
        {
            var hglobal = IntPtr.Zero;
            var winInfo = new Winapi.WKSTA_INFO_100();
            // Both outputs default to "0" so that callers always get a parsable "0.0" string, even
            // when the call fails.
            versionMaj = "0";
            versionMin = "0";
            try
            {
                // Level 100 asks for the WKSTA_INFO_100 layout, which is the structure marshalled
                // below. Only a 0 return is treated as success.
                var returnValue = Winapi.NetWkstaGetInfo(serverName, 100, ref hglobal);
                if (returnValue == 0)
                {
                    winInfo = (Winapi.WKSTA_INFO_100)Marshal.PtrToStructure(hglobal, typeof(Winapi.WKSTA_INFO_100));
                    versionMaj = winInfo.ver_major.ToString();
                    versionMin = winInfo.ver_minor.ToString();
                }
            }
            catch
            {
                //nothing to do
            }
            finally
            {
                // The buffer allocated by NetWkstaGetInfo is released here on every path,
                // including after an exception while marshalling.
                if (hglobal != IntPtr.Zero)
                {
                    Winapi.NetApiBufferFree(hglobal);
                }
            }
        }

        /// <summary>
        /// Only the first three characters are compared. "6.1.7601" gives Win7, "10.0.19045" gives
        /// "10." and so Win10, and "11.x" gives OtherFuture. Anything else, including "0.0", gives
        /// Other.
        /// </summary>
        public static WindowsVersion GetWindowsVersion(string versionString)
        {
            try
            {
                // Strings shorter than three characters, such as "6", return Unknown (0) rather
                // than Other.
                if (string.IsNullOrWhiteSpace(versionString) || versionString.Length < 3)
                {
                    return WindowsVersion.Unknown;
                }
                switch (MyStrings.Left(versionString, 3))
                {
                    case "4.0":
                        return WindowsVersion.WinNT;
                    case "5.0":
                        return WindowsVersion.Win2000;
                    case "5.1":
                        return WindowsVersion.WinXP;
                    case "5.2":
                        return WindowsVersion.Win2003;
                    case "6.0":
                        return WindowsVersion.WinVista;
                    case "6.1":
                        return WindowsVersion.Win7;
                    case "6.2":
                        return WindowsVersion.Win8;
                    case "6.3":
                        return WindowsVersion.Win8_1;
                    case "10.":
                        return WindowsVersion.Win10;
                    case "11.":
                        return WindowsVersion.OtherFuture;
                    default:
                        return WindowsVersion.Other;
                }
            }
            catch (Exception exc)
            {
                Logging.Log(exc);
                return WindowsVersion.Unknown;
            }
        }
        #endregion

        public void RefreshCurrentUser()
        {
            var userWithDomain = getCurrentUser();
            try
            {
                // For ".\jdoe", Split gives two parts, so the else branch runs. An empty result
                // gives a single part, so parts[1] throws and is swallowed, and Userdomain and
                // Username keep whatever values they had before.
                var parts = userWithDomain.Split('\\');
                if (parts.Length == 3) //this is for domainname\server\user notation that sometimes show when using incoming remote connections
                {
                    // Example: "CORP\srv01\jdoe" gives Userdomain "srv01" and Username "jdoe",
                    // because the first part is skipped.
                    Userdomain = parts[1];
                    Username = parts[2];
                }
                else
                {
                    Userdomain = parts[0];
                    Username = parts[1];
                }
            }
            catch
            {
            }
            if (Userdomain == ".") //if nobody is logged on, the domain is the computer name
            {
                Userdomain = Computername;
            }
            // The SID lookup runs only when a user name was found. Otherwise LoggedOnUserSID keeps
            // its earlier value.
            if (!string.IsNullOrEmpty(Username))
            {
                GetUserSid();
            }
        }

        /// <summary>
        /// Finds the SID of the current user by scanning the loaded user hives under HKEY_USERS. It
        /// resolves each hive name through WMI Win32_SID and compares both the account and domain
        /// case-insensitively.
        /// </summary>
        private void GetUserSid()
        {
            // Returns at once on Windows 2000, leaving LoggedOnUserSID untouched.
            if (IsWin2000)
            {
                return;
            }
            if (string.IsNullOrEmpty(Username) || string.IsNullOrEmpty(Userdomain))
            {
                return;
            }
            try
            {
                string[] usernames = null;
                try
                {
                    // The subkey names of HKEY_USERS are the SIDs of loaded profiles plus helper
                    // keys. If listing fails, the method gives up without a result.
                    usernames = Registry.Users.GetSubKeyNames();
                }
                catch (Exception exc)
                {
                    Logging.Log(exc);
                }

                if (usernames == null)
                {
                    return;
                }
                // The length check also guarantees the Substring below has at least 8 characters.
                // Short keys such as ".DEFAULT" are skipped, as are the "_Classes" hives of each
                // user.
                foreach (var username in usernames)
                {
                    //omit the aliases
                    if (username.Length > 10 && username.Substring(username.Length - 8, 8).ToLower() != "_classes")
                    {
                        try
                        {
                            var spath = new ManagementScope(@"root\cimv2");
                            // The SID is placed directly into the object path, so each key name is
                            // looked up as one Win32_SID instance.
                            var lSlidpath = new ManagementPath("Win32_SID.SID='" + username + "'");
                            using (var sid = new ManagementObject(spath, lSlidpath, null))
                            {
                                // Both names are lower-cased before comparing, so "CORP\JDoe"
                                // matches "corp\jdoe". A lookup that throws is logged, and the
                                // loop moves on to the next key.
                                if ((sid["Accountname"] != null) &&
                                    (sid["Accountname"].ToString().ToLowerInvariant() == Username.ToLower() &&
                                    sid["ReferencedDomainName"].ToString().ToLowerInvariant() == Userdomain.ToLower()))
                                {
                                    // The first matching hive wins, and the loop stops. If none
                                    // match, LoggedOnUserSID is not changed.
                                    LoggedOnUserSID = username;
                                    break;
                                }
                            }
                        }
                        catch (Exception exc)
                        {
                            Logging.Log(exc);
                        }
                    }
                }

            }
            catch (Exception exc)
            {
                Logging.Log(exc);
            }
        }

        #region Public Functions
        /// <summary>
        /// Read Config from the registry
        /// </summary>
        public void ReadFromRegistry()
        {
            // Missing values become Guid.Empty or "", so later code can test them without null
            // checks.
            CompanyId = RegHelper.ReadGuid("", "ID") ?? Guid.Empty;
            CommunicationKey = RegHelper.ReadString("", "Key") ?? "";
            ComputerId = RegHelper.ReadGuid("", "ComputerId") ?? Guid.Empty;
            ComputerName = RegHelper.ReadString("", "ComputerName") ?? "";
            RalvorixServerName = RegHelper.ReadString("", "SNAME") ?? RalvorixServerName;
            if (RalvorixServerName == "")
            {
                RalvorixServerName = "https://localhost";
            }
            // A missing SPORT keeps the current port, while an empty or "0" value falls back to
            // "9524".
            RalvorixServerPort = RegHelper.ReadString("", "SPORT") ?? RalvorixServerPort;
            if (RalvorixServerPort == "0" || RalvorixServerPort == "")
            {
                RalvorixServerPort = "9524";
            }
            Url = RalvorixServerName + ":" + RalvorixServerPort;

            var retryMinutes = 0;
            // A missing or non-numeric value fails TryParse and leaves the property as it was. A
            // stored 0 is replaced by the default (15 minutes, 720 hours or 24 hours).
            if (int.TryParse(RegHelper.ReadString("", "Retry"), out retryMinutes))
            {
                RetryMinutes = retryMinutes != 0 ? retryMinutes : 15;
            }

            var sendFullEvery = 0;
            if (int.TryParse(RegHelper.ReadString("", "SendFull"), out sendFullEvery))
            {
                SendFullEveryXHours = sendFullEvery != 0 ? sendFullEvery : 720;
            }

            var sendPartialEvery = 0;
            if (int.TryParse(RegHelper.ReadString("", "SendPartial"), out sendPartialEvery))
            {
                SendPartialEveryXHours = sendPartialEvery != 0 ? sendPartialEvery : 24;
            }

            try
            {
                // LastScan is read as a tick count and turned back into a DateTime.
                var lastScan = RegHelper.ReadString("Inventory", "LastScan");
                if (lastScan == null)
                {
                    // With no stored scan, the date is set one year back, so any interval check
                    // treats a scan as long overdue.
                    _lastInventoryScan = DateTime.Now.AddYears(-1);
                }
                else
                {
                    _lastInventoryScan = new DateTime(Convert.ToInt64(lastScan));
                }
            }
            catch (Exception)
            {
                // A value that cannot be parsed counts as "scanned just now", which delays the
                // next scan rather than forcing one.
                _lastInventoryScan = DateTime.Now;
            }

            // Any non-zero DWORD means "not checked". Because this goes through the property
            // setter, the value is also written back to the registry.
            NotChecked = RegHelper.ReadDword("", "Checked", 1) != 0;
        }

        /// <summary>
        /// Creates a fresh random computer id and stores it, together with the current lower-cased
        /// machine name, in the registry. The instance's ComputerName and ComputerId properties are
        /// not changed, so callers get the new id only from the return value.
        /// </summary>
        public Guid ModifyComputerNameAndComputerID()
        {
            var newComputerId = Guid.NewGuid();
            var newComputerName = string.Empty;
            try
            {
                newComputerName = Environment.MachineName.ToLowerInvariant();
            }
            catch (Exception exc)
            {
                Logging.Log(exc);
            }
            // If reading the machine name threw, an empty name is written here.
            RegHelper.WriteString("", "ComputerName", newComputerName);
            RegHelper.WriteGuid("", "ComputerID", newComputerId);
            return newComputerId;
        }

        /// <summary>
        /// Tries three WMI sources in turn and uses the first that gives a non-blank name:
        /// Win32_ComputerSystem.UserName, the owner of explorer.exe, then users linked to logon
        /// sessions of type 2 or 11. Any failure in a step resets the name to "" so that the next
        /// step runs.
        /// </summary>
        private static string getCurrentUser()
        {
            string userNameSlashDomain = "";
            // try to find active user
            try
            {
                using (
                    var searcher =
                        new ManagementObjectSearcher(new ObjectQuery("Select UserName from Win32_ComputerSystem")))
                {
                    foreach (ManagementObject queryObj in searcher.Get())
                    {
                        // Only the first row is read. A null name, or one containing the specific
                        // marker string, leaves the result empty so that the fallbacks run.
                        if (queryObj == null || queryObj["Username"] == null || queryObj["Username"].ToString().ToLowerInvariant().Contains("__vmware_user__"))
                        {
                            break;
                        }
                        userNameSlashDomain = queryObj["UserName"].ToString();
                        break;
                    }
                }
            }
            catch
            {
                userNameSlashDomain = "";
            }
            // try to find active user
            if (string.IsNullOrWhiteSpace(userNameSlashDomain))
            {
                try
                {
                    using (
                        var searcher =
                            new ManagementObjectSearcher(
                                new ObjectQuery("Select handle from win32_process where name ='explorer.exe'")))
                    {
                        foreach (ManagementObject queryObj in searcher.Get())
                        {
                            var argList = new string[2];
                            // GetOwner fills the array as user then domain, and only the user part
                            // is kept. So this path returns a bare name, which becomes ".\name"
                            // below. With several explorer processes, the last one wins.
                            queryObj.InvokeMethod("GetOwner", argList);
                            userNameSlashDomain = argList[0] ?? "";
                        }
                    }
                }
                catch
                {
                    userNameSlashDomain = "";
                }
            }
            //try to find active user
            if (string.IsNullOrWhiteSpace(userNameSlashDomain))
            {
                                try
                                {
                                    // For each matching session, the associated account's caption
                                    // is read. The last account enumerated across all sessions is
                                    // kept.
                                    using (var searcher =
                                        new ManagementObjectSearcher(
                                            new ObjectQuery("Select LogonID from Win32_LogonSession Where LogonType = 2 or LogonType = 11")))
                                    {
                                        foreach (ManagementObject queryObj in searcher.Get())
                                        {
                                            using (
                                                var userSearcher =
                                                    new ManagementObjectSearcher(
                                                        @"Associators of {Win32_LogonSession.LogonId=" + queryObj["LogonId"] +
                                                        "} Where AssocClass=Win32_LoggedOnUser Role=Dependent"))
                                            {
                                                userSearcher.Options.ReturnImmediately = true;
                                                userSearcher.Options.Rewindable = false;
                                                foreach (var tblItems in userSearcher.Get())
                                                {
                                                    userNameSlashDomain = ((ManagementObject)tblItems)["caption"].ToString();
                                                }
                                            }
                                        }
                                    }
                                }
                                catch
                                {
                                    userNameSlashDomain = "";
                                }
            }
            try
            {
                // Returning "" makes RefreshCurrentUser's Split produce one part, so its parsing
                // throws and is swallowed.
                if (string.IsNullOrWhiteSpace(userNameSlashDomain))
                {
                    return "";
                }

                if (userNameSlashDomain.Contains("\\"))
                {
                    // A name with a backslash keeps its domain part, so "CORP\jdoe" stays as is.
                    // A name with no backslash becomes ".\jdoe" at the line below, and that "."
                    // domain is then replaced by RefreshCurrentUser with the computer name.
                    return userNameSlashDomain;
                }
                return ".\\" + userNameSlashDomain;
            }
            catch
            {
            }
            return "";
        }

        public void ReadConfig()
        {
        }
        public void WriteConfig()
        {
        }
        #endregion

        #region Static methods

        /// <summary>
        /// Returns a negative number, zero or a positive number, as System.Version.CompareTo does.
        /// Commas are accepted as separators. Example: "1,2,3" against "1.10" compares 1.2.3 with
        /// 1.10, and 2 &lt; 10 gives a negative result. Input that Version cannot parse throws to
        /// the caller.
        /// </summary>
        public static int CompareVersions(string strA, string strB)
        {
            var va = new Version(strA.Replace(",", "."));
            var vb = new Version(strB.Replace(",", "."));
            return va.CompareTo(vb);
        }

        /// <summary>
        /// Finds the local IPv4 address the OS would use for outbound traffic. On any failure it
        /// returns "".
        /// </summary>
        public static string GetLocalIPv4Addres()
        {
            var ip = "";
            try
            {
                using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.IP))
                {
                    // Connecting a UDP socket sends no packet. It only makes the OS choose a route
                    // and bind a local address for that destination.
                    socket.Connect("10.0.2.4", 65530);
                    ip = (socket.LocalEndPoint as IPEndPoint).Address.ToString();
                }
            }
            catch (Exception exc)
            {
                Logging.Log(exc.ToString());
            }
            return ip;
        }
        #endregion
    }
}

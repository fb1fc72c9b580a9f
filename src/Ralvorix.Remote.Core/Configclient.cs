/*
 * Gathers the agent's settings and facts about the local machine into one object. The constructor
 * first loads stored values through RegHelper: ids, key, server name and port, intervals, last
 * scan time and the checked flag. It then probes the system through NetWkstaGetInfo, Environment
 * and a series of WMI queries that share one root\cimv2 scope. Those results fill plain
 * properties, from which OScode, the version flags and ComputerUnique are derived.
 * RefreshCurrentUser runs getCurrentUser's chain of fallbacks and then matches the user against
 * the subkeys of the users hive to find a SID. Every WMI step catches and logs its own failure, so
 * a failed query leaves the default or previous value in place.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Management;
using Microsoft.Win32;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Runtime.InteropServices;

namespace Ralvorix.Remote.Core
{
    /// <summary>Contains settings from echo.config parameters. It takesover reg_read and reg_write and uses regkeys instead of a config file.</summary>
    public class ConfigClient : IConfig
    {
        #region Variable declarations
        /// <summary>
        /// Defaults that stay in effect when a stored value or probe is missing; for example
        /// _retryMinutes stays 0 when "Retry" is absent or not a number.
        /// </summary>
        bool _modeDebug = false;
        Guid _companyId = Guid.Empty;
        string _communicationKey = "";
        Guid _computerId = Guid.Empty;
        string _computerName = "";
        private string _url = "";
        string _windowsversion = "";
        string _oScode = "";
        string _windowsDescription = "";
        string _windowsOtherTypeDescription = "";
        string _bias = "";
        string _uptime = "";
        string _echoVersion = "";
        int _retryMinutes = 0;
        string _username = "";
        string _userdomain = "";
        string _computername = "";
        string _computerdomain = "";
        string _computerUnique = "";
        string _lastknownIp = "";
        string _loggedOnUserSid = "";
        string _model = "";
        string _manufacturer = "";
        string _serialNumber = "";
        string _macAddress = "";
        int _windowsProducttype = 0;
        int _windowsServicepack = 0;
        bool _access = false;

        bool _isWin2000 = false;
        bool _isVistaOrHigher = false;
        bool _isWin7OrHigher = false;
        bool _isWin10OrHigher = false;
        bool _isDomainController = false;
        bool _partOfDomain = false;
        /// <summary>
        /// Set in the constructor from IntPtr.Size == 8, so it is true only when the current
        /// process runs as 64-bit.
        /// </summary>
        bool _isWow64 = false; //64 bit OS
        bool _needsFullRescan = false;
        bool _needsPartialRescan = false;
        /// <summary>
        /// Starts true; ReadFromRegistry replaces it with the stored "Checked" DWORD, which
        /// defaults to 1 when absent.
        /// </summary>
        bool _notChecked = true;
        /// <summary>
        /// 720 hours is 30 days; ReadFromRegistry falls back to these same values (720 and 24) when
        /// the stored number is 0.
        /// </summary>
        int _sendFullEveryXHours = 720;
        int _sendPartialEveryXHours = 24;
        /// <summary>
        /// ReadFromRegistry assigns this field directly rather than through LastInventoryScan, so
        /// loading it does not write it back.
        /// </summary>
        DateTime _lastInventoryScan;
        List<ScanRegistry> _registryList = new List<ScanRegistry>();
        List<ScanFile> _fileList = new List<ScanFile>();
        List<ScanSerials> _serialsList = new List<ScanSerials>();
        string _configFile;
        /// <summary>
        /// Used by ReadFromRegistry when "SNAME" or "SPORT" cannot be read, keeping "localhost" and
        /// "9524" as the defaults.
        /// </summary>
        string _ralvorixServerName = "localhost";
        string _ralvorixServerPort = "9524";

        public bool ModeDebug
        {
            get => _modeDebug;
            set => _modeDebug = value;
        }
        public Guid CompanyId
        {
            get => _companyId;
            set => _companyId = value;
        }
        public string CommunicationKey
        {
            get => _communicationKey;
            set => _communicationKey = value;
        }
        public Guid ComputerId
        {
            get => _computerId;
            set => _computerId = value;
        }
        public string ComputerName
        {
            get => _computerName;
            set => _computerName = value;
        }
        public string Url
        {
            get => _url;
            set => _url = value;
        }
        public string Windowsversion
        {
            get => _windowsversion;
            set => _windowsversion = value;
        }
        public string OScode
        {
            get => _oScode;
            set => _oScode = value;
        }
        public string WindowsDescription
        {
            get => _windowsDescription;
            set => _windowsDescription = value;
        }
        public string WindowsOtherTypeDescription
        {
            get => _windowsOtherTypeDescription;
            set => _windowsOtherTypeDescription = value;
        }
        /// <summary>
        /// Holds Win32_OperatingSystem.CurrentTimeZone, the offset from UTC in minutes, as text;
        /// the constructor prefixes a "+" when the value is positive.
        /// </summary>
        public string bias
        {
            get => _bias;
            set => _bias = value;
        }
        public string Uptime
        {
            get => _uptime;
            set => _uptime = value;
        }
        public string EchoVersion
        {
            get => _echoVersion;
            set => _echoVersion = value;
        }
        public string Username
        {
            get => _username;
            set => _username = value;
        }
        public string Userdomain
        {
            get => _userdomain;
            set => _userdomain = value;
        }
        public string Computername
        {
            get => _computername;
            set => _computername = value;
        }
        public string Computerdomain
        {
            get => _computerdomain;
            set => _computerdomain = value;
        }
        public string ComputerUnique
        {
            get => _computerUnique;
            set => _computerUnique = value;
        }
        public string LastknownIP
        {
            get => _lastknownIp;
            set => _lastknownIp = value;
        }
        public string LoggedOnUserSID
        {
            get => _loggedOnUserSid;
            set => _loggedOnUserSid = value;
        }
        public string Model
        {
            get => _model;
            set => _model = value;
        }
        public string Manufacturer
        {
            get => _manufacturer;
            set => _manufacturer = value;
        }
        public string SerialNumber
        {
            get => _serialNumber;
            set => _serialNumber = value;
        }
        public string MacAddress
        {
            get => _macAddress;
            set => _macAddress = value;
        }
        public int RetryMinutes
        {
            get => _retryMinutes;
            set => _retryMinutes = value;
        }
        public int WindowsProducttype
        {
            get => _windowsProducttype;
            set => _windowsProducttype = value;
        }
        public int WindowsServicepack
        {
            get => _windowsServicepack;
            set => _windowsServicepack = value;
        }
        public int SendFullEveryXHours
        {
            get => _sendFullEveryXHours;
            set => _sendFullEveryXHours = value;
        }
        public int SendPartialEveryXHours
        {
            get => _sendPartialEveryXHours;
            set => _sendPartialEveryXHours = value;
        }
        public bool IsWin2000
        {
            get => _isWin2000;
            set => _isWin2000 = value;
        }
        public bool IsVistaOrHigher
        {
            get => _isVistaOrHigher;
            set => _isVistaOrHigher = value;
        }
        public bool IsWin7OrHigher
        {
            get => _isWin7OrHigher;
            set => _isWin7OrHigher = value;
        }
        public bool IsWin10OrHigher
        {
            get => _isWin10OrHigher;
            set => _isWin10OrHigher = value;
        }
        public bool IsDomainController
        {
            get => _isDomainController;
            set => _isDomainController = value;
        }
        public bool PartOfDomain
        {
            get => _partOfDomain;
            set => _partOfDomain = value;
        }
        public bool IsWOW64
        {
            get => _isWow64;
            set => _isWow64 = value;
        }
        public bool NeedsFullRescan
        {
            get => _needsFullRescan;
            set => _needsFullRescan = value;
        }
        public bool NeedsPartialRescan
        {
            get => _needsPartialRescan;
            set => _needsPartialRescan = value;
        }
        public bool NotChecked
        {
            get => _notChecked;
            // The setter persists as well as assigns, so setting this property, including the
            // assignment inside ReadFromRegistry, writes "Checked" through RegHelper.
            set {
                _notChecked = value;
                // Convert.ToInt32 maps true to 1 and false to 0; ReadFromRegistry turns the stored
                // number back into a bool with "!= 0".
                RegHelper.WriteDword("", "Checked", Convert.ToInt32(value));
            }
        }
        public DateTime LastInventoryScan
        {
            get => _lastInventoryScan;
            // Persists through RegHelper.WriteDate, while ReadFromRegistry reads "LastScan" back
            // with ReadString and parses it as a tick count, so the two must agree on that stored
            // form.
            set {
                _lastInventoryScan = value;
                RegHelper.WriteDate(@"Inventory", "LastScan", _lastInventoryScan);
            }
        }
        public string ConfigFile
        {
            get => _configFile;
            set => _configFile = value;
        }
        public List<ScanRegistry> RegistryList
        {
            get => _registryList;
            set => _registryList = value;
        }
        public List<ScanFile> FileList
        {
            get => _fileList;
            set => _fileList = value;
        }
        public List<ScanSerials> SerialsList
        {
            get => _serialsList;
            set => _serialsList = value;
        }
        public string RalvorixServerName
        {
            get => _ralvorixServerName;
            set => _ralvorixServerName = value;
        }
        public string RalvorixServerPort
        {
            get => _ralvorixServerPort;
            set => _ralvorixServerPort = value;
        }
        #endregion
        
        /// <summary>
        /// Windows operating systems
        /// </summary>
        public enum WindowsVersion
        {
            /// <summary>
            /// Other version
            /// </summary>
            Other = -1,
            /// <summary>
            /// Couldn't get version information
            /// </summary>
            Unknown = 0,
            /// <summary>
            /// Windows NT 4.0
            /// </summary>
            WinNT = 40,
            /// <summary>
            /// Windows 2000, Windows 2000 Server
            /// </summary>
            Win2000 = 50,
            /// <summary>
            /// Windows XP, Windows Server 2003, Windows Server 2003 R2
            /// </summary>
            WinXP = 51,
            /// <summary>
            /// Windows Server 2003, Windows Server 2003 R2
            /// </summary>
            Win2003 = 52,
            /// <summary>
            /// Windows Vista, Windows Server 2008 / 2008 R2
            /// </summary>
            WinVista = 60,
            /// <summary>
            /// Windows 7, Windows Server 2008 R2
            /// </summary>
            Win7 = 61,
            /// <summary>
            /// Windows 8, Windows RT, Windows Server 2012
            /// </summary>
            Win8 = 62,
            /// <summary>
            /// Windows 8.1, Windows RT 8.1, Windows Server 2012 R2
            /// </summary>
            Win8_1 = 63,
            /// <summary>
            /// Windows 10
            /// </summary>
            Win10 = 100,
            /// <summary>
            /// Unreleased future versions of the windows client or server operating system.
            /// </summary>
            OtherFuture = int.MaxValue
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigClient"/> class. and is used to determine local computer properties
        /// </summary>
        public ConfigClient()
        {
            // Any appSettings value other than "1", including a missing key, leaves debug mode
            // off; a configuration error also ends as false.
            try
            {
                if (ConfigurationManager.AppSettings["debug"] == "1")
                {
                    ModeDebug = true;
                }
            }
            catch (Exception)
            {
                ModeDebug = false;
            }

            //Create subfolders if necessary
            Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "Inventory");
            // CreateDirectory makes any missing parent and does nothing for a folder that already
            // exists, so both calls can run on every start.
            Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "Inventory\\Echo");
            // The "Inventory" key is created before ReadFromRegistry reads "LastScan" beneath it.
            RegHelper.CreateKey("Inventory");

            // Stored settings load before the machine probes, so Url, the intervals and the ids
            // are ready even if a probe below fails.
            ReadFromRegistry();

            // Must be set before RefreshCurrentUser, which substitutes it for a "." domain, and
            // before ComputerUnique is built.
            Computername = Environment.MachineName.ToLowerInvariant();

            var netLocalDomainVersionMaj = "";
            var netLocalDomainVersionMin = "";
            // On failure both outputs stay "0", so the joined string is "0.0", which
            // GetWindowsVersion maps to Other (-1), and all of the "or higher" flags come out
            // false.
            GetNetbiosInfo(Computername, out netLocalDomainVersionMaj, out netLocalDomainVersionMin);
            // Example: major 6 and minor 1 give "6.1", which maps to Win7, so IsVistaOrHigher and
            // IsWin7OrHigher are true and IsWin10OrHigher is false; 10 and 0 give "10.0", which
            // maps to Win10.
            var windowsVersion = GetWindowsVersion(netLocalDomainVersionMaj + "." + netLocalDomainVersionMin);
            IsWin2000 = windowsVersion == WindowsVersion.Win2000;
            // These comparisons rely on the enum's numeric values: Other (-1) and Unknown (0) fall
            // below every named version, and OtherFuture (int.MaxValue) lies above all of them.
            IsVistaOrHigher = windowsVersion >= WindowsVersion.WinVista;
            IsWin7OrHigher = windowsVersion >= WindowsVersion.Win7;
            IsWin10OrHigher = windowsVersion >= WindowsVersion.Win10;
            IsWOW64 = (IntPtr.Size == 8);

            EchoVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            LastknownIP = GetLocalIPv4Addres();

            var os = Environment.OSVersion;
            // Only the last character of the service pack text is used; "Service Pack 3" becomes
            // 3, and an empty or blank value becomes 0.
            if (string.IsNullOrWhiteSpace(os.ServicePack))
            {
                WindowsServicepack = 0;
            }
            else
            {
                WindowsServicepack = Convert.ToInt32(MyStrings.Right(os.ServicePack, 1));
            }

            // One minute is the connection timeout for the scope; each searcher below also sets
            // its own 15-minute query timeout.
            var timeout = new TimeSpan(0, 1, 0);
            var options = new ConnectionOptions
            {
                Timeout = timeout
            };
            // The constructor's searchers all share this scope; getCurrentUser and GetUserSid
            // build their own scopes.
            var scope = new ManagementScope(@"root\cimv2", options);
            // Holds Win32_ComputerSystemProduct.Version; it replaces Model only for Lenovo
            // machines.
            string model = "";
            //get windows version.
            using (var searcher =
                new ManagementObjectSearcher("select version, CurrentTimeZone, OtherTypeDescription, description from Win32_OperatingSystem"))
            {
                try
                {
                    // Results are streamed forward-only and read once, which suits the single pass
                    // made over each result set.
                    searcher.Options.ReturnImmediately = true;
                    searcher.Options.Rewindable = false;
                    searcher.Options.Timeout = new TimeSpan(0, 15, 0);
                    searcher.Scope = scope;
                    // ReSharper disable once LoopCanBeConvertedToQuery
                    foreach (var o in searcher.Get())
                    {
                        // If more than one row comes back, each row overwrites the previous one
                        // and the last row wins.
                        Windowsversion = o["version"].ToString();
                        WindowsDescription = o["description"].ToString();
                        bias = o["CurrentTimeZone"].ToString();
                        // Example: 60 becomes "+60", while -300 and 0 stay "-300" and "0"; a
                        // negative value already carries its own sign.
                        if (Convert.ToInt32(bias) > 0)
                            bias = "+" + bias;

                        // The cast yields null when the property has no value; the OScode step
                        // below handles that case.
                        WindowsOtherTypeDescription = (string)o["OtherTypeDescription"];
                    }
                    
                }
                catch (Exception ex)
                {
                    Logging.Log(ex.Message + " " + ex.StackTrace);
                }
            }
            //Get Manufacturer and model
            using (var searcher =
                new ManagementObjectSearcher("select Manufacturer, Model from Win32_ComputerSystem"))
            {
                try
                {
                    searcher.Options.ReturnImmediately = true;
                    searcher.Options.Rewindable = false;
                    searcher.Options.Timeout = new TimeSpan(0, 15, 0);
                    searcher.Scope = scope;
                    // ReSharper disable once LoopCanBeConvertedToQuery
                    foreach (var o in searcher.Get())
                    {
                        Manufacturer = o["Manufacturer"].ToString().Replace("\t", "").Trim();
                        // Tabs are removed and the ends trimmed; the model text is cut to at most
                        // 255 characters.
                        Model = MyStrings.Left(o["Model"].ToString().Replace("\t", "").Trim(), 255);
                    }

                }
                catch (Exception ex)
                {
                    Logging.Log(ex.Message + " " + ex.StackTrace);
                }
            }
            //get model
            using (var searcher =
                new ManagementObjectSearcher("select Version, IdentifyingNumber FROM Win32_ComputerSystemProduct"))
            {
                try
                {
                    searcher.Options.ReturnImmediately = true;
                    searcher.Options.Rewindable = false;
                    searcher.Options.Timeout = new TimeSpan(0, 15, 0);
                    searcher.Scope = scope;
                    // ReSharper disable once LoopCanBeConvertedToQuery
                    foreach (var o in searcher.Get())
                    {
                        model = o["Version"].ToString().Trim().Replace("\t", "");
                        SerialNumber = o["IdentifyingNumber"].ToString().Trim();
                    }
                    // For a manufacturer containing "lenovo", the product Version replaces the
                    // model read above. When the earlier query failed, Manufacturer is still ""
                    // and this step does nothing.
                    if (Manufacturer.ToLowerInvariant().Contains("lenovo"))
                    {
                        Model = model;
                    }
                }
                catch (Exception ex)
                {
                    Logging.Log(ex.Message + " " + ex.StackTrace);
                }
            }
            //get mac
            using (var searcher =
                new ManagementObjectSearcher("SELECT MACaddress FROM " + "Win32_NetworkAdapterConfiguration where IPEnabled=true and MACaddress IS NOT NULL"))
            {
                try
                {
                    searcher.Options.ReturnImmediately = true;
                    searcher.Options.Rewindable = false;
                    searcher.Options.Timeout = new TimeSpan(0, 15, 0);
                    searcher.Scope = scope;
                    // Only IP-enabled adapters that have a MAC are queried; when several match,
                    // the last one enumerated is kept.
                    foreach (var o in searcher.Get())
                    {
                        MacAddress = o["MACaddress"].ToString().Trim();
                    }
                }
                catch (Exception ex)
                {
                    Logging.Log(ex.Message + " " + ex.StackTrace);
                }
            }
            //part of domain
            using (var searcher =
                new ManagementObjectSearcher("select domainrole from Win32_Computersystem"))
            {
                try
                {
                    searcher.Options.ReturnImmediately = true;
                    searcher.Options.Rewindable = false;
                    searcher.Options.Timeout = new TimeSpan(0, 15, 0);
                    searcher.Scope = scope;
                    // ReSharper disable once LoopCanBeConvertedToQuery
                    foreach (var o in searcher.Get())
                    {
                        var domainrole = o["domainrole"].ToString();
                        //0 standalone workstation        
                        //1 member workstation            
                        //2 standalone server             
                        //3 member server                 
                        //4 back-up domain controller     
                        //5 primary domain controller     
                        PartOfDomain = true;
                        IsDomainController = false;
                        // Roles 0 and 2 are the standalone ones, so they clear PartOfDomain; roles
                        // 4 and 5 are controllers, so they set IsDomainController.
                        if (domainrole == "0" || domainrole == "2")
                            PartOfDomain = false;
                        if (domainrole == "4" || domainrole == "5")
                            IsDomainController = true;

                        // Folds the six roles into three product types: 1 for a workstation, 2 for
                        // a domain controller, 3 for a server. Any other value leaves
                        // WindowsProducttype at 0.
                        switch (domainrole)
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
                catch (Exception ex)
                {
                    Logging.Log(ex.Message + " " + ex.StackTrace);
                }
            }
            // Example: version "10.0.17763" with OtherTypeDescription "R2" and product type 3
            // gives "10.0.17763R2S"; a workstation with no extra description keeps just the
            // version.
            OScode = Windowsversion;
            // A null description also passes this test, but appending null to a string adds
            // nothing, so OScode stays unchanged in that case.
            if (WindowsOtherTypeDescription != "")
            {
                OScode += WindowsOtherTypeDescription;
            }
            // Domain controllers (2) and servers (3) both get the "S" suffix; workstations (1) and
            // unknown roles (0) do not.
            if (WindowsProducttype == 2 || WindowsProducttype == 3)
            {
                OScode += "S";
            }

            //get uptime
            using (var searcher =
                new ManagementObjectSearcher("select systemuptime from Win32_PerfFormattedData_PerfOS_System"))
            {
                try
                {
                    searcher.Options.ReturnImmediately = true;
                    searcher.Options.Rewindable = false;
                    searcher.Options.Timeout = new TimeSpan(0, 15, 0);
                    searcher.Scope = scope;
                    // ReSharper disable once LoopCanBeConvertedToQuery
                    foreach (var o in searcher.Get())
                    {
                        // Stored as the raw text of the counter, with no unit conversion.
                        Uptime = o["systemuptime"].ToString();
                    }
                }
                catch (Exception ex)
                {
                    Logging.Log(ex.Message + " " + ex.StackTrace);
                }
            }
           
            // Runs after IsWin2000 and Computername are set, because GetUserSid returns early on
            // Windows 2000 and RefreshCurrentUser substitutes Computername for a "." domain.
            RefreshCurrentUser();
            Computerdomain = Winapi.GetCurrentNetBiosDomainAPI();
            // Example: domain "DOM" and computer "pc01" give "DOM\pc01\1".
            ComputerUnique = Computerdomain + @"\" + Computername + @"\1";
        }

        /// <summary>
        /// Gets the netbios info for local server.
        /// </summary>
        /// <param name="serverName">Name of the host.</param>
        /// <param name="versionMaj">The version maj.</param>
        /// <param name="versionMin">The version minimum.</param>
        public static void GetNetbiosInfo(string serverName, out string versionMaj, out string versionMin)
        {
            // Both outputs start as "0", so any failure, whether an error code or an exception,
            // still returns "0" and "0".
            var ptrInfo = IntPtr.Zero;
            var info = new Winapi.WKSTA_INFO_100();
            versionMaj = "0";
            versionMin = "0";
            
            try
            {
                // Call the NetWkstaGetInfo function, specifying level 100.
                var error = Winapi.NetWkstaGetInfo(serverName, 100, ref ptrInfo);


                // If the call succeeds, read the version numbers.
                if (error == 0)
                {
                    // Copies the returned buffer into the managed WKSTA_INFO_100 structure; the
                    // buffer itself is released in the finally block.
                    info = (Winapi.WKSTA_INFO_100)Marshal.PtrToStructure(ptrInfo, typeof(Winapi.WKSTA_INFO_100));
                    versionMaj = info.ver_major.ToString();
                    versionMin = info.ver_minor.ToString();
                }
            }
            catch
            {
            }
            finally
            {
                // Free the allocated memory.
                if (ptrInfo != IntPtr.Zero)
                    Winapi.NetApiBufferFree(ptrInfo);
                ptrInfo = (IntPtr)0;
            }
        }


        /// <summary>
        /// Gets the type of the windows.
        /// </summary>
        /// <param name="versionString">The version string.</param>
        /// <returns>WindowsVersion.</returns>
        public static WindowsVersion GetWindowsVersion(string versionString)
        {
            try
            {
                // Anything shorter than three characters, such as "6.", yields Unknown before any
                // matching is tried.
                if (string.IsNullOrWhiteSpace(versionString) || versionString.Length < 3)
                {
                    return WindowsVersion.Unknown;
                }


                // Only the first three characters decide the result; "10.0" and "10.5" both match
                // "10.", and "6.3.9600" matches "6.3".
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
                        // A leading "11." is treated as a future release, which sorts above every
                        // named version in the comparisons of the constructor.
                        return WindowsVersion.OtherFuture;
                    default:
                        // Any other prefix, such as "3.5" or the "0.0" produced by a failed
                        // NetWkstaGetInfo call, yields Other.
                        return WindowsVersion.Other;
                }
            }
            catch (Exception ex)
            {
                Logging.Log(ex);
                return WindowsVersion.Unknown;
            }
            
        }

        /// <summary>
        /// Refreshes the current user.
        /// </summary>
        public void RefreshCurrentUser()
        {
            // getCurrentUser returns "DOMAIN\name", ".\name" or an empty string.
            var user = getCurrentUser();
            try
            {
                // getCurrentUser returns "DOMAIN\name", ".\name" or "", so the split normally
                // yields two parts, with "." as the domain for a name found without one. Three
                // parts appear only for the domain\server\user notation.
                var parts = user.Split("\\".ToCharArray());
                if (parts.Length == 3)
                {
                    Userdomain = parts[1];
                    Username = parts[2];
                }
                else
                {
                    // When user is empty, the split yields a single part, so parts[1] throws; the
                    // catch then leaves Username at its previous value.
                    Userdomain = parts[0];
                    Username = parts[1];
                }
            }
            catch
            {
            }
            // Example: ".\admin" on machine "pc01" yields Userdomain "pc01" and Username "admin".
            if (Userdomain == ".") Userdomain = Computername;

            // The SID lookup runs only when a user name was found; otherwise LoggedOnUserSID keeps
            // its previous value.
            if (!string.IsNullOrEmpty(Username))
                GetUserSid();
        }

        /// <summary>
        /// Resolves each subkey name under HKEY_USERS through Win32_SID and stores the first one
        /// whose account name and domain both match Username and Userdomain, compared
        /// case-insensitively. If nothing matches, LoggedOnUserSID is left unchanged.
        /// </summary>
        private void GetUserSid()
        {
            if (IsWin2000)
            {
                return;
            }
            if ((string.IsNullOrEmpty(Username)) || (string.IsNullOrEmpty(Userdomain)))
                return;
            try
            {
                string[] userSIDs = null;
                try
                {
                    // A failure to list the users hive is logged, and the method then leaves
                    // through the null check that follows.
                    userSIDs = Registry.Users.GetSubKeyNames();
                }
                catch (Exception ex)
                {
                    Logging.Log(ex);
                }
                
                if (userSIDs == null)
                {
                    return;
                }

                foreach (var userSID in userSIDs)
                {
                    // Names of ten characters or fewer, such as ".DEFAULT" and "S-1-5-18", are
                    // skipped. The length check also guarantees that the 8-character suffix test
                    // below has enough text.
                    if (userSID.Length > 10)
                    {
                        // Skips the per-user "_Classes" hives, for example
                        // "S-1-5-21-…-1001_Classes", so that only the main hive of each SID is
                        // resolved.
                        if (userSID.Substring(userSID.Length - 8, 8).ToLower() != "_classes")
                        {
                            try
                            {
                                var scope = new ManagementScope(@"root\cimv2");
                                var path = new ManagementPath("Win32_SID.SID='" + userSID + "'");
                                using (var sid = new ManagementObject(scope, path, null))
                                {
                                    // A SID that WMI cannot resolve returns no account name and is
                                    // passed over.
                                    if (((sid["Accountname"]) != null))
                                    {
                                        if ((sid["Accountname"].ToString().ToLowerInvariant() == Username.ToLower()) &&
                                            (sid["ReferencedDomainName"].ToString().ToLowerInvariant() ==
                                             Userdomain.ToLower()))
                                        {
                                            LoggedOnUserSID = userSID;
                                            // Leaves the loop at the first match, so later hives
                                            // are not queried.
                                            break;
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failure for one SID is logged and the loop continues with the
                                // next name.
                                Logging.Log(ex);
                            }
                            
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Log(ex);
            }
        }


       
        /// <summary>
        /// Read internal configuration from registry
        /// </summary>
        public void ReadFromRegistry()
        {
            // Each value falls back to an empty string or Guid.Empty when RegHelper returns null.
            CompanyId = RegHelper.ReadGuid("", "ID") ?? Guid.Empty;
            CommunicationKey = RegHelper.ReadString("", "Key") ?? "";

            ComputerId = RegHelper.ReadGuid("", "ComputerId") ?? Guid.Empty;
            ComputerName = RegHelper.ReadString("", "ComputerName") ?? "";

            RalvorixServerName =  RegHelper.ReadString("", "SNAME") ?? RalvorixServerName;
            if (RalvorixServerName == "") RalvorixServerName = "https://localhost";
            RalvorixServerPort = RegHelper.ReadString("", "SPORT") ?? RalvorixServerPort;
            // A stored "0" or an empty value resets the port to the default "9524".
            if (RalvorixServerPort == "0" || RalvorixServerPort == "") RalvorixServerPort = "9524";

            Url = RalvorixServerName + ":" + RalvorixServerPort;

            var retryMinutes = 0;
            // A missing or non-numeric "Retry" leaves RetryMinutes unchanged, 0 on first load; a
            // stored 0 becomes 15 and "30" becomes 30. Negative numbers are accepted as they are.
            if (int.TryParse(RegHelper.ReadString("", "Retry"), out retryMinutes))
            {
                RetryMinutes = retryMinutes == 0 ? 15 : retryMinutes;
            }
            var sendFullEveryXHours = 0;
            // Same pattern as "Retry": a stored 0 becomes 720 and an unparsable value leaves the
            // current setting in place.
            if (int.TryParse(RegHelper.ReadString("", "SendFull"), out sendFullEveryXHours))
            {
                SendFullEveryXHours = sendFullEveryXHours==0? 720 : sendFullEveryXHours;
            }
            var sendPartialEveryXHours = 0;
            // A stored 0 becomes 24 hours; a missing or unparsable value keeps the current
            // setting.
            if (int.TryParse(RegHelper.ReadString("", "SendPartial"), out sendPartialEveryXHours))
            {
                SendPartialEveryXHours = sendPartialEveryXHours == 0 ? 24 : sendPartialEveryXHours;
            }
            try
            {
                var dateString = RegHelper.ReadString(@"Inventory", "LastScan");
                // An absent "LastScan" is set to one year before now, which is older than both
                // default intervals of 720 and 24 hours. A present value is read as a tick count.
                if (dateString == null)
                    _lastInventoryScan = DateTime.Now.AddYears(-1);
                else
                    _lastInventoryScan = new DateTime(Convert.ToInt64(dateString));
            }
            catch (Exception)
            {
                // A value that is not a valid tick count, whether it is not a number or out of
                // range, sets the last scan time to the current moment.
                _lastInventoryScan = DateTime.Now;
            }
            // Goes through the setter, so the value that was read, or the default 1, is written
            // straight back to "Checked".
            NotChecked = RegHelper.ReadDword("", "Checked", 1) != 0;
            
        }

        /// <summary>
        /// Reads the config XML file.
        /// </summary>
        public void ReadConfig()
        {
           
        }

        /// <summary>
        /// Writes the config XML file.
        /// </summary>
        public void WriteConfig()
        {
        }

        /// <summary>
        /// Stores the current machine name and a new computer id in the registry.
        /// </summary>
        public Guid ModifyComputerNameAndComputerID()
        {
            // A fresh Guid is generated on every call. The in-memory ComputerId and ComputerName
            // properties are not changed here; the caller receives the new id as the return value.
            var newComputerId = Guid.NewGuid();

            var myComputerName = string.Empty;
            try
            {
                // If the machine name cannot be read, an empty name is written to the store.
                myComputerName = Environment.MachineName.ToLowerInvariant();
            }
            catch (Exception ex)
            {
                Logging.Log(ex);
            }
            
            RegHelper.WriteString("", "ComputerName", myComputerName);
            
            RegHelper.WriteGuid("", "ComputerID", newComputerId);
            return newComputerId;
        }

        /// <summary>
        /// Gets the current user.
        /// </summary>
        /// <returns>System.String.</returns>
        private static string getCurrentUser()
        {
            // Tries three sources in turn and stops at the first that yields a name: the console
            // user from Win32_ComputerSystem, the owner of an explorer.exe process, and the
            // account behind an interactive logon session.
            var scope = "";
            try
            {

                var query = new ObjectQuery("Select UserName from Win32_ComputerSystem");

                using (var searcher = new ManagementObjectSearcher(query))
                {
                    foreach (ManagementObject oReturn in searcher.Get())
                    {
                        // Only the first row is examined. A null user name, or one containing
                        // "__vmware_user__", breaks out with scope still empty so that the next
                        // fallback runs.
                        if (oReturn == null || oReturn["Username"] == null || oReturn["Username"].ToString().ToLowerInvariant().Contains("__vmware_user__"))
                        {
                            break;
                        }
                        scope = oReturn["UserName"].ToString();
                        break;
                    }
                }
            }
            catch
            {
                scope = "";
            }

            if (string.IsNullOrWhiteSpace(scope))
            {
                try
                {
                    // Each explorer.exe owner overwrites the previous one, so the last process
                    // enumerated wins.
                    var query = new ObjectQuery("Select handle from win32_process where name ='explorer.exe'");

                    using (var searcher = new ManagementObjectSearcher(query))
                    {
                        foreach (ManagementObject oReturn in searcher.Get())
                        {
                            var args = new string[2];
                            // GetOwner fills args[0] with the user and args[1] with the domain;
                            // only the user is kept, so the final step prefixes it with ".\".
                            oReturn.InvokeMethod("GetOwner", args);
                            scope = args[0] ?? "";
                        }
                    }
                }
                catch
                {
                    scope = "";
                }
            }

            if (string.IsNullOrWhiteSpace(scope))
            {
                try
                {
                    // LogonType 2 is an interactive logon and 11 a cached interactive logon; each
                    // session is then followed through Win32_LoggedOnUser to its account.
                    var query = new ObjectQuery("Select LogonID from Win32_LogonSession Where LogonType = 2 or LogonType = 11");

                    using (var searcher = new ManagementObjectSearcher(query))
                    {
                        foreach (ManagementObject oReturn in searcher.Get())
                        {
                            using (
                                var wsearcher = new ManagementObjectSearcher("Associators of {Win32_LogonSession.LogonId=" +
                                                                         oReturn["LogonId"] +
                                                                         "} Where AssocClass=Win32_LoggedOnUser Role=Dependent")
                                )
                            {
                                wsearcher.Options.ReturnImmediately = true;
                                wsearcher.Options.Rewindable = false;

                                foreach (ManagementBaseObject moReturn in wsearcher.Get())
                                {
                                    // The account caption is taken as the name; when there are
                                    // several sessions, the last account found wins.
                                    scope = ((ManagementObject)moReturn)["caption"].ToString();
                                }
                            }
                        }
                    }
                }
                catch
                {
                    scope = "";
                }
                
            }

            try
            {
                if (string.IsNullOrWhiteSpace(scope))
                {
                    return "";
                }


                // A name that already contains a backslash is returned as is; a bare name such as
                // "admin" becomes ".\admin".
                if (scope.Contains("\\"))
                {
                    return scope;
                }
                return @".\" + scope;
            }
            catch 
            {
                return "";
            }
        }
        
        /// <summary>
        /// Compares the two version strings.
        /// </summary>
        /// <param name="strA">The string a.</param>
        /// <param name="strB">The string b.</param>
        /// <returns>-1 if a is smaller, 0 if the same, 1 if a is bigger</returns>
        public static int CompareVersions(string strA, string strB)
        {
            // Commas are accepted as separators, so "1,2,3" reads as 1.2.3. Text with fewer than
            // two components or any non-numeric part makes the Version constructor throw, and
            // nothing here catches it.
            var va = new Version(strA.Replace(",", "."));
            var vb = new Version(strB.Replace(",", "."));
            // Missing components count as lower than zero, so comparing "1.2" with "1.2.0" gives a
            // negative result, while "1.10" is greater than "1.2".
            return va.CompareTo(vb);
        }

        /// <summary>
        /// Returns the local IPv4 address that the system would use toward a fixed outside address,
        /// or an empty string if the socket fails.
        /// </summary>
        public static string GetLocalIPv4Addres()
        {
            var localEndPoint = "";
            try
            {
                using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.IP))
                {
                    // Connecting a datagram socket sends no packet; it only makes the system pick
                    // a route and bind a local endpoint, which is then read back.
                    socket.Connect("10.0.2.4", 65530);
                    localEndPoint = ((IPEndPoint)socket.LocalEndPoint).Address.ToString();
                }
            }
            catch (Exception ex)
            {
                Logging.Log(ex.ToString());
            }

            return localEndPoint;
        }

    }
}

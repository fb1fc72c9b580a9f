/*
 * Builds a machine inventory as one XML string, and tracks whether single sections changed since
 * the last run. ScanComputer writes a header from its Config instance, turns Config.ConfigFile
 * into registry, file and serial lists, then appends section after section from the Reg, LSFile
 * and WMI helpers, picking WMI query variants from the OS flags in Config. The Xml field and the
 * Config instance are the state these steps share, and the closing tags are written only after
 * every section. DateToWmiDateEventlog builds the WMI datetime cutoffs for the event-log queries.
 * SectionNeedsUpdate compares a section's text against a compressed copy kept on disk.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Management;
using System.Xml.XPath;

namespace Ralvorix.Remote.Core
{
    /// <summary>
    /// Each instance pairs one Config with the Xml it produces. Only ScanComputer needs an
    /// instance; the other two methods are static and touch neither field.
    /// </summary>
    public class InventoryComputer
    {

        /// <summary>
        /// Holds the complete document once ScanComputer returns. It is null before the first call,
        /// and each call overwrites it rather than appending to it.
        /// </summary>
        public string Xml;
		/// <summary>
		/// Created together with the instance. ScanComputer reads header values, OS flags and
		/// ConfigFile from it and hands the same object to every collector, so it must be replaced
		/// before the call, not during it.
		/// </summary>
		public ConfigClient Config = new ConfigClient();

        /// <summary>
        /// Compares the section's XML with the compressed snapshot at Inventory\&lt;section&gt;.db
        /// under the application folder. Returns false only when a readable snapshot exists and
        /// matches exactly. In every other case it stores currentXml as the new snapshot and
        /// returns true.
        /// </summary>
        public static bool SectionNeedsUpdate(string currentXml, string section)
        {
            // The whole body sits in one try. Every path, including exceptions from reading,
            // decompressing or writing, therefore ends in a boolean, and nothing reaches the
            // caller.
            try
            {
                // The section name becomes the file name unchanged, so "PROCESS" maps to
                // Inventory\PROCESS.db. Nothing is inserted between BaseDirectory and "Inventory",
                // so the path is only right when BaseDirectory ends in a separator. A section name
                // with characters not allowed in file names makes the file calls throw, and the
                // method returns true.
                var db = AppDomain.CurrentDomain.BaseDirectory + @"Inventory\" + section + ".db";
                // File.Exists also returns false when the path cannot be checked, so those cases
                // fall through to the first-run write below.
                if (System.IO.File.Exists(db))
                {
                    // The match is an exact, ordinal string comparison. Any change in the section
                    // text, even whitespace or a value such as a timestamp, counts as changed.
                    if (MyStrings.DecodeCompressedStream(new MemoryStream(System.IO.File.ReadAllBytes(db))) == currentXml) return false;

                    // The snapshot is replaced before returning true, so the next call compares
                    // against this content.
                    System.IO.File.WriteAllBytes(db, MyStrings.Zip(currentXml));
                    return true;
                }
                // On the first run for a section there is no snapshot yet, so one is written and
                // the section is reported as changed.
                System.IO.File.WriteAllBytes(db, MyStrings.Zip(currentXml));
                return true;

            }
            catch (Exception)
            {
                // Any failure counts as "needs update": an unreadable or corrupt snapshot, a
                // failed write, or a missing Inventory folder. So if the snapshot can never be
                // written, the section is reported as changed on every call.
                return true;
            }

        }

        /// <summary>
        /// Rebuilds Xml from scratch as one &lt;RALVORIX&gt; document: header values from Config,
        /// then a &lt;Details&gt; block of sections. The config-file parse runs before the
        /// collectors because it fills Config.RegistryList, FileList and SerialsList, which the
        /// registry, file and serial-number collectors receive through Config.
        /// </summary>
        public void ScanComputer()
        {
            // Assigning here instead of appending discards the previous scan. Every header line
            // ends with MyStrings.VbCrLf, so each element sits on its own line.
            Xml = @"<?xml version=""1.0""?>" + MyStrings.VbCrLf();
            Xml = Xml + "<RALVORIX>" + MyStrings.VbCrLf();
            // A fixed value; unlike the lines below, it is not taken from Config.
            Xml = Xml + @"<LSEchoVersion value=""1""/>" + MyStrings.VbCrLf();
            // Every header value goes through XMLEncode because it is placed inside a
            // double-quoted attribute.
            Xml = Xml + @"<ComputerUnique value=""" + MyStrings.XMLEncode(Config.ComputerUnique) + @"""/>" + MyStrings.VbCrLf();
            Xml = Xml + @"<Computer value=""" + MyStrings.XMLEncode(Config.Computername) + @"""/>" + MyStrings.VbCrLf();
            Xml = Xml + @"<Domain value=""" + MyStrings.XMLEncode(Config.Computerdomain) + @"""/>" + MyStrings.VbCrLf();
            Xml = Xml + @"<Userdomain value=""" + MyStrings.XMLEncode(Config.Userdomain) + @"""/>" + MyStrings.VbCrLf();
            Xml = Xml + @"<Username value=""" + MyStrings.XMLEncode(Config.Username) + @"""/>" + MyStrings.VbCrLf();
            Xml = Xml + @"<LastknownIP value=""" + MyStrings.XMLEncode(Config.LastknownIP) + @"""/>" + MyStrings.VbCrLf();
            Xml = Xml + @"<OScode value=""" + MyStrings.XMLEncode(Config.OScode) + @"""/>" + MyStrings.VbCrLf();
            // WindowsServicepack is numeric, so it is turned into text before encoding. The same
            // number is compared with integers further down when the OS query is chosen.
            Xml = Xml + @"<SP value=""" + MyStrings.XMLEncode(Config.WindowsServicepack.ToString()) + @"""/>" + MyStrings.VbCrLf();
            // Local time as yyyyMMddHHmmss, with no offset in the value. The separate Bias element
            // is what ties it to a time zone.
            Xml = Xml + @"<Date value=""" + MyStrings.XMLEncode(DateTime.Now.ToString("yyyyMMddHHmmss")) + @"""/>" + MyStrings.VbCrLf();
            Xml = Xml + @"<Description value=""" + MyStrings.XMLEncode(Config.WindowsDescription) + @"""/>" + MyStrings.VbCrLf();
            // The boolean is written as the digit "1" or "0", never as "True" or "False".
            if (Config.PartOfDomain)
            {
                Xml = Xml + @"<PartofDomain value=""" + MyStrings.XMLEncode("1") + @"""/>" + MyStrings.VbCrLf();
            }
            else
            {
                Xml = Xml + @"<PartofDomain value=""" + MyStrings.XMLEncode("0") + @"""/>" + MyStrings.VbCrLf();
            }

            // Bias and Uptime come from Config as strings. The same bias string is reused later as
            // the offset for both event-log cutoffs, so its format matters there as well.
            Xml = Xml + @"<Bias value=""" + MyStrings.XMLEncode(Config.bias) + @"""/>" + MyStrings.VbCrLf();
            Xml = Xml + @"<Uptime value=""" + MyStrings.XMLEncode(Config.Uptime) + @"""/>" + MyStrings.VbCrLf();
            // Always "0" in this method.
            Xml = Xml + @"<Fallback value=""0""/>" + MyStrings.VbCrLf();
            Xml = Xml + @"<EchoVersion value=""" + MyStrings.XMLEncode(Config.EchoVersion) + @"""/>" + MyStrings.VbCrLf();

            // Everything appended from here until the closing tag is a section of the Details
            // block. The config parse below writes nothing to Xml.
            Xml = Xml + @"<Details>" + MyStrings.VbCrLf();

            //Read config and convert to filelist and registrylist
            try
            {
                // ConfigFile is expected to hold three blocks separated by "------": registry
                // entries, file entries and serial entries. Indexing [1] and [2] throws when a
                // block is missing. The catch below then leaves the later lists unfilled but keeps
                // entries already added.
                var m_configlines = Config.ConfigFile.Split(new[] { "------" }, StringSplitOptions.RemoveEmptyEntries);
                // Lines must end in CRLF; RemoveEmptyEntries drops blank lines.
                var configlines = m_configlines[0].Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                // An empty ConfigFile splits into no blocks, so index 0 already throws, and the
                // catch leaves all three lists as they were.
                var filelines = m_configlines[1].Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                // All three blocks are looked up before any loop runs. A ConfigFile with fewer
                // than three blocks therefore adds no entries to any list.
                var seriallines = m_configlines[2].Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

                // Lines are handled in file order, so list order follows the config. A bad line
                // stops this loop, keeps the entries before it, and skips the file and serial
                // blocks entirely.
                foreach (var line in configlines)
                {
                    // Each registry line is tab-separated: root key, key name, value name. A line
                    // with fewer than three fields throws and stops the rest of the parse.
                    var ConfigValues = line.Split('\t');
                    // Fields after the third are ignored. For example, the line "A\tB\tC\tD" sets
                    // Rootkey A, KeyName B and ValueName C, and drops D.
                    var scanReg = new ScanRegistry();
                    scanReg.Rootkey = ConfigValues[0];
                    scanReg.KeyName = ConfigValues[1];
                    scanReg.ValueName = ConfigValues[2];
                    Config.RegistryList.Add(scanReg);
                }
                // Only the first tab field is used. A line without a tab becomes the whole file
                // name, so a name containing a tab would be cut at it.
                foreach (var line in filelines)
                {
                    var ConfigValues = line.Split('\t');
                    var scanFile = new ScanFile();
                    scanFile.FileName = ConfigValues[0];
                    Config.FileList.Add(scanFile);
                }
                foreach (var line in seriallines)
                {
                    // Each serial line needs four tab-separated fields: product, registry key,
                    // serial ID, value.
                    var ConfigValues = line.Split('\t');
                    // A short serial line throws only after the earlier serial lines were added,
                    // so those stay in SerialsList.
                    var scanFile = new ScanSerials();
                    scanFile.Product = ConfigValues[0];
                    scanFile.Regkey = ConfigValues[1];
                    scanFile.SerialID = ConfigValues[2];
                    scanFile.Value = ConfigValues[3];
                    Config.SerialsList.Add(scanFile);
                }
            }
            catch (Exception)
            {
                //ignore
            }


            // The non-WMI collectors are appended as returned. Unlike the WMI calls below, no
            // VbCrLf is added after them, so any line break has to come from the collector itself.
            Xml = Xml + Reg.GetAllSoftware(Config);
            // Runs after the parse above, so the FileList inside Config already holds the entries
            // from ConfigFile.
            Xml = Xml + LSFile.GetFiles(Config);
            // GetRegistry and GetSerialNumbers also receive Config only after RegistryList and
            // SerialsList were filled.
            Xml = Xml + Reg.GetRegistry(Config);
            Xml = Xml + Reg.GetSerialNumbers(Config);
            Xml = Xml + Reg.GetMonitorSerial(Config);
            Xml = Xml + Reg.Getmappeddrives(Config);
            Xml = Xml + Reg.LSIEActiveX(Config);
            Xml = Xml + Reg.LSIEExtensions(Config);
            Xml = Xml + Reg.LSIEBars(Config);
            Xml = Xml + Reg.LSIEBHO(Config);

            // Each WMI.GetWMI call takes Config, the WQL text and a section name, and both
            // branches of every OS choice use the same section name. For processes, only the
            // non-2000 query adds Handle.
            if (Config.IsWin2000)
            {
                // The Windows 2000 variants below leave out properties that the newer query lists.
                // In WMI, selecting a property the class does not define makes the whole query
                // invalid, so each branch lists only what that OS version exposes.
                Xml = Xml + WMI.GetWMI(Config,
                                        "select Caption,ExecutablePath,Threadcount,Priority FROM Win32_Process",
                                        "PROCESS") + MyStrings.VbCrLf();
            }
            else
            {
                Xml = Xml + WMI.GetWMI(Config,
                                        "select Caption,ExecutablePath,Threadcount,Handle,Priority FROM Win32_Process",
                                        "PROCESS") + MyStrings.VbCrLf();
            }
            // The Windows 10 variant adds ConfiguredClockSpeed and ConfiguredVoltage. Every other
            // system gets the shorter list ending at SKU.
            if (Config.IsWin10OrHigher)
            {
                Xml = Xml + WMI.GetWMI(Config,
                                       "select Capacity,DataWidth,DeviceLocator,FormFactor,InterleaveDataDepth,InterleavePosition,MemoryType,PositionInRow,Speed,TotalWidth,TypeDetail,Manufacturer,PartNumber,SerialNumber,SKU,ConfiguredClockSpeed,ConfiguredVoltage FROM Win32_PhysicalMemory",
                                       "MEMORY") + MyStrings.VbCrLf();
            }
            else
            {
                Xml = Xml + WMI.GetWMI(Config,
                                       "select Capacity,DataWidth,DeviceLocator,FormFactor,InterleaveDataDepth,InterleavePosition,MemoryType,PositionInRow,Speed,TotalWidth,TypeDetail,Manufacturer,PartNumber,SerialNumber,SKU FROM Win32_PhysicalMemory",
                                       "MEMORY") + MyStrings.VbCrLf();
            }
            // From here to the BIOS choice, each query runs unchanged on every OS version, with no
            // flag check.
            Xml = Xml + WMI.GetWMI(Config,
                                    "select Location,MaxCapacity,MemoryDevices,MemoryErrorCorrection,Tag,Use FROM Win32_PhysicalMemoryArray",
                                    "MEMORYARRAY") + MyStrings.VbCrLf();
            Xml = Xml + WMI.GetWMI(Config,
                                    "select ChassisTypes,LockPresent,Manufacturer,SecurityStatus,SerialNumber,SMBIOSAssetTag,Tag,Version from Win32_SystemEnclosure",
                                    "SYSTEMENCLOSURE") + MyStrings.VbCrLf();
            Xml = Xml + WMI.GetWMI(Config,
                                    "select Acceptpause,Acceptstop,Caption,Desktopinteract,Name,Pathname,Started,Startmode,Startname,State from Win32_Service",
                                    "SERVICES") + MyStrings.VbCrLf();
            Xml = Xml + WMI.GetWMI(Config,
                                    "select Availability,Caption,DeviceID,MonitorManufacturer,PixelsPerXLogicalInch,PixelsPerYLogicalInch,PNPDeviceID,ScreenHeight,ScreenWidth FROM Win32_DesktopMonitor",
                                    "DESKTOPMON") + MyStrings.VbCrLf();
            Xml = Xml + WMI.GetWMI(Config,
                                    "select BorderWidth,CoolSwitch,CursorBlinkRate,DragFullWindows,GridGranularity,IconSpacing,IconTitleFaceName,IconTitleSize,IconTitleWrap,Name,Pattern,ScreenSaverActive,ScreenSaverExecutable,ScreenSaverSecure,ScreenSaverTimeout,Wallpaper,WallpaperStretched,WallpaperTiled FROM Win32_Desktop",
                                    "DESKTOP") + MyStrings.VbCrLf();
            Xml = Xml + WMI.GetWMI(Config,
                                    "select ConfigOptions,HostingBoard,Manufacturer,PoweredOn,Product,SerialNumber,Tag,Version FROM Win32_BaseBoard",
                                    "BASEBOARD") + MyStrings.VbCrLf();
            Xml = Xml + WMI.GetWMI(Config,
                                    "select Availability,BatteryStatus,Chemistry,DesignCapacity,DeviceID,Name,PowerManagementCapabilities,PowerManagementSupported,SmartBatteryVersion,Status FROM Win32_Battery",
                                    "BATTERY") + MyStrings.VbCrLf();
            Xml = Xml + WMI.GetWMI(Config,
                                    "select Capabilities,Caption,DeviceID,Drive,Manufacturer,SCSIBus,SCSILogicalUnit,SCSIPort,SCSITargetId,Status FROM Win32_CDROMDrive",
                                    "CDROM") + MyStrings.VbCrLf();
            Xml = Xml + WMI.GetWMI(Config,
                                    "select IdentifyingNumber,Name,UUID,Vendor,Version FROM Win32_ComputerSystemProduct",
                                    "COMPSYSPROD") + MyStrings.VbCrLf();

            // The Windows 2000 BIOS list lacks BIOSVersion. The two lists also order Name and
            // Manufacturer differently, which does not change which properties are read.
            if (Config.IsWin2000)
            {
                Xml = Xml + WMI.GetWMI(Config,
                                        "select BiosCharacteristics,Caption,CurrentLanguage,InstallableLanguages,Manufacturer,Name,PrimaryBIOS,ReleaseDate,SerialNumber,SMBIOSBIOSVersion,SMBIOSMajorVersion,SMBIOSMinorVersion,SMBIOSPresent,SoftwareElementID,SoftwareElementState,Status,TargetOperatingSystem,Version FROM Win32_Bios",
                                        "BIOS") + MyStrings.VbCrLf();
            }
            else
            {
                Xml = Xml + WMI.GetWMI(Config,
                                        "select BiosCharacteristics,BIOSVersion,Caption,CurrentLanguage,InstallableLanguages,Name,Manufacturer,PrimaryBIOS,ReleaseDate,SerialNumber,SMBIOSBIOSVersion,SMBIOSMajorVersion,SMBIOSMinorVersion,SMBIOSPresent,SoftwareElementID,SoftwareElementState,Status,TargetOperatingSystem,Version FROM Win32_Bios",
                                        "BIOS") + MyStrings.VbCrLf();
            }
            Xml = Xml + WMI.GetWMI(Config,
                                    "select BootDirectory,Caption,Name,ConfigurationPath,ScratchDirectory,TempDirectory FROM Win32_BootConfiguration",
                                    "BOOTCONFIG") + MyStrings.VbCrLf();
            Xml = Xml + WMI.GetWMI(Config,
                                    "select BusNum,BusType,DeviceID,PNPDeviceID FROM Win32_Bus",
                                    "BUS") + MyStrings.VbCrLf();

            // Windows 2000 leaves out DomainDNSRegistrationEnabled, FullDNSRegistrationEnabled,
            // IPConnectionMetric and TcpipNetbiosOptions; the rest of the list is the same.
            if (Config.IsWin2000)
            {
                Xml = Xml + WMI.GetWMI(Config,
                                        "select Databasepath,DefaultIPGateway,Description,DHCPenabled,DHCPserver,DNSDomain,DNSDomainSuffixSearchOrder,DNSEnabledForWinsResolution,DNSHostname,DNSServerSearchOrder,Index,GatewayCostMetric,IPAddress,IPEnabled,IPFiltersecurityEnabled,IPPortSecurityEnabled,IPSecPermitIPProtocols,IPSecPermitTCPPorts,IPSubnet,MACaddress,ServiceName,SettingID,WINSEnableLMHostsLookup,WINSPrimaryserver,WINSScopeID,WINSSecondaryserver from Win32_NetworkAdapterConfiguration",
                                        "NETWORK") + MyStrings.VbCrLf();
            }
            else
            {
                Xml = Xml + WMI.GetWMI(Config,
                                        "select Databasepath,DefaultIPGateway,Description,DHCPenabled,DHCPserver,DNSDomain,DNSDomainSuffixSearchOrder,DNSEnabledForWinsResolution,DNSHostname,DNSServerSearchOrder,DomainDNSRegistrationEnabled,FullDNSRegistrationEnabled,Index,GatewayCostMetric,IPAddress,IPConnectionMetric,IPEnabled,IPFiltersecurityEnabled,IPPortSecurityEnabled,IPSecPermitIPProtocols,IPSecPermitTCPPorts,IPSubnet,MACaddress,ServiceName,SettingID,TcpipNetbiosOptions,WINSEnableLMHostsLookup,WINSPrimaryserver,WINSScopeID,WINSSecondaryserver from Win32_NetworkAdapterConfiguration",
                                        "NETWORK") + MyStrings.VbCrLf();
            }
            // There are three cases here: Vista and later, other non-2000 systems, and Windows
            // 2000. Neither branch runs on Windows 2000, so it gets no NETWORKADAPTER section at
            // all.
            if (Config.IsVistaOrHigher)
            {
                // On Vista and later, only physical adapters are listed. Microsoft-made ones are
                // excluded unless their PNP ID starts with VMBUS\. In WQL LIKE, the doubled
                // backslash in the query text stands for one literal backslash.
                Xml = Xml + WMI.GetWMI(Config,
                                        "select DeviceID,MACAddress,Manufacturer,Name,NetConnectionID,NetEnabled,Speed from Win32_NetworkAdapter where physicaladapter=true and (Manufacturer != 'Microsoft' or PNPdeviceID like 'VMBUS\\\\%')",
                                        "NETWORKADAPTER") + MyStrings.VbCrLf();
            }
            else if (!Config.IsWin2000)
            {
                // Pre-Vista systems lack the physicaladapter property used above, so virtual
                // adapters are filtered out by manufacturer and by a ROOT\ PNP ID instead.
                Xml = Xml + WMI.GetWMI(Config,
                                        "select DeviceID,MACAddress,Manufacturer,Name,NetConnectionID,Speed FROM Win32_NetworkAdapter WHERE Manufacturer != 'Microsoft' AND NOT PNPDeviceID LIKE 'ROOT\\\\%'",
                                        "NETWORKADAPTER") + MyStrings.VbCrLf();
            }
            // The Windows 2000 list omits EnableDaylightSavingsTime, PartOfDomain and
            // NumberOfLogicalProcessors.
            if (Config.IsWin2000)
            {
                Xml = Xml + WMI.GetWMI(Config,
                                        "SELECT AdminPasswordStatus,AutomaticResetBootOption,AutomaticResetCapability,BootOptionOnLimit,BootoptionOnWatchDog,BootRomSupported,BootupState,ChassisBootupState,CurrentTimeZone,DaylightInEffect,Description,Domain,Domainrole,FrontPanelResetStatus,Infraredsupported,KeyboardPasswordStatus,Manufacturer,Name,Model,NetworkServerModeEnabled,NumberOfProcessors,PauseAfterReset,PowerOnPasswordStatus,Powerstate,PowerSupplyState,PrimaryOwnerName,ResetCapability,ResetCount,Resetlimit,Roles,Status,SystemStartupDelay,SystemStartupOptions,SystemStartupSetting,SystemType,ThermalState,TotalPhysicalMemory,Wakeuptype FROM Win32_ComputerSystem",
                                        "COMPSYSTEM") + MyStrings.VbCrLf();
            }
            else
            {
                // Probes whether Win32_ComputerSystem exposes NumberOfLogicalProcessors on this
                // machine. If it does not, the query without that property is used so the
                // COMPSYSTEM section is still produced.
                if (WMI.WMIQueryValid("select NumberOfLogicalProcessors from Win32_ComputerSystem"))
                {
                    // The two queries differ only by NumberOfLogicalProcessors, so the section
                    // keeps the name COMPSYSTEM either way.
                    Xml = Xml + WMI.GetWMI(Config,
                                            "SELECT AdminPasswordStatus,AutomaticResetBootOption,AutomaticResetCapability,BootOptionOnLimit,BootoptionOnWatchDog,BootRomSupported,BootupState,ChassisBootupState,CurrentTimeZone,DaylightInEffect,Description,Domain,Domainrole,EnableDaylightSavingsTime,FrontPanelResetStatus,Infraredsupported,KeyboardPasswordStatus,Manufacturer,Name,Model,NetworkServerModeEnabled,NumberOfProcessors,NumberOfLogicalProcessors,PartOfDomain,PauseAfterReset,PowerOnPasswordStatus,Powerstate,PowerSupplyState,PrimaryOwnerName,ResetCapability,ResetCount,Resetlimit,Roles,Status,SystemStartupDelay,SystemStartupOptions,SystemStartupSetting,SystemType,ThermalState,TotalPhysicalMemory,Wakeuptype FROM Win32_ComputerSystem",
                                            "COMPSYSTEM") + MyStrings.VbCrLf();
                }
                else
                {
                    Xml = Xml + WMI.GetWMI(Config,
                                            "SELECT AdminPasswordStatus,AutomaticResetBootOption,AutomaticResetCapability,BootOptionOnLimit,BootoptionOnWatchDog,BootRomSupported,BootupState,ChassisBootupState,CurrentTimeZone,DaylightInEffect,Description,Domain,Domainrole,EnableDaylightSavingsTime,FrontPanelResetStatus,Infraredsupported,KeyboardPasswordStatus,Manufacturer,Name,Model,NetworkServerModeEnabled,NumberOfProcessors,PartOfDomain,PauseAfterReset,PowerOnPasswordStatus,Powerstate,PowerSupplyState,PrimaryOwnerName,ResetCapability,ResetCount,Resetlimit,Roles,Status,SystemStartupDelay,SystemStartupOptions,SystemStartupSetting,SystemType,ThermalState,TotalPhysicalMemory,Wakeuptype FROM Win32_ComputerSystem",
                                            "COMPSYSTEM") + MyStrings.VbCrLf();
                }
            }
            // Groups and users are skipped on domain controllers. Filtering on domain = computer
            // name restricts both queries to accounts local to this machine.
            if (!Config.IsDomainController)
            {
                // Only the Windows 2000 query lacks LocalAccount; both filter on the same domain
                // value. For example, a computer name of PC01 yields where domain = "PC01".
                if (Config.IsWin2000)
                {
                    // Computername is inserted into the WQL string without escaping, so a double
                    // quote in the name would break the query.
                    Xml = Xml + WMI.GetWMI(Config,
                                            "SELECT Caption,Description,Domain,Name,SID from Win32_Group where domain = \"" +
                                            Config.Computername + "\"",
                                            "GROUPS") + MyStrings.VbCrLf();
                }
                else
                {
                    Xml = Xml + WMI.GetWMI(Config,
                                            "SELECT Caption,Description,LocalAccount,Domain,Name,SID from Win32_Group where domain = \"" +
                                            Config.Computername + "\"",
                                            "GROUPS") + MyStrings.VbCrLf();
                }
            }
            // Windows 2000 gets a list without EncryptionLevel, LargeSystemCache,
            // OtherTypeDescription, ProductType, Suitemask and SystemDrive. It does request
            // TotalSwapSpaceSize, which the other two lists do not.
            if (Config.IsWin2000)
            {
                Xml = Xml + WMI.GetWMI(Config,
                                        "SELECT Bootdevice,BuildNumber,BuildType,Caption,Codeset,Countrycode,CSDVersion,Currenttimezone,Debug,Description,ForegroundApplicationBoost,InstallDate,MaxProcessMemorySize,NumberOfLicensedUsers,Organization,OSLanguage,OSProductSuite,OSType,PlusProductID,PlusVersionNumber,RegisteredUser,SerialNumber,ServicePackMajorVersion,ServicePackMinorVersion,SizeStoredInPagingFiles,Status,SystemDevice,SystemDirectory,TotalSwapSpaceSize,TotalVirtualMemorysize,TotalVisibleMemorySize,Version,WindowsDirectory FROM Win32_OperatingSystem",
                                        "OS") + MyStrings.VbCrLf();
            }
            else
            {
                // These three version, product-type and service-pack combinations get the query
                // without the DataExecutionPrevention_* properties. All other non-2000 systems get
                // the full query.
                if ((Config.Windowsversion == "5.2.3790" && Config.WindowsProducttype < 2 && Config.WindowsServicepack < 2) || (Config.Windowsversion == "5.2.3790" && Config.WindowsProducttype > 1 && Config.WindowsServicepack < 1) || (Config.Windowsversion == "5.1.2600" && Config.WindowsProducttype < 2 && Config.WindowsServicepack < 2))
                {
                    // Worked cases: version "5.1.2600" with product type 1 and service pack 1
                    // matches the third clause and gets this list, while the same with service
                    // pack 2 fails every clause and gets the full one. Version "5.2.3790" with
                    // product type 3 matches only while the service pack is 0. Windowsversion is
                    // compared as an exact string, so any other spelling of a version goes to the
                    // full query.
                    Xml = Xml + WMI.GetWMI(Config,
                                            "SELECT Bootdevice,BuildNumber,BuildType,Caption,Codeset,Countrycode,CSDVersion,Currenttimezone,Debug,Description,EncryptionLevel,ForegroundApplicationBoost,InstallDate,LargeSystemCache,MaxProcessMemorySize,NumberOfLicensedUsers,Organization,OSLanguage,OSProductSuite,OSType,OtherTypeDescription,PlusProductID,PlusVersionNumber,ProductType,RegisteredUser,SerialNumber,ServicePackMajorVersion,ServicePackMinorVersion,SizeStoredInPagingFiles,Status,Suitemask,SystemDevice,SystemDirectory,SystemDrive,TotalVirtualMemorysize,TotalVisibleMemorySize,Version,WindowsDirectory FROM Win32_OperatingSystem",
                                            "OS") + MyStrings.VbCrLf();
                }
                else
                {
                    Xml = Xml + WMI.GetWMI(Config,
                                            "SELECT Bootdevice,BuildNumber,BuildType,Caption,Codeset,Countrycode,CSDVersion,Currenttimezone,DataExecutionPrevention_32BitApplications,DataExecutionPrevention_Available,DataExecutionPrevention_Drivers,DataExecutionPrevention_Supportpolicy,Debug,Description,EncryptionLevel,ForegroundApplicationBoost,InstallDate,LargeSystemCache,MaxProcessMemorySize,NumberOfLicensedUsers,Organization,OSLanguage,OSProductSuite,OSType,OtherTypeDescription,PlusProductID,PlusVersionNumber,ProductType,RegisteredUser,SerialNumber,ServicePackMajorVersion,ServicePackMinorVersion,SizeStoredInPagingFiles,Status,Suitemask,SystemDevice,SystemDirectory,SystemDrive,TotalVirtualMemorysize,TotalVisibleMemorySize,Version,WindowsDirectory FROM Win32_OperatingSystem",
                                            "OS") + MyStrings.VbCrLf();
                }
            }
            // Uses the same domain-controller skip and domain filter as GROUPS. USERS is written
            // after OS, so the two account sections are not next to each other in the output.
            if (!Config.IsDomainController)
            {
                if (Config.IsWin2000)
                {
                    // Windows 2000 omits LocalAccount here too.
                    Xml = Xml + WMI.GetWMI(Config,
                                            "SELECT Accounttype,Caption,Description,Disabled,Domain,Fullname,Lockout,Name,PasswordChangeable,PasswordExpires,PasswordRequired,SID,SIDType,Status from Win32_UserAccount where domain = \"" +
                                            Config.Computername + "\"",
                                            "USERS") + MyStrings.VbCrLf();
                }
                else
                {
                    Xml = Xml + WMI.GetWMI(Config,
                                            "SELECT Accounttype,Caption,Description,Disabled,Domain,Fullname,LocalAccount,Lockout,Name,PasswordChangeable,PasswordExpires,PasswordRequired,SID,SIDType,Status from Win32_UserAccount where domain = \"" +
                                            Config.Computername + "\"",
                                            "USERS") + MyStrings.VbCrLf();
                }
            }
            if (Config.IsVistaOrHigher)
            {
                // The disk query keeps the section name FLOPPY even though it reads
                // Win32_DiskDrive. Readers of the XML match on that name. Only the Vista-and-later
                // query adds FirmwareRevision and SerialNumber.
                Xml = Xml + WMI.GetWMI(Config,
                                        "select bytespersector,Description,InterfaceType,Manufacturer,Model,Name,Partitions,PNPDeviceID,Sectorspertrack,Size,Totalcylinders,Totalheads,Totalsectors,Totaltracks,TracksperCylinder,DeviceID,FirmwareRevision,SerialNumber,status FROM Win32_DiskDrive",
                                        "FLOPPY") + MyStrings.VbCrLf();
            }
            else
            {
                Xml = Xml + WMI.GetWMI(Config,
                                        "select bytespersector,Description,InterfaceType,Manufacturer,Model,Name,Partitions,PNPDeviceID,Sectorspertrack,Size,Totalcylinders,Totalheads,Totalsectors,Totaltracks,TracksperCylinder,DeviceID,status FROM Win32_DiskDrive",
                                        "FLOPPY") + MyStrings.VbCrLf();
            }
            Xml = Xml + WMI.GetWMI(Config,
                                    "select Caption,Name,Path,Type FROM Win32_Share",
                                    "SHARES") + MyStrings.VbCrLf();
           

			// The AUTORUN section is included only when Reg.CheckAutorun() returns true. Entries
			// whose command is desktop.ini are excluded.
			if (Reg.CheckAutorun()) {
                // The check runs before the query. When it returns false, neither an AUTORUN
                // section nor its trailing line break is written. WQL <> matches only the exact
                // text desktop.ini.
                Xml = Xml + WMI.GetWMI(Config, "select Caption,Command,Location,Name,User FROM Win32_StartupCommand where command <> \"desktop.ini\"", "AUTORUN") + MyStrings.VbCrLf();
            }
            // HARDDISK reads volumes from Win32_LogicalDisk, while FLOPPY above reads physical
            // drives from Win32_DiskDrive.
            Xml = Xml + WMI.GetWMI(Config,
                                    "select Caption,Compressed,Description,DeviceID,DriveType,FileSystem,Freespace,Size,Volumename,Volumeserialnumber FROM Win32_LogicalDisk",
                                    "HARDDISK") + MyStrings.VbCrLf();
            // Windows 2000 omits Comment, EnableBIDI, Local and Network.
            if (Config.IsWin2000)
            {
                Xml = Xml + WMI.GetWMI(Config,
                                        "select Capabilitydescriptions,Caption,DeviceID,Horizontalresolution,Location,Portname,Printjobdatatype,Printprocessor,Sharename,Status,verticalresolution FROM Win32_Printer",
                                        "PRINTERS") + MyStrings.VbCrLf();
            }
            else
            {
                Xml = Xml + WMI.GetWMI(Config,
                                        "select Capabilitydescriptions,Caption,Comment,DeviceID,EnableBIDI,Horizontalresolution,Local,Location,Network,Portname,Printjobdatatype,Printprocessor,Sharename,Status,verticalresolution FROM Win32_Printer",
                                        "PRINTERS") + MyStrings.VbCrLf();
            }
            // No OS variant exists for this or the following device sections up to the processor
            // probe.
            Xml = Xml + WMI.GetWMI(Config,
                                    "select AdapterCompatibility,AdapterRAM,Availability,Caption,CurrentBitsPerPixel,CurrentHorizontalResolution,CurrentNumberOfColors,CurrentRefreshRate,CurrentScanMode,CurrentVerticalResolution,DeviceID,DeviceSpecificPens,DriverVersion,InfFilename,InfSection,InstalledDisplayDrivers,MaxRefreshRate,MinRefreshRate,Monochrome,NumberOfColorPlanes,PNPDeviceID,VideoArchitecture,VideoMemoryType,VideoModeDescription,VideoProcessor FROM Win32_VideoController",
                                    "VIDEOCONTROLLER") + MyStrings.VbCrLf();
            Xml = Xml + WMI.GetWMI(Config,
                                    "select Caption,DeviceID,Manufacturer,ProtocolSupported FROM Win32_USBController",
                                    "USBCONTROLLER") + MyStrings.VbCrLf();
            Xml = Xml + WMI.GetWMI(Config,
                                    "select Availability,Capabilities,Caption,Compression,DefaultBlockSize,DeviceID,Manufacturer,MaxBlockSize,MaxMediaSize,MaxPartitionCount,MediaType,MinBlockSize,NeedsCleaning,NumberOfMediaSupported,Padding FROM Win32_TapeDrive",
                                    "TAPE") + MyStrings.VbCrLf();
            Xml = Xml + WMI.GetWMI(Config,
                                    "select Caption,DeviceID,Manufacturer FROM Win32_SoundDevice",
                                    "SOUND") + MyStrings.VbCrLf();
            Xml = Xml + WMI.GetWMI(Config,
                                    "select Availability,Binary,Caption,DeviceID,MaxBaudRate,MaximumInputBufferSize,MaximumOutputBufferSize,OSAutoDiscovered,PNPDeviceID,ProviderType FROM Win32_SerialPort",
                                    "SERIALPORT") + MyStrings.VbCrLf();
            Xml = Xml + WMI.GetWMI(Config,
                                    "select Availability,Caption,DeviceID,DriverName,Manufacturer,ProtocolSupported FROM Win32_SCSIController",
                                    "SCSI") + MyStrings.VbCrLf();
            Xml = Xml + WMI.GetWMI(Config,
                                    "select Description,FixComments,HotFixID,InstalledBy,InstalledOn,ServicePackInEffect FROM Win32_QuickFixEngineering",
                                    "QUICKFIX") + MyStrings.VbCrLf();
            Xml = Xml + WMI.GetWMI(Config,
                                    "select AttachedTo,Caption,CountrySelected,DeviceID,DeviceType,MaxBaudRateToPhone,MaxBaudRateToSerialPort,ModemInfPath,ModemInfSection,ProviderName FROM Win32_POTSModem",
                                    "POTSMODEM") + MyStrings.VbCrLf();
            // Same probe pattern as for the computer system: core and logical-processor counts are
            // requested only when Win32_Processor exposes them.
            if (WMI.WMIQueryValid("select NumberOfLogicalProcessors,NumberOfCores from Win32_Processor"))
            {
                // The list with the two count properties is used only when the probe above
                // succeeds; otherwise the same list without them is used.
                Xml = Xml + WMI.GetWMI(Config,
                                        "select AddressWidth,Architecture,Availability,Caption,CpuStatus,DataWidth,DeviceID,ExtClock,Family,L2CacheSize,L2CacheSpeed,Level,Manufacturer,MaxClockSpeed,Name,NumberOfLogicalProcessors,NumberOfCores,ProcessorId,ProcessorType,Revision,SocketDesignation,Stepping,UniqueId,UpgradeMethod,Version,VoltageCaps FROM Win32_Processor",
                                        "PROCESSOR") + MyStrings.VbCrLf();
            }
            else
            {
                Xml = Xml + WMI.GetWMI(Config,
                                        "select AddressWidth,Architecture,Availability,Caption,CpuStatus,DataWidth,DeviceID,ExtClock,Family,L2CacheSize,L2CacheSpeed,Level,Manufacturer,MaxClockSpeed,Name,ProcessorId,ProcessorType,Revision,SocketDesignation,Stepping,UniqueId,UpgradeMethod,Version,VoltageCaps FROM Win32_Processor",
                                        "PROCESSOR") + MyStrings.VbCrLf();
            }
            Xml = Xml + WMI.GetWMI(Config,
                                    "select ConnectorType,ExternalReferenceDesignator,InternalReferenceDesignator,PortType,Tag FROM Win32_PortConnector",
                                    "PORTCONNECTOR") + MyStrings.VbCrLf();
            Xml = Xml + WMI.GetWMI(Config,
                                    "select CapacityMultiplier,Chemistry,DesignCapacity,DesignVoltage,DeviceID,Location,ManufactureDate,Manufacturer,MaxBatteryError,Name,SmartBatteryVersion FROM Win32_PortableBattery",
                                    "PORTABLEBATTERY") + MyStrings.VbCrLf();
            Xml = Xml + WMI.GetWMI(Config,
                                    "select Caption,DeviceID,DeviceInterface,DoubleSpeedThreshold,Handedness,InfFileName,InfSection,Manufacturer,NumberOfButtons,PointingType,QuadSpeedThreshold FROM Win32_PointingDevice",
                                    "POINTING") + MyStrings.VbCrLf();
            Xml = Xml + WMI.GetWMI(Config,
                                    "select Caption,ConfigManagerErrorCode,ConfigManagerUserConfig,DeviceID,Manufacturer,ProtocolSupported FROM Win32_PCMCIAController",
                                    "PCMCIA") + MyStrings.VbCrLf();
            Xml = Xml + WMI.GetWMI(Config,
                                    "select Availability,Caption,ConfigManagerErrorCode,ConfigManagerUserConfig,OSAutoDiscovered,PNPDeviceID,PowerManagementSupported,ProtocolSupported FROM Win32_ParallelPort",
                                    "PARALLELPORT") + MyStrings.VbCrLf();
            Xml = Xml + WMI.GetWMI(Config,
                                    "select Archive,Caption,CreationDate,FileSize,Hidden,InitialSize,InstallDate,LastAccessed,LastModified,MaximumSize,Name,Path,Readable,System,Writeable FROM Win32_PageFile",
                                    "PAGEFILE") + MyStrings.VbCrLf();
            // Windows 2000 omits DebugInfoType and MiniDumpDirectory.
            if (Config.IsWin2000)
            {
                Xml = Xml + WMI.GetWMI(Config,
                                        "select AutoReboot,DebugFilePath,KernelDumpOnly,Name,OverwriteExistingDebugFile,SendAdminAlert,WriteDebugInfo,WriteToSystemLog FROM Win32_OSRecoveryConfiguration",
                                        "OSRECOVERY") + MyStrings.VbCrLf();
            }
            else
            {
                Xml = Xml + WMI.GetWMI(Config,
                                        "select AutoReboot,DebugFilePath,DebugInfoType,KernelDumpOnly,MiniDumpDirectory,Name,OverwriteExistingDebugFile,SendAdminAlert,WriteDebugInfo,WriteToSystemLog FROM Win32_OSRecoveryConfiguration",
                                        "OSRECOVERY") + MyStrings.VbCrLf();
            }
            Xml = Xml + WMI.GetWMI(Config,
                                    "select Description,DeviceType,Enabled,Tag FROM Win32_OnBoardDevice",
                                    "ONBOARDDEVICE") + MyStrings.VbCrLf();
            Xml = Xml + WMI.GetWMI(Config,
                                    "select Caption,Description,Manufacturer,Name FROM Win32_NetworkClient",
                                    "NETWORKCLIENT") + MyStrings.VbCrLf();
            Xml = Xml + WMI.GetWMI(Config,
                                    "select ConfigManagerErrorCode,ConfigManagerUserConfig,Description,DeviceID,Layout,NumberOfFunctionKeys FROM Win32_Keyboard",
                                    "KEYBOARD") + MyStrings.VbCrLf();
            Xml = Xml + WMI.GetWMI(Config,
                                    "select Availability,Caption,ConfigManagerErrorCode,ConfigManagerUserConfig,DeviceID,Manufacturer,ProtocolSupported FROM Win32_InfraredDevice",
                                    "INFRARED") + MyStrings.VbCrLf();
            Xml = Xml + WMI.GetWMI(Config,
                                    "select Caption,DeviceID,Manufacturer,ProtocolSupported FROM Win32_IDEController",
                                    "IDECONTROLLER") + MyStrings.VbCrLf();
            Xml = Xml + WMI.GetWMI(Config,
                                    "select BitsPerPixel,Caption,ColorPlanes,DeviceEntriesInAColorTable,DeviceSpecificPens,HorizontalResolution,Name,RefreshRate,VerticalResolution,VideoMode FROM Win32_DisplayControllerConfiguration",
                                    "DISPLAYCONTRCONF") + MyStrings.VbCrLf();
            Xml = Xml + WMI.GetWMI(Config,
                                    "select BitsPerPel,Caption,DeviceName,DisplayFlags,DisplayFrequency,DriverVersion,LogPixels,PelsHeight,PelsWidth,SpecificationVersion FROM Win32_DisplayConfiguration",
                                    "DISPLAYCONF") + MyStrings.VbCrLf();
            // DISKPARTITION runs on every OS version, with no variant.
            Xml = Xml + WMI.GetWMI(Config,
                                    "select BlockSize,Bootable,BootPartition,DeviceID,DiskIndex,Index,NumberOfBlocks,PrimaryPartition,Size,StartingOffset,Type FROM Win32_DiskPartition",
                                    "DISKPARTITION") + MyStrings.VbCrLf();
            // Like GROUPS and USERS, this extra account section is skipped on domain controllers.
            if (!Config.IsDomainController)
            {
                Xml = Xml + WMI.GetTheUsersAndGroups(Config);
            }
            // This query and several below use a namespace other than the default, passed as the
            // fourth argument.
            Xml = Xml + WMI.GetWMI(Config,
                                    "select InstanceName,SystemSKU from MS_SystemInformation",
                                    "MSSYSTEMINFORMATION", "root\\wmi") + MyStrings.VbCrLf();

            // This call, the next one and GetUSBDevices take no Config. No VbCrLf is appended
            // after them here.
            Xml = Xml + WMI.GetSQLServerDatabases();
            Xml = Xml + WMI.GetSharePermissions();
            if (Config.IsVistaOrHigher)
            {
                // Vista and later use the securitycenter2 namespace, which also exposes
                // instanceGuid and productstate. Older systems only get displayname from
                // securitycenter.
                Xml = Xml + WMI.GetWMI(Config, "select displayname,instanceGuid, productstate from AntiVirusProduct", "ANTIVIRUS", "root\\securitycenter2") + MyStrings.VbCrLf();
            }
            else {
                Xml = Xml + WMI.GetWMI(Config, "select displayname from AntiVirusProduct", "ANTIVIRUS", "root\\securitycenter") + MyStrings.VbCrLf();
            }
            // select * requests every property Win32_TPM exposes, from its own namespace. The
            // section appears only on Vista and later.
            if (Config.IsVistaOrHigher)
            {
                Xml = Xml + WMI.GetWMI(Config, "select * from Win32_TPM", "TPM", "root\\cimv2\\Security\\MicrosoftTPM") + MyStrings.VbCrLf();
            }
            Xml = Xml + WMI.GetUSBDevices();
            if (Config.IsVistaOrHigher)
            {
                // Volume protection status, read from the volume-encryption namespace. The section
                // appears only on Vista and later.
                Xml = Xml + WMI.GetWMI(Config, "select DeviceID, DriveLetter, ProtectionStatus from Win32_EncryptableVolume", "ENCRYPTABLEVOLUME", "root\\cimv2\\Security\\MicrosoftVolumeEncryption") + MyStrings.VbCrLf();
            }
            if (Config.IsVistaOrHigher)
            {
                // No fourth argument is given, so this query uses the default namespace. The
                // filter keeps only the entry whose timetaken is MostRecentAssessment.
                Xml = Xml + WMI.GetWMI(Config, "select * from win32_winsat where timetaken='MostRecentAssessment'", "WINSAT") + MyStrings.VbCrLf();
            }
            // The Hyper-V sections are added only when the root\virtualization namespace answers
            // the probe. The elementname <> name filter is meant to select guest systems rather
            // than the host entry. All three Hyper-V sections depend on this one probe.
            if (Config.IsVistaOrHigher && WMI.WMIQueryValid("SELECT elementname,enabledstate,healthstate,name FROM Msvm_ComputerSystem where elementname <> name", "root\\virtualization"))
            {
                // These three section names are written as given, in mixed case, instead of the
                // upper-case names used for the other sections.
                Xml = Xml + WMI.GetWMI(Config, "SELECT elementname,enabledstate,healthstate,name FROM Msvm_ComputerSystem where elementname <> name", "HyperV", "root\\virtualization") + MyStrings.VbCrLf();
                Xml = Xml + WMI.GetWMI(Config, "SELECT VirtualQuantity, InstanceID FROM Msvm_MemorySettingData", "Msvm_MemorySettingData", "root\\virtualization") + MyStrings.VbCrLf();
                Xml = Xml + WMI.GetWMI(Config, "SELECT Address, InstanceID FROM Msvm_SyntheticEthernetPortSettingData", "Msvm_SyntheticEthernetPortSettingData", "root\\virtualization") + MyStrings.VbCrLf();
            }


            // The UPTIME section covers 90 days of startup, shutdown, sleep and wake events. The
            // cutoff is converted with Config.bias so it compares against TimeGenerated in WMI
            // datetime form.
            DateTime date = DateTime.Now.AddDays(-90);
            // The event code and source clauses are joined with or and grouped, and the whole
            // group is then joined with the time cutoff, so the 90-day limit applies to every
            // source. If Config.bias is text int.Parse cannot read, DateToWmiDateEventlog throws.
            // Nothing here catches that, so ScanComputer ends before the closing tags. For
            // example, a bias of "60" gives a cutoff ending in "+060".
            Xml = Xml + WMI.GetWMI(Config,
                                   "select EventCode, Logfile, RecordNumber, TimeGenerated, Data from Win32_NTLogEvent where (((eventcode = '42') " +
                                   "and Logfile='System' and sourcename = 'Microsoft-Windows-Kernel-Power') or ((eventcode = '1') " +
                                   "and Logfile='System' and sourcename = 'Microsoft-Windows-Power-Troubleshooter') or ((eventcode = '6005' or eventcode = '6006' or eventcode = '6008' ) " +
                                   "and Logfile='System' and sourcename = 'eventlog') or ((eventcode = '13' or eventcode = '12') " +
                                   "and Logfile='System' and sourcename = 'Microsoft-Windows-Kernel-General'))" +
                                   "and TimeGenerated > '" + DateToWmiDateEventlog(date, Config.bias) + "'",
                                   "UPTIME") + MyStrings.VbCrLf();


            if (Config.IsWin7OrHigher)
            {
                // Runs only on Windows 7 and later. The filter keeps features whose installstate
                // is 1.
                Xml = Xml + WMI.GetWMI(Config, "select caption, name from win32_optionalfeature where installstate = 1", "FEATURES") + MyStrings.VbCrLf();
            }
            if (!Config.IsWin2000)
            {
				// The reused date now covers only the last 3 days, for error events (eventtype =
				// 1) in any log.
				date = DateTime.Now.AddDays(-3);
                // Runs on every OS except Windows 2000. This query quotes the cutoff with double
                // quotes while UPTIME uses single quotes; WQL accepts both.
                Xml = Xml + WMI.GetWMI(Config,
                                       "select Eventcode,Eventtype,Logfile,Message,RecordNumber,Sourcename,TimeGenerated,user from Win32_NTLogEvent where eventtype = 1 and TimeGenerated > \"" +
                                       DateToWmiDateEventlog(date, Config.bias) + "\"",
                                       "EVENTLOG") + MyStrings.VbCrLf();
            }
            // These closing tags must come last. Every section above is appended inside <Details>.
            Xml = Xml + @"</Details>" + MyStrings.VbCrLf();

            // After this line Xml is a complete document. If any earlier call throws, ScanComputer
            // leaves early, and Xml keeps the partial text without these tags.
            Xml = Xml + @"</RALVORIX>" + MyStrings.VbCrLf();
        }

        /// <summary>
        /// Builds a WMI CIM datetime "yyyyMMddHHmmss.000000" followed by a signed three-digit UTC
        /// offset in minutes taken from offset. An empty offset is treated as "000". A non-numeric
        /// offset makes int.Parse throw.
        /// </summary>
        public static string DateToWmiDateEventlog(DateTime localTime, string offset)
        {
            string outtime, tzua;
            // The time is formatted as given, without conversion to UTC. The fraction is fixed at
            // six zeros, so the value is precise only to the second. For example, a clock time of
            // 14:05:09 adds "140509.000000" after the date digits.
            var thetime = localTime.ToString("yyyyMMddHHmmss") + ".000000";
            // Null is not equal to "", so a null offset passes through here, and int.Parse(null)
            // below throws ArgumentNullException.
            if (offset != "")
            {
                tzua = offset;
            }
            else
            {
                tzua = "000";
            }
            // A positive offset gets "+". For example, 60 gives "...000000+060".
            if (int.Parse(tzua) > 0)
            {
                thetime = thetime + "+";
            }
            else
            {
                // Zero, including the empty case, and negative offsets get "-", giving "-000" or "-300".
                thetime = thetime + "-";
            }
            // Any sign already in the text is removed here so it is not written twice.
            if (tzua.Substring(0, 1) == "+" || tzua.Substring(0, 1) == "-")
            {
                // For example, "+060" becomes "060" and "-300" becomes "300". int.Parse above
                // already handled the sign, so the "+" or "-" choice does not depend on this step.
                tzua = tzua.Substring(1);
            }
            // Pads the digits to three characters: "5" becomes "005", "60" becomes "060", and
            // three or more digits get no padding.
            for (var lp = tzua.Length; lp <= 2; lp++)
            {
                thetime = thetime + "0";
            }
            // For example, offset "-60" gives "-", then "60" padded to "060", ending in "-060". An
            // offset such as "1440" is longer than three digits and is appended as "+1440" without
            // trimming.
            thetime = thetime + tzua;
            tzua = null;
            outtime = thetime;
            // For offsets of up to three digits the result is always 25 characters: 14 date-time
            // digits, a dot and six zeros, a sign, and three offset digits.
            return outtime;


        }
    }
}

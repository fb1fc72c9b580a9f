using System;
using System.Collections.Generic;
using System.Management;
using Microsoft.Win32;

namespace Ralvorix.Remote.Core
{
    /// <summary>
    /// Builds the inventory sections that are read from the local registry: software, the
    /// configured registry values and serials, monitors, mapped drives and browser add-ons. Each
    /// section is written like the WMI sections, one numbered element l1, l2 and so on per entry,
    /// and is returned only when a full rescan is due or the section changed.
    /// </summary>
    static class Reg
    {
        private const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

        /// <summary>
        /// Installed software from the machine's Uninstall key, its 32-bit copy under
        /// Wow6432Node on 64-bit systems, and the logged-on user's own Uninstall key. Entries
        /// without a DisplayName are left out.
        /// </summary>
        public static string GetAllSoftware(IConfig Config)
        {
            var xml = "<SOFTWARE>" + MyStrings.VbCrLf();
            var i = 1;
            i = AddSoftware(ref xml, i, "HKEY_LOCAL_MACHINE", UninstallKey, "0");
            if (Config.IsWOW64)
            {
                i = AddSoftware(ref xml, i, "HKEY_LOCAL_MACHINE", @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall", "0");
            }
            if (!string.IsNullOrEmpty(Config.LoggedOnUserSID))
            {
                AddSoftware(ref xml, i, "HKEY_USERS", Config.LoggedOnUserSID + @"\" + UninstallKey, "1");
            }
            return Finish(Config, xml + "</SOFTWARE>" + MyStrings.VbCrLf(), "SOFTWARE");
        }

        private static int AddSoftware(ref string xml, int i, string rootkey, string keyName, string currentUser)
        {
            try
            {
                using (var uninstall = OpenKey(rootkey, keyName))
                {
                    if (uninstall == null) return i;
                    foreach (var name in uninstall.GetSubKeyNames())
                    {
                        try
                        {
                            using (var app = uninstall.OpenSubKey(name))
                            {
                                var displayName = app == null ? null : ReadValue(app, "DisplayName");
                                if (string.IsNullOrWhiteSpace(displayName)) continue;
                                xml = xml + "<l" + i + ">" + MyStrings.VbCrLf();
                                xml = xml + Element("SoftwareName", displayName);
                                xml = xml + Element("SoftwareVersion", ReadValue(app, "DisplayVersion"));
                                xml = xml + Element("SoftwarePublisher", ReadValue(app, "Publisher"));
                                xml = xml + Element("Installdate", ReadValue(app, "InstallDate"));
                                xml = xml + Element("CurrentUser", currentUser);
                                // WindowsInstaller is a DWORD that is 1 for MSI installations.
                                xml = xml + Element("MSI", ReadValue(app, "WindowsInstaller") == "1" ? "1" : "0");
                                xml = xml + "</l" + i + ">" + MyStrings.VbCrLf();
                                i++;
                            }
                        }
                        catch (Exception ex)
                        {
                            Logging.Log(ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Log(ex);
            }
            return i;
        }

        /// <summary>
        /// One element per configured registry value that exists. HKEY_CURRENT_USER is read as
        /// the logged-on user's key under HKEY_USERS, and is skipped while no user is known.
        /// Values are capped at 4000 characters. An empty list gives an empty string.
        /// </summary>
        public static string GetRegistry(IConfig Config)
        {
            if (Config.RegistryList.Count == 0) return "";

            var xml = "<REGISTRY>" + MyStrings.VbCrLf();
            var i = 0;
            foreach (ScanRegistry r in Config.RegistryList)
            {
                i = i + 1;
                try
                {
                    var rootkey = r.Rootkey;
                    var keyName = r.KeyName;
                    if (rootkey == "HKEY_CURRENT_USER")
                    {
                        if (string.IsNullOrEmpty(Config.LoggedOnUserSID)) continue;
                        rootkey = "HKEY_USERS";
                        keyName = Config.LoggedOnUserSID + @"\" + keyName;
                    }
                    using (var key = OpenKey(rootkey, keyName))
                    {
                        var value = key == null ? null : ReadValue(key, r.ValueName);
                        if (value == null) continue;
                        xml = xml + "<l" + i + ">" + MyStrings.VbCrLf();
                        xml = xml + Element("Regkey", r.Rootkey + @"\" + r.KeyName);
                        xml = xml + Element("Valuename", r.ValueName);
                        xml = xml + Element("Value", MyStrings.Left(value, 4000));
                        xml = xml + "</l" + i + ">" + MyStrings.VbCrLf();
                    }
                }
                catch (Exception ex)
                {
                    Logging.Log(ex);
                }
            }
            return Finish(Config, xml + "</REGISTRY>" + MyStrings.VbCrLf(), "REGISTRY");
        }

        /// <summary>
        /// Reads each configured serial value under HKEY_LOCAL_MACHINE. A text value is the
        /// product ID as stored; a binary value is a DigitalProductId and is decoded to the
        /// product key. An empty list gives an empty string.
        /// </summary>
        public static string GetSerialNumbers(IConfig Config)
        {
            if (Config.SerialsList.Count == 0) return "";

            var xml = "<SERIALNUMBER>" + MyStrings.VbCrLf();
            var i = 0;
            foreach (ScanSerials s in Config.SerialsList)
            {
                i = i + 1;
                try
                {
                    using (var key = OpenKey("HKEY_LOCAL_MACHINE", s.Regkey))
                    {
                        var data = key == null ? null : key.GetValue(s.Value);
                        if (data == null) continue;
                        var productKey = data as byte[];
                        var serial = productKey != null ? DecodeProductKey(productKey) : data.ToString();
                        if (string.IsNullOrWhiteSpace(serial)) continue;
                        xml = xml + "<l" + i + ">" + MyStrings.VbCrLf();
                        xml = xml + Element("Product", s.Product);
                        xml = xml + Element("SerialID", s.SerialID);
                        xml = xml + Element(productKey != null ? "Productkey" : "ProductID", serial);
                        xml = xml + "</l" + i + ">" + MyStrings.VbCrLf();
                    }
                }
                catch (Exception ex)
                {
                    Logging.Log(ex);
                }
            }
            return Finish(Config, xml + "</SERIALNUMBER>" + MyStrings.VbCrLf(), "SERIALNUMBER");
        }

        /// <summary>
        /// Decodes the product key held in bytes 52 to 66 of a DigitalProductId, base 24 over the
        /// key alphabet, in five groups of five. Keys of Windows 8 and later carry an 'N', marked
        /// by bit 3 of the last byte.
        /// </summary>
        private static string DecodeProductKey(byte[] digitalProductId)
        {
            const string digits = "BCDFGHJKMPQRTVWXY2346789";
            var key = ScanningUtils.slice(digitalProductId, 52, 15);
            var isWin8 = (key[14] / 6) & 1;
            key[14] = (byte)(key[14] & 0xF7);
            var decoded = "";
            var last = 0;
            for (var i = 24; i >= 0; i--)
            {
                var current = 0;
                for (var j = 14; j >= 0; j--)
                {
                    current = current * 256 ^ key[j];
                    key[j] = (byte)(current / 24);
                    current = current % 24;
                }
                decoded = digits[current] + decoded;
                last = current;
            }
            if (isWin8 == 1)
            {
                decoded = decoded.Substring(1, last) + "N" + decoded.Substring(last + 1);
            }
            for (var i = 20; i > 0; i -= 5)
            {
                decoded = decoded.Insert(i, "-");
            }
            return decoded;
        }

        /// <summary>
        /// The connected monitors from Win32_DesktopMonitor, each with the model, serial and
        /// manufacture date read from the EDID block that Windows keeps under the monitor's
        /// device key.
        /// </summary>
        public static string GetMonitorSerial(IConfig Config)
        {
            var xml = "<MONITOR>" + MyStrings.VbCrLf();
            var desktopMonitors = new List<DesktopMonitor>();
            try
            {
                var scope = new ManagementScope("root\\cimv2");
                foreach (ManagementBaseObject mo in WMI.getObjectCollection("select PNPDeviceID, MonitorManufacturer from Win32_DesktopMonitor", scope))
                {
                    if (mo["PNPDeviceID"] == null) continue;
                    desktopMonitors.Add(new DesktopMonitor
                    {
                        PNPDEviceID = mo["PNPDeviceID"].ToString(),
                        MonitorManufacturer = (mo["MonitorManufacturer"] ?? "").ToString().Trimm()
                    });
                }
            }
            catch (Exception ex)
            {
                Logging.Log(ex);
            }

            var i = 1;
            foreach (var desktopMonitor in desktopMonitors)
            {
                try
                {
                    byte[] edid;
                    using (var key = OpenKey("HKEY_LOCAL_MACHINE", @"SYSTEM\CurrentControlSet\Enum\" + desktopMonitor.PNPDEviceID + @"\Device Parameters"))
                    {
                        edid = key == null ? null : key.GetValue("EDID") as byte[];
                    }
                    if (edid == null || edid.Length < 128) continue;
                    var monitor = ReadEdid(edid, desktopMonitor.PNPDEviceID);
                    xml = xml + "<l" + i + ">" + MyStrings.VbCrLf();
                    xml = xml + Element("MonitorModel", monitor.Model);
                    xml = xml + Element("MonitorManufacturer", desktopMonitor.MonitorManufacturer);
                    xml = xml + Element("SerialNumber", monitor.SerialNumber);
                    xml = xml + Element("SerialHex", monitor.SerialHex);
                    xml = xml + Element("VesaManufacturer", monitor.VesaManufacturer);
                    xml = xml + Element("KeyManufacturer", monitor.KeyManufacturer);
                    xml = xml + Element("ManufactureDate", monitor.ManufactureDate.ToString("yyyyMMddHHmmss"));
                    xml = xml + Element("DeviceId", monitor.DeviceId);
                    xml = xml + Element("PNPDeviceID", monitor.PNPDEviceID);
                    xml = xml + "</l" + i + ">" + MyStrings.VbCrLf();
                    i++;
                }
                catch (Exception ex)
                {
                    Logging.Log(ex);
                }
            }
            return Finish(Config, xml + "</MONITOR>" + MyStrings.VbCrLf(), "MONITOR");
        }

        /// <summary>
        /// EDID 1.x: bytes 8-9 hold the three-letter VESA manufacturer code (5 bits a letter),
        /// 12-15 the numeric serial, 16 the week and 17 the year since 1990. Four 18-byte
        /// descriptors from byte 54 may hold the serial text (tag 0xFF) and the model name (tag
        /// 0xFC). The PNP device ID "DISPLAY\DEL4065\..." gives DeviceId "DEL4065" and
        /// KeyManufacturer "DEL".
        /// </summary>
        private static Monitor ReadEdid(byte[] edid, string pnpDeviceId)
        {
            var monitor = new Monitor { PNPDEviceID = pnpDeviceId };
            var pnpParts = pnpDeviceId.Split('\\');
            if (pnpParts.Length > 1)
            {
                monitor.DeviceId = pnpParts[1];
                monitor.KeyManufacturer = MyStrings.Left(pnpParts[1], 3);
            }
            monitor.VesaManufacturer = "" + (char)('@' + ((edid[8] >> 2) & 0x1F)) + (char)('@' + (((edid[8] & 0x03) << 3) | (edid[9] >> 5))) + (char)('@' + (edid[9] & 0x1F));
            monitor.SerialHex = BitConverter.ToUInt32(edid, 12).ToString("X8");
            if (edid[17] > 0)
            {
                var week = edid[16] >= 1 && edid[16] <= 53 ? edid[16] : 1;
                monitor.ManufactureDate = new DateTime(1990 + edid[17], 1, 1).AddDays((week - 1) * 7);
            }
            for (var offset = 54; offset <= 108; offset += 18)
            {
                if (edid[offset] != 0 || edid[offset + 1] != 0 || edid[offset + 2] != 0) continue;
                // Descriptor text is 13 bytes, ended early by a line feed.
                var text = System.Text.Encoding.ASCII.GetString(ScanningUtils.slice(edid, offset + 5, 13)).Split('\n')[0].Trimm();
                if (edid[offset + 3] == 0xFF) monitor.SerialNumber = text;
                if (edid[offset + 3] == 0xFC) monitor.Model = text;
            }
            return monitor;
        }

        /// <summary>
        /// The logged-on user's network drives, HKEY_USERS\&lt;SID&gt;\Network\&lt;letter&gt;,
        /// each with its RemotePath. Without a known user the section is empty.
        /// </summary>
        public static string Getmappeddrives(IConfig Config)
        {
            var xml = "<MAPPEDDRIVES>" + MyStrings.VbCrLf();
            try
            {
                if (!string.IsNullOrEmpty(Config.LoggedOnUserSID))
                {
                    using (var network = OpenKey("HKEY_USERS", Config.LoggedOnUserSID + @"\Network"))
                    {
                        if (network != null)
                        {
                            var i = 1;
                            foreach (var driveLetter in network.GetSubKeyNames())
                            {
                                using (var drive = network.OpenSubKey(driveLetter))
                                {
                                    xml = xml + "<l" + i + ">" + MyStrings.VbCrLf();
                                    xml = xml + Element("Driveletter", driveLetter + ":");
                                    xml = xml + Element("RemotePath", drive == null ? "" : ReadValue(drive, "RemotePath"));
                                    xml = xml + Element("Username", Config.Userdomain + "\\" + Config.Username);
                                    xml = xml + "</l" + i + ">" + MyStrings.VbCrLf();
                                    i++;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Log(ex);
            }
            return Finish(Config, xml + "</MAPPEDDRIVES>" + MyStrings.VbCrLf(), "MAPPEDDRIVES");
        }

        /// <summary>
        /// Downloaded ActiveX controls, read from the 32-bit registry view on 64-bit systems.
        /// </summary>
        public static string LSIEActiveX(IConfig Config)
        {
            return GetAddons(Config, "IEACTIVEX",
                Config.IsWOW64 ? @"SOFTWARE\Wow6432Node\Microsoft\Code Store Database\Distribution Units" : @"SOFTWARE\Microsoft\Code Store Database\Distribution Units",
                @"\DownloadInformation", "Codebase", "INF", "OSD");
        }

        public static string LSIEExtensions(IConfig Config)
        {
            return GetAddons(Config, "IEEXT", @"SOFTWARE\Microsoft\Internet Explorer\Extensions", "",
                "Buttontext", "CLSID", "Exec", "Menutext");
        }

        public static string LSIEBars(IConfig Config)
        {
            return GetAddons(Config, "IEBARS", @"SOFTWARE\Microsoft\Internet Explorer\Explorer Bars", "");
        }

        public static string LSIEBHO(IConfig Config)
        {
            return GetAddons(Config, "IEBHO",
                Config.IsWOW64 ? @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects" : @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects",
                "");
        }

        /// <summary>
        /// One element per subkey of keyName under HKEY_LOCAL_MACHINE: its name as Control, then
        /// each of valueNames read from the subkey plus valueKey, empty when missing.
        /// </summary>
        private static string GetAddons(IConfig Config, string section, string keyName, string valueKey, params string[] valueNames)
        {
            var xml = "<" + section + ">" + MyStrings.VbCrLf();
            try
            {
                using (var key = OpenKey("HKEY_LOCAL_MACHINE", keyName))
                {
                    if (key != null)
                    {
                        var i = 1;
                        foreach (var control in key.GetSubKeyNames())
                        {
                            xml = xml + "<l" + i + ">" + MyStrings.VbCrLf();
                            xml = xml + Element("Control", control);
                            using (var values = valueNames.Length > 0 ? key.OpenSubKey(control + valueKey) : null)
                            {
                                foreach (var valueName in valueNames)
                                {
                                    xml = xml + Element(valueName, values == null ? "" : ReadValue(values, valueName));
                                }
                            }
                            xml = xml + "</l" + i + ">" + MyStrings.VbCrLf();
                            i++;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Log(ex);
            }
            return Finish(Config, xml + "</" + section + ">" + MyStrings.VbCrLf(), section);
        }

        /// <summary>
        /// Checks the Startup folder of the system account. Returns false only when its Startup
        /// value exists and is empty; a missing value gives true.
        /// </summary>
        public static bool CheckAutorun()
        {
            string autoRunPath = null;
            try
            {
                using (var key = OpenKey("HKEY_USERS", @"S-1-5-18\Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders"))
                {
                    if (key != null)
                    {
                        autoRunPath = ReadValue(key, "Startup");
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Log(ex);
            }
            return autoRunPath != string.Empty;
        }

        /// <summary>
        /// Opens a key by root name as the configuration writes it ("HKEY_LOCAL_MACHINE", ...).
        /// An unknown root or a missing key gives null.
        /// </summary>
        private static RegistryKey OpenKey(string rootkey, string keyName)
        {
            var hive = Regconvertor.ConvertRoot(rootkey);
            if (hive == 0) return null;
            using (var baseKey = RegistryKey.OpenBaseKey((RegistryHive)unchecked((int)hive), RegistryView.Default))
            {
                return baseKey.OpenSubKey(keyName);
            }
        }

        /// <summary>
        /// A value as text: binary values as hex pairs ("01-02"), multi-strings joined by CRLF,
        /// anything else by ToString. A missing value gives null.
        /// </summary>
        private static string ReadValue(RegistryKey key, string valueName)
        {
            var data = key.GetValue(valueName);
            if (data == null) return null;
            if (data is byte[]) return BitConverter.ToString((byte[])data);
            if (data is string[]) return string.Join("\r\n", (string[])data);
            return data.ToString();
        }

        private static string Element(string name, string value)
        {
            return "<" + name + " value=\"" + MyStrings.XMLEncode(MyStrings.Trim(value)) + "\"/>" + MyStrings.VbCrLf();
        }

        private static string Finish(IConfig Config, string xml, string section)
        {
            return (Config.NeedsFullRescan || InventoryComputer.SectionNeedsUpdate(xml, section)) ? xml : "";
        }
    }
}

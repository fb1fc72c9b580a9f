using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;
using PrineMex;
using PrineMex.BL;
using PrineMex.Domain;
using PrineMex.Helper;
using PrineMex.IBL.Vmware;
using PrineMex.Linux;
using PrineMex.Nbtstat;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;
using Ralvorix.Scanning;
using Ralvorix.Scanning.SSH;
using Rebex.Net;
using SnmpSharpNet;
using Asset = PrineMex.BaseClasses.Asset;

/// <summary>
/// The device probes of the IP scan: ping, ARP, MAC vendors, ports 135 and 22, NetBIOS, the SNMP
/// identity of a device, its SSH inventory and its VMware API.
/// </summary>
internal static class DeviceHelpers
{
    private static readonly ConcurrentDictionary<string, string> ArpCache = new ConcurrentDictionary<string, string>();

    /// <summary>
    /// A MAC address from SNMP (hex text in any separator, or six raw characters) as upper-case hex
    /// pairs separated by spaces ("00 1A 2B 3C 4D 5E"); other text is returned as it is.
    /// </summary>
    public static string FormatMacAddress(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return value;
        }

        if (value.Length == 6 && value.Any(c => c < ' ' || c > '~'))
        {
            return string.Join(" ", value.Select(c => ((int)c & 0xFF).ToString("X2")));
        }

        string hex = new string(value.Where(Uri.IsHexDigit).ToArray());
        return hex.Length == 12 ? string.Join(" ", Enumerable.Range(0, 6).Select(i => hex.Substring(i * 2, 2).ToUpperInvariant())) : value;
    }

    /// <summary>A MAC address as AA:BB:CC:DD:EE:FF; other text is returned as it is.</summary>
    public static string FormatMac(string mac)
    {
        string hex = new string((mac ?? string.Empty).Where(Uri.IsHexDigit).ToArray());
        return hex.Length == 12 ? string.Join(":", Enumerable.Range(0, 6).Select(i => hex.Substring(i * 2, 2).ToUpperInvariant())) : mac;
    }

    /// <summary>
    /// The MAC address of a device on the local network by ARP (tries attempts); empty when it
    /// does not answer. isNew tells that the address was resolved now rather than taken from
    /// the addresses found before; refresh resolves it again in any case.
    /// </summary>
    public static string GetMacAddress(IPAddress address, out bool isNew, int tries, bool refresh)
    {
        isNew = false;
        string key = address.ToString();
        if (!refresh && ArpCache.TryGetValue(key, out string cached))
        {
            return cached;
        }

        for (int attempt = 0; attempt < Math.Max(1, tries); attempt++)
        {
            string mac = ResolveMac(address);
            if (!string.IsNullOrEmpty(mac))
            {
                isNew = true;
                ArpCache[key] = mac;
                return mac;
            }
        }

        return string.Empty;
    }

    public static string lwsArpGetMac(IPAddress address, out bool success, int tries, bool refresh)
    {
        string mac = GetMacAddress(address, out _, tries, refresh);
        success = !string.IsNullOrEmpty(mac);
        return mac;
    }

    [DllImport("iphlpapi.dll", ExactSpelling = true)]
    private static extern int SendARP(uint destIp, uint srcIp, byte[] macAddress, ref uint macAddressLength);

    private static string ResolveMac(IPAddress address)
    {
        if (address.AddressFamily != AddressFamily.InterNetwork)
        {
            return string.Empty;
        }

        if (Environment.OSVersion.Platform == PlatformID.Win32NT)
        {
            var mac = new byte[6];
            uint length = (uint)mac.Length;
            return SendARP(BitConverter.ToUInt32(address.GetAddressBytes(), 0), 0, mac, ref length) == 0 && length == 6
                ? FormatMac(BitConverter.ToString(mac))
                : string.Empty;
        }

        // Elsewhere the kernel's neighbour table is read after a datagram has made it resolve.
        try
        {
            using (var udp = new UdpClient())
            {
                udp.Send(new byte[1], 1, new IPEndPoint(address, 9));
            }

            System.Threading.Thread.Sleep(200);
            if (!File.Exists("/proc/net/arp"))
            {
                return string.Empty;
            }

            var entry = File.ReadAllLines("/proc/net/arp").Skip(1)
                .Select(l => l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                .FirstOrDefault(f => f.Length >= 4 && f[0] == address.ToString() && f[3] != "00:00:00:00:00:00");
            return entry == null ? string.Empty : FormatMac(entry[3]);
        }
        catch (Exception)
        {
            return string.Empty;
        }
    }

    /// <summary>The vendor registered for the MAC address's first three bytes; empty when unknown.</summary>
    public static string GetMacManufacturer(string mac, IScanConfig scanConfig)
    {
        string hex = new string((mac ?? string.Empty).Where(Uri.IsHexDigit).ToArray()).ToUpperInvariant();
        return hex.Length >= 6 && MacVendors.TryGetValue(hex.Substring(0, 6), out string vendor) ? vendor : string.Empty;
    }

    public static string GetVendor(string mac, IScanConfig scanConfig)
    {
        return GetMacManufacturer(mac, scanConfig);
    }

    public static string GetManufacturer(string mac, IScanConfig scanConfig)
    {
        return GetMacManufacturer(mac, scanConfig);
    }

    /// <summary>
    /// Pings the address (timeout in seconds); ttl is the TTL of the reply, 0 without one.
    /// </summary>
    public static bool IsServerAlive(string address, int timeoutSeconds, out int ttl)
    {
        ttl = 0;
        try
        {
            using (var ping = new Ping())
            {
                var reply = ping.Send(address, Math.Max(1, timeoutSeconds) * 1000);
                if (reply?.Status == IPStatus.Success)
                {
                    ttl = reply.Options?.Ttl ?? 0;
                    return true;
                }
            }
        }
        catch (Exception ex)
        {
            Logging.DBG(ex, "Ping of " + address + " failed");
        }

        return false;
    }

    /// <summary>Whether RPC (TCP port 135) answers on the host within timeoutSeconds.</summary>
    public static bool IsRpcOpen(string host, int timeoutSeconds, out long elapsedMilliseconds)
    {
        var watch = Stopwatch.StartNew();
        bool open = Connects(host, 135, timeoutSeconds);
        elapsedMilliseconds = watch.ElapsedMilliseconds;
        return open;
    }

    public static bool CheckRpc(string ipAddress)
    {
        return Connects(ipAddress, 135, 2);
    }

    private static bool Connects(string host, int port, int timeoutSeconds)
    {
        try
        {
            using (var client = new TcpClient())
            {
                return client.ConnectAsync(host, port).Wait(TimeSpan.FromSeconds(Math.Max(1, timeoutSeconds))) && client.Connected;
            }
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>The NetBIOS name and domain (workgroup) the device reports.</summary>
    public static void GetNetBiosInfo(IAsset asset)
    {
        try
        {
            var result = NbtstatProbe.NetbiosProbe(IPAddress.Parse(asset.IpAddress));
            if (result != null)
            {
                asset.NetbiosName = result.ComputerName ?? asset.NetbiosName;
                asset.NetbiosDomain = result.DomainName ?? asset.NetbiosDomain;
            }
        }
        catch (Exception ex)
        {
            Logging.DBG(asset, ex, "NetBIOS probe failed");
        }
    }

    /// <summary>The banner of the SSH server on the port ("SSH-2.0-OpenSSH_8.9").</summary>
    public static void CheckSsh(IAsset asset, int port)
    {
        asset.SSHServer = asset.PortScanner.GetPortHeader(asset.IpAddress, port, asset.SSHServer ?? string.Empty) ?? string.Empty;
    }

    /// <summary>
    /// The identity an SNMP device's sysObjectID gives: the type and model of the OID lookup
    /// table and the vendor of its enterprise number.
    /// </summary>
    public static void MakeSnmpWebLink(string oid, IAsset asset)
    {
        var lookup = ServiceStarter.ScanConfig.TsysOidLookup.GetData(oid);
        if (lookup != null)
        {
            asset.AssetType = lookup.ItemType;
            if (string.IsNullOrWhiteSpace(asset.Model))
            {
                asset.Model = lookup.Model;
            }
        }

        const string enterprises = "1.3.6.1.4.1.";
        if (string.IsNullOrWhiteSpace(asset.Manufacturer) && oid.StartsWith(enterprises, StringComparison.Ordinal)
            && int.TryParse(oid.Substring(enterprises.Length).Split('.')[0], NumberStyles.None, CultureInfo.InvariantCulture, out int enterprise)
            && VenderOids.TryGetValue(enterprise, out string vendor))
        {
            asset.Manufacturer = vendor;
        }
    }

    /// <summary>Whether a Windows asset with this address or MAC address is already known.</summary>
    public static bool IsWindowsAsset(Asset asset, IDbConnection connection, IScanConfig scanConfig, IDB db)
    {
        object found = db.ExecuteScalar(connection,
            "SELECT TOP 1 AssetID FROM tblAssets WHERE Assettype = -1 AND (IPAddress = @IPAddress OR AssetID IN (SELECT AssetID FROM tblAssetMacAddress WHERE Mac = @Mac))",
            db.NewDBParameter("@IPAddress", asset.IpAddress ?? string.Empty),
            db.NewDBParameter("@Mac", asset.Mac ?? string.Empty));
        return found != null && found != DBNull.Value;
    }

    /// <summary>
    /// The service tag and model of a Dell iDRAC (its system MIB); the device is an out-of-band
    /// management controller.
    /// </summary>
    public static void GetInfoFromImm2(SnmpProvider snmp, Asset asset, IDbConnection connection)
    {
        string serial = Text(snmp, "1.3.6.1.4.1.674.10892.5.1.3.2.0");
        string model = Text(snmp, "1.3.6.1.4.1.674.10892.5.1.3.12.0");
        if (serial == null && model == null)
        {
            return;
        }

        asset.AssetType = AssetTypes.OutOfBandManagement;
        if (!string.IsNullOrWhiteSpace(serial))
        {
            asset.SerialNumber = serial;
        }

        if (!string.IsNullOrWhiteSpace(model))
        {
            asset.Model = model;
        }
    }

    private static string Text(SnmpProvider snmp, string oid)
    {
        var value = snmp.Get(oid, string.Empty);
        return value == null || value is NoSuchObject || value is NoSuchInstance ? null : value.ToString().Trim();
    }

    /// <summary>
    /// The Windows version of a computer from its remote registry (CurrentVersion "6.1", or the
    /// major and minor numbers of Windows 10 and later).
    /// </summary>
    public static void GetOsVersionInfo(string host, out string osVersion, out string osMinor)
    {
        using (var hive = RegistryKey.OpenRemoteBaseKey(RegistryHive.LocalMachine, host))
        using (var key = hive.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion"))
        {
            object major = key?.GetValue("CurrentMajorVersionNumber");
            object minor = key?.GetValue("CurrentMinorVersionNumber");
            if (major != null)
            {
                osVersion = major.ToString();
                osMinor = (minor ?? 0).ToString();
                return;
            }

            string[] parts = (key?.GetValue("CurrentVersion") as string ?? "0.0").Split('.');
            osVersion = parts[0];
            osMinor = parts.Length > 1 ? parts[1] : "0";
        }
    }

    public static void ScanEsxi(IAsset asset, ICredential credential, out Exception exception)
    {
        exception = null;
        try
        {
            asset.Esxi = DiContainer.GetInstance<IEsxiManager>().Scan(credential.Username, credential.Password.SecureStringToString(), asset.IpAddress, ServiceStarter.ScanConfig.LocalIpAddresses);
        }
        catch (Exception ex)
        {
            exception = ex;
        }
    }

    public static void ScanVcenter(IAsset asset, ICredential credential, out Exception exception)
    {
        exception = null;
        try
        {
            asset.VCenter = DiContainer.GetInstance<IVCenterManager>().Scan(credential.Username, credential.Password.SecureStringToString(), asset.IpAddress);
        }
        catch (Exception ex)
        {
            exception = ex;
        }
    }

    /// <summary>
    /// Logs in over SSH with the asset's SSH credentials, the first that works, and reads the
    /// system's kind (Linux, macOS or another Unix), version, host name and file systems.
    /// </summary>
    public static void RunSsh(Asset asset, IDbConnection connection, ICredentialManager credentialManager)
    {
        var credentials = asset.Credentials.Get(CredentialFamily.SSH);
        foreach (ICredential credential in credentials)
        {
            using (var ssh = new SshHelper().CreateNewSsh())
            {
                try
                {
                    ssh.LogWriter = new RebexLogger(asset, LogSection.ssh);
                    ssh.Connect(asset.IpAddress, asset.SshPort);
                    string password = credential.Password.SecureStringToString();
                    if (credential.Type == CredentialType.SSHKey)
                    {
                        ssh.Login(credential.Username, new SshPrivateKey(Encoding.ASCII.GetBytes(credential.SSHKey.SecureStringToString()), password));
                    }
                    else
                    {
                        ssh.Login(credential.Username, password);
                    }
                }
                catch (Exception ex)
                {
                    Logging.LogSection(LogSection.ssh, LogLevel.Debug, asset, ex, "SSH login with " + credential.Username + " failed");
                    continue;
                }

                asset.LoginSucceeded = true;
                asset.Sudo = credential.GetSudo(credentials);
                credentialManager.SetCorrectCredentialForAssetUnique(asset.AssetUnique, CredentialFamily.SSH, credential.ID);
                string system = ssh.RunCommand("uname -s").Trim();
                asset.AssetType = system == "Linux" ? AssetTypes.Linux : system == "Darwin" ? AssetTypes.Mac : AssetTypes.Unix;
                asset.OSVersion = ssh.RunCommand("uname -sr").Trim();
                string hostname = ssh.RunCommand("hostname").Trim();
                if (!string.IsNullOrEmpty(hostname))
                {
                    asset.Hostname = hostname;
                }

                asset.HardDisks = new ArrayList(ParseDf(ssh.RunCommand("df -kP")).ToList());
                ssh.Disconnect();
                return;
            }
        }
    }

    private static IEnumerable<SSHHarddisk> ParseDf(string output)
    {
        foreach (string line in (output ?? string.Empty).Split('\n').Skip(1))
        {
            var f = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (f.Length < 6 || !long.TryParse(f[1], out long size))
            {
                continue;
            }

            long.TryParse(f[2], out long used);
            long.TryParse(f[3], out long available);
            int.TryParse(f[4].TrimEnd('%'), out int pct);
            yield return new SSHHarddisk { Filesystem = f[0], Size = size, Used = used, Available = available, UsePct = pct, MountedOn = string.Join(" ", f.Skip(5)) };
        }
    }
}

using System;
using System.Data;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security;
using PrineMex.BaseClasses;
using PrineMex.BL.Deployment;
using PrineMex.IBL;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Logging;

/// <summary>
/// The WMI connection attempts, name and route checks and the RPC fallback of the computer scan.
/// </summary>
internal sealed partial class ComputerScanner
{
    private const int RpcServerUnavailable = unchecked((int)0x800706BA);
    private const int AccessDenied = unchecked((int)0x80070005);

    /// <summary>
    /// Connects the asset's WMI scope (root\cimv2) on the target with the credential set on the
    /// asset's options; the scan server itself is reached without credentials, as WMI allows no
    /// others locally. Returns false when the credential is refused; rpcError tells that RPC
    /// (port 135) did not answer; refused that the attempt failed otherwise, which ends the check.
    /// </summary>
    private bool ConnectWmi(Asset asset, string target, string scanServer, out bool refused, out bool rpcError, IDbConnection connection, SecureString password)
    {
        refused = false;
        rpcError = false;
        asset.ScanDestination = target;
        try
        {
            bool local = string.Equals(target, scanServer, StringComparison.OrdinalIgnoreCase) || IsLocalAddress(target);
            ConnectionOptions options = local
                ? new ConnectionOptions { Impersonation = asset.Options.Impersonation, Authentication = asset.Options.Authentication, EnablePrivileges = asset.Options.EnablePrivileges }
                : asset.Options;
            asset.OmsWMI = new ManagementScope("\\\\" + target + "\\root\\cimv2", options);
            asset.OmsWMI.Connect();
            return true;
        }
        catch (UnauthorizedAccessException)
        {
            return false;
        }
        catch (COMException ex) when (ex.ErrorCode == RpcServerUnavailable)
        {
            rpcError = true;
            return true;
        }
        catch (COMException ex) when (ex.ErrorCode == AccessDenied)
        {
            return false;
        }
        catch (Exception ex)
        {
            Logging.LogSection(LogSection._43_ComputerScanningCheckWMISection, LogLevel._7_TraceAll, asset, ex, "Connecting to " + target + " failed");
            refused = true;
            return false;
        }
    }

    private static bool IsLocalAddress(string target)
    {
        return IPAddress.TryParse(target, out var address)
               && (IPAddress.IsLoopback(address) || Dns.GetHostAddresses(Dns.GetHostName()).Contains(address));
    }

    /// <summary>
    /// True when the host name resolves (among others) to the address.
    /// </summary>
    public bool NameResolvesToCorrectIP(string hostname, string ipaddress)
    {
        if (string.IsNullOrWhiteSpace(hostname) || string.IsNullOrWhiteSpace(ipaddress))
        {
            return false;
        }

        try
        {
            return Dns.GetHostAddresses(hostname).Any(a => a.ToString() == ipaddress.Trim());
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// For an asset found by the IP scan with port 135 open: tries the WMI credentials on its
    /// address and, with the first that the check function accepts, takes the computer's name and
    /// domain from Win32_ComputerSystem.
    /// </summary>
    public bool CheckWMIAccessIP(Asset asset, Func<Asset, bool> checkFunction)
    {
        try
        {
            foreach (ICredential credential in asset.Credentials.Get(CredentialFamily._1_Wmi))
            {
                UseCredential(asset, credential);
                if (!ConnectWmi(asset, asset.IpAddress, scanConfig.ThisServer, out bool refused, out bool rpcError, null, credential.Password))
                {
                    if (refused)
                    {
                        return false;
                    }

                    continue;
                }

                if (rpcError)
                {
                    return false;
                }

                if (!checkFunction(asset))
                {
                    continue;
                }

                using (var searcher = new ManagementObjectSearcher(asset.OmsWMI, new ObjectQuery("SELECT Name, Domain, PartOfDomain FROM Win32_ComputerSystem")))
                {
                    foreach (ManagementBaseObject computer in searcher.Get())
                    {
                        asset.AssetName = computer["Name"]?.ToString().Trim() ?? asset.AssetName;
                        if (Convert.ToBoolean(computer["PartOfDomain"] ?? false) && string.IsNullOrEmpty(asset.Domain))
                        {
                            asset.Domain = computer["Domain"]?.ToString().Split('.')[0].ToUpperInvariant() ?? string.Empty;
                        }
                    }
                }

                scanConfig.CredentialManager.SetCorrectCredentialForAssetUnique(asset.AssetUnique, CredentialFamily._1_Wmi, credential.ID);
                return true;
            }
        }
        catch (Exception ex)
        {
            Logging.Info(asset, ex, "Error checking WMI access on the IP address");
        }

        return false;
    }

    /// <summary>
    /// The deployment's access check: like CheckWMI it tries the WMI credentials on the asset's
    /// names and address, and it hands back the credential that worked. Failures are noted in the
    /// deployment log entry.
    /// </summary>
    public DeploymentAccess DeploymentCheckWMI(string wmisection, Asset asset, IDbConnection connection, Func<Asset, bool> checkFunction, DeploymentPackage package, DeploymentLogging deploymentLogging)
    {
        var access = new DeploymentAccess();
        var targets = new[] { asset.FQDN, asset.AssetName, asset.IpAddress }.Where(t => !string.IsNullOrWhiteSpace(t)).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
        foreach (ICredential credential in asset.Credentials.Get(CredentialFamily._1_Wmi))
        {
            UseCredential(asset, credential);
            foreach (string target in targets)
            {
                if (!ConnectWmi(asset, target, scanConfig.ThisServer, out bool refused, out bool rpcError, connection, credential.Password))
                {
                    if (refused)
                    {
                        deploymentLogging.Errormessage = "Cannot connect to " + target;
                        return access;
                    }

                    continue;
                }

                if (rpcError)
                {
                    deploymentLogging.Errormessage = "RPC server unavailable on " + target;
                    continue;
                }

                try
                {
                    if (!checkFunction(asset))
                    {
                        continue;
                    }
                }
                catch (Exception ex)
                {
                    deploymentLogging.Errormessage = ex.Message;
                    continue;
                }

                access.AccessOk = true;
                access.UserName = credential.Username;
                access.Password = credential.Password;
                return access;
            }
        }

        deploymentLogging.Errormessage = deploymentLogging.Errormessage ?? "No working WMI credential for " + string.Join(", ", targets);
        return access;
    }

    private static void UseCredential(Asset asset, ICredential credential)
    {
        asset.Options.Username = credential.Username;
        asset.Options.SecurePassword = credential.Password;
        asset.Login = credential.Username;
        asset.Password = credential.Password;
    }

    /// <summary>
    /// The next hop towards the destination from the machine's routing table, null when there is
    /// no route (or no Windows routing API).
    /// </summary>
    public IPAddress GetNextHop(IPAddress destination)
    {
        try
        {
            uint destinationNumber = BitConverter.ToUInt32(destination.GetAddressBytes(), 0);
            if (GetBestRoute(destinationNumber, 0, out IpForwardRow route) != 0)
            {
                return null;
            }

            return new IPAddress(route.dwForwardNextHop);
        }
        catch (Exception ex) when (ex is EntryPointNotFoundException || ex is DllNotFoundException)
        {
            return null;
        }
    }

    /// <summary>
    /// The scan server's own IPv4 address on the interface that reaches the remote address: the one
    /// whose subnet holds it, else the one holding the next hop towards it; null when none.
    /// </summary>
    public object GetClosestLocalIP(IPAddress remoteIP)
    {
        var addresses = NetworkInterface.GetAllNetworkInterfaces()
            .Where(n => n.OperationalStatus == OperationalStatus.Up)
            .SelectMany(n => n.GetIPProperties().UnicastAddresses)
            .Where(u => u.Address.AddressFamily == AddressFamily.InterNetwork && u.IPv4Mask != null)
            .ToList();
        foreach (IPAddress target in new[] { remoteIP, GetNextHop(remoteIP) }.Where(t => t != null))
        {
            var match = addresses.FirstOrDefault(u => SameSubnet(u.Address, target, u.IPv4Mask));
            if (match != null)
            {
                return match.Address;
            }
        }

        return null;
    }

    private static bool SameSubnet(IPAddress a, IPAddress b, IPAddress mask)
    {
        var x = a.GetAddressBytes();
        var y = b.GetAddressBytes();
        var m = mask.GetAddressBytes();
        return x.Length == y.Length && y.Length == m.Length && Enumerable.Range(0, x.Length).All(i => (x[i] & m[i]) == (y[i] & m[i]));
    }

    /// <summary>
    /// Hands an asset whose RPC did not answer to the fallback scan: it is put on the fallback
    /// list under the target that answered, once.
    /// </summary>
    private void DoFallback(Asset asset, string target)
    {
        lock (lsFallBackList.LockLsFallBackList)
        {
            if (!lsFallBackList.LsFallBackProcessList.ContainsKey(target))
            {
                lsFallBackList.LsFallBackProcessList.Add(target, new FallBackClass(dateTimeService.GetDatabaseDateTime(), asset, false));
            }
        }
    }
}

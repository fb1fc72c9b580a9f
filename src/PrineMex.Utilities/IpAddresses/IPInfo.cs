using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;

namespace PrineMex.Utilities.IpAddresses
{
    /// <summary>
    /// One entry of the scan server's ARP table: an IP address, the MAC address it answered with
    /// and, where the table names one, the host name.
    /// </summary>
    public class IPInfo
    {
        /// <summary>
        /// Windows: "  192.168.1.1   00-11-22-33-44-55   dynamic"; Linux: "host (192.168.1.1) at
        /// 00:11:22:33:44:55 [ether] on eth0".
        /// </summary>
        private static readonly Regex WindowsEntry = new Regex(@"^\s*(?<ip>\d{1,3}(\.\d{1,3}){3})\s+(?<mac>([0-9a-fA-F]{2}[-:]){5}[0-9a-fA-F]{2})\s", RegexOptions.Compiled);
        private static readonly Regex UnixEntry = new Regex(@"^(?<host>\S+)\s+\((?<ip>\d{1,3}(\.\d{1,3}){3})\)\s+at\s+(?<mac>([0-9a-fA-F]{1,2}:){5}[0-9a-fA-F]{1,2})", RegexOptions.Compiled);

        public string IpAddress { get; set; }

        /// <summary>
        /// Upper case, colon separated (00:11:22:33:44:55).
        /// </summary>
        public string MacAddress { get; set; }

        public string HostName { get; set; }

        /// <summary>
        /// The output of "arp -a" on the scan server; empty when the command cannot be run.
        /// </summary>
        public static string GetARPResult()
        {
            try
            {
                using (var process = Process.Start(new ProcessStartInfo("arp", "-a")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    CreateNoWindow = true
                }))
                {
                    var output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    return output;
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// The ARP table of the scan server.
        /// </summary>
        public static List<IPInfo> GetIpInfo()
        {
            return Parse(GetARPResult());
        }

        /// <summary>
        /// The entry with the MAC address (compared without regard to case or separator), or null.
        /// </summary>
        public static IPInfo GetIpInfo(List<IPInfo> ipInfos, string macAddress)
        {
            var mac = NormalizeMac(macAddress);
            return ipInfos?.FirstOrDefault(i => i.MacAddress == mac);
        }

        public static List<IPInfo> Parse(string arpOutput)
        {
            var result = new List<IPInfo>();
            foreach (var line in (arpOutput ?? string.Empty).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var match = WindowsEntry.Match(line);
                if (!match.Success)
                {
                    match = UnixEntry.Match(line);
                }

                if (match.Success)
                {
                    var host = match.Groups["host"].Value;
                    result.Add(new IPInfo
                    {
                        IpAddress = match.Groups["ip"].Value,
                        MacAddress = NormalizeMac(match.Groups["mac"].Value),
                        HostName = string.IsNullOrEmpty(host) || host == "?" ? null : host
                    });
                }
            }

            return result;
        }

        private static string NormalizeMac(string macAddress)
        {
            if (string.IsNullOrWhiteSpace(macAddress))
            {
                return null;
            }

            var parts = macAddress.Trim().Split('-', ':');
            return string.Join(":", parts.Select(p => p.PadLeft(2, '0').ToUpperInvariant()));
        }
    }
}

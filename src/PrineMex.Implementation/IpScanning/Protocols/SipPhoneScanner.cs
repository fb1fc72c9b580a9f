using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using PrineMex.BL;
using PrineMex.Utilities;
using PrineMex.Utilities.Logging;
using Asset = Ralvorix.Scanning.IAsset;

namespace PrineMex.IpScanning.Protocols
{
    /// <summary>
    /// Recognizes a SIP phone: it answers a SIP OPTIONS request on its SIP port; the User-Agent or
    /// Server header of the answer gives its model.
    /// </summary>
    public static class SipPhoneScanner
    {
        public static bool DetectSipDevice(Asset asset, IScanConfig scanConfig, IDateTimeService dateTimeService, List<string> certificateIssuers, List<string> wwwAuthenticate)
        {
            try
            {
                string local = LocalAddressFor(asset.IpAddress);
                string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
                string callId = Guid.NewGuid().ToString("N");
                string request =
                    "OPTIONS sip:" + asset.IpAddress + ":" + asset.SipPort + " SIP/2.0\r\n" +
                    "Via: SIP/2.0/UDP " + local + ";branch=z9hG4bK" + tag + ";rport\r\n" +
                    "Max-Forwards: 70\r\n" +
                    "From: <sip:scan@" + local + ">;tag=" + tag + "\r\n" +
                    "To: <sip:" + asset.IpAddress + ">\r\n" +
                    "Call-ID: " + callId + "@" + local + "\r\n" +
                    "CSeq: 1 OPTIONS\r\n" +
                    "Accept: application/sdp\r\n" +
                    "Content-Length: 0\r\n\r\n";
                using (var udp = new UdpClient(AddressFamily.InterNetwork))
                {
                    udp.Client.ReceiveTimeout = 2000;
                    var bytes = Encoding.ASCII.GetBytes(request);
                    udp.Send(bytes, bytes.Length, asset.IpAddress, asset.SipPort);
                    var remote = new IPEndPoint(IPAddress.Any, 0);
                    string answer = Encoding.UTF8.GetString(udp.Receive(ref remote));
                    if (!answer.StartsWith("SIP/2.0", StringComparison.OrdinalIgnoreCase))
                    {
                        return false;
                    }

                    string agent = answer.Split(new[] { "\r\n" }, StringSplitOptions.None)
                        .Select(l => l.Split(new[] { ':' }, 2))
                        .Where(p => p.Length == 2 && (p[0].Trim().Equals("User-Agent", StringComparison.OrdinalIgnoreCase) || p[0].Trim().Equals("Server", StringComparison.OrdinalIgnoreCase)))
                        .Select(p => p[1].Trim())
                        .FirstOrDefault();
                    if (!string.IsNullOrWhiteSpace(agent) && string.IsNullOrWhiteSpace(asset.Model))
                    {
                        asset.Model = agent;
                    }

                    return true;
                }
            }
            catch (Exception ex)
            {
                Logging.LogSection(LogSection.ipScan, LogLevel.Debug, asset, ex, "No SIP answer");
                return false;
            }
        }

        private static string LocalAddressFor(string remote)
        {
            using (var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                socket.Connect(remote, 5060);
                return ((IPEndPoint)socket.LocalEndPoint).Address.ToString();
            }
        }
    }
}

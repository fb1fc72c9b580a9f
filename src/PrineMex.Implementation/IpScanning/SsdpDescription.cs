using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml.Linq;
using PrineMex.Utilities.IpScanning;

namespace PrineMex.IpScanning
{
    /// <summary>
    /// The SSDP (UPnP discovery) messages: an M-SEARCH to a device or to the multicast group, and
    /// the device description its answer points to.
    /// </summary>
    public static class SsdpDescription
    {
        public static readonly IPEndPoint MulticastEndPoint = new IPEndPoint(IPAddress.Parse("239.255.255.250"), 1900);

        public static byte[] SearchRequest(int waitSeconds)
        {
            return Encoding.ASCII.GetBytes("M-SEARCH * HTTP/1.1\r\nHOST: 239.255.255.250:1900\r\nMAN: \"ssdp:discover\"\r\nMX: " + waitSeconds + "\r\nST: ssdp:all\r\n\r\n");
        }

        /// <summary>
        /// Sends the search to the end point and collects the answers until the wait has passed,
        /// one device per address (with its description read).
        /// </summary>
        public static List<SsdpDevice> Search(IPEndPoint target, int waitSeconds)
        {
            var devices = new Dictionary<string, SsdpDevice>();
            using (var udp = new UdpClient(new IPEndPoint(IPAddress.Any, 0)))
            {
                var request = SearchRequest(Math.Max(1, Math.Min(waitSeconds, 5)));
                udp.Send(request, request.Length, target);
                DateTime until = DateTime.UtcNow.AddSeconds(waitSeconds);
                while (DateTime.UtcNow < until)
                {
                    // Waits for an answer no longer than the search lasts (a blocking receive's timeout restarts
                    // under Mono whenever the call is interrupted, so it may never end); closing the client ends
                    // a receive still pending.
                    var receive = udp.ReceiveAsync();
                    TimeSpan left = until - DateTime.UtcNow;
                    try
                    {
                        if (left <= TimeSpan.Zero || !receive.Wait(left))
                        {
                            break;
                        }
                    }
                    catch (AggregateException)
                    {
                        break;
                    }

                    var remote = receive.Result.RemoteEndPoint;
                    byte[] answer = receive.Result.Buffer;
                    string ip = remote.Address.ToString();
                    if (devices.ContainsKey(ip))
                    {
                        continue;
                    }

                    var headers = ParseHeaders(Encoding.ASCII.GetString(answer));
                    if (headers.TryGetValue("location", out string location))
                    {
                        var device = new SsdpDevice { IpAddress = ip, Location = location, Server = headers.TryGetValue("server", out string server) ? server : null };
                        ReadDescription(device);
                        devices[ip] = device;
                    }
                }
            }

            return devices.Values.ToList();
        }

        private static Dictionary<string, string> ParseHeaders(string message)
        {
            var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string line in message.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries).Skip(1))
            {
                int colon = line.IndexOf(':');
                if (colon > 0)
                {
                    headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                }
            }

            return headers;
        }

        /// <summary>
        /// Fills the device's type, names and services from its description XML; a description
        /// that cannot be read leaves them empty.
        /// </summary>
        public static void ReadDescription(SsdpDevice device)
        {
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(device.Location);
                request.Timeout = 3000;
                request.ReadWriteTimeout = 3000;
                using (var response = request.GetResponse())
                {
                    var root = XDocument.Load(response.GetResponseStream()).Root;
                    var deviceElement = root?.Descendants().FirstOrDefault(e => e.Name.LocalName == "device");
                    if (deviceElement == null)
                    {
                        return;
                    }

                    string Value(string name) => deviceElement.Elements().FirstOrDefault(e => e.Name.LocalName == name)?.Value.Trim();
                    device.DeviceType = Value("deviceType");
                    device.FriendlyName = Value("friendlyName");
                    device.Manufacturer = Value("manufacturer");
                    device.ModelName = Value("modelName");
                    device.ServiceTypes = deviceElement.Descendants().Where(e => e.Name.LocalName == "serviceType").Select(e => e.Value.Trim()).Distinct().ToList();
                }
            }
            catch (Exception)
            {
                // No description: the device is known by its answer only.
            }
        }
    }
}

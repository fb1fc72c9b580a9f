using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace PrineMex.Utilities.IpScanning
{
    /// <summary>
    /// Probes the TCP and UDP ports of one device, each with the timeout given, and remembers what
    /// it found so each port is probed once.
    /// </summary>
    public class PortScanner : IPortScanner
    {
        private readonly string _ipAddress;
        private readonly TimeSpan _timeout;
        private readonly Dictionary<int, bool> _tcp = new Dictionary<int, bool>();

        /// <param name="timeoutSeconds">Seconds to wait for a port to answer (at least one).</param>
        public PortScanner(string ipAddress, int timeoutSeconds)
        {
            _ipAddress = ipAddress;
            _timeout = TimeSpan.FromSeconds(Math.Max(1, timeoutSeconds));
        }

        public void ScanOpenPortTCP(params int[] ports)
        {
            var pending = ports.Where(p => p > 0).Distinct().Where(p => { lock (_tcp) return !_tcp.ContainsKey(p); }).ToList();
            var results = pending.Select(p => Task.Run(() => new KeyValuePair<int, bool>(p, Connect(p)))).ToArray();
            Task.WaitAll(results);
            lock (_tcp)
            {
                foreach (var result in results)
                {
                    _tcp[result.Result.Key] = result.Result.Value;
                }
            }
        }

        public bool CheckOpenPortTcp(int port)
        {
            lock (_tcp)
            {
                if (_tcp.TryGetValue(port, out bool open))
                {
                    return open;
                }
            }

            ScanOpenPortTCP(port);
            lock (_tcp)
            {
                return _tcp[port];
            }
        }

        /// <summary>
        /// Sends an empty datagram; the port counts as open when something answers, closed when
        /// the device reports it unreachable or nothing comes after the retries.
        /// </summary>
        public bool CheckOpenPortUdp(int port, int retries)
        {
            for (int attempt = 0; attempt <= retries; attempt++)
            {
                try
                {
                    using (var udp = new UdpClient(AddressFamily.InterNetwork))
                    {
                        udp.Client.ReceiveTimeout = (int)_timeout.TotalMilliseconds;
                        udp.Connect(_ipAddress, port);
                        udp.Send(new byte[1], 1);
                        var remote = new IPEndPoint(IPAddress.Any, 0);
                        udp.Receive(ref remote);
                        return true;
                    }
                }
                catch (SocketException ex) when (ex.SocketErrorCode == SocketError.ConnectionReset)
                {
                    return false;
                }
                catch (SocketException)
                {
                }
            }

            return false;
        }

        public List<int> GetCheckedOpenPorts()
        {
            lock (_tcp)
            {
                return _tcp.Where(p => p.Value).Select(p => p.Key).OrderBy(p => p).ToList();
            }
        }

        public string GetPortHeader(string ipAddress, int port, string currentHeader)
        {
            try
            {
                using (var client = new TcpClient())
                {
                    if (!client.ConnectAsync(ipAddress, port).Wait(_timeout))
                    {
                        return currentHeader;
                    }

                    var stream = client.GetStream();
                    stream.ReadTimeout = (int)_timeout.TotalMilliseconds;
                    var buffer = new byte[1024];
                    int read = stream.Read(buffer, 0, buffer.Length);
                    string header = Encoding.ASCII.GetString(buffer, 0, read).Trim('\0', ' ', '\r', '\n');
                    return string.IsNullOrEmpty(header) ? currentHeader : header;
                }
            }
            catch (Exception)
            {
                return currentHeader;
            }
        }

        private bool Connect(int port)
        {
            try
            {
                using (var client = new TcpClient())
                {
                    return client.ConnectAsync(_ipAddress, port).Wait(_timeout) && client.Connected;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}

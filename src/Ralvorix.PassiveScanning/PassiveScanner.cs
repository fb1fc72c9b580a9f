/*
 * Discovers network devices passively by capturing packets on the local pcap adapters and
 * recording what each sender reveals (MAC, IPv4/IPv6 address, protocols, DHCP, SMB and HTTP
 * fingerprints) into a dictionary the caller passes in. Listen selects and orders the adapters and
 * logs their addresses, which also become the set of local identities to ignore. It then starts
 * filtered promiscuous capture on each adapter and sweeps the local three-octet prefixes. Each
 * captured packet goes from PacketHandler through protocol dispatch into a CapturedPacketInfo
 * value, then to PrintInformationFromList, which adds or updates a CaptureDetails entry under
 * _syncRoot and raises NewDeviceFound for unseen MACs. StopListening empties the state and closes
 * the adapters.
 */
using Ralvorix.PassiveScanning.Domain;
using Ralvorix.PassiveScanning.Tools;
using PrineMex.Utilities;
using PrineMex.Utilities.FeatureToggling;
using Newtonsoft.Json;
using PacketDotNet;
using PacketDotNet.Utils;
using SharpPcap;
using SharpPcap.LibPcap;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Text;
using System.Text.RegularExpressions;

namespace Ralvorix.PassiveScanning
{
    /// <summary>
    /// Packet callbacks arrive from the capture library on its own threads, so every read and write
    /// of DevicesByMac happens inside a lock on _syncRoot; the two text logs are also written
    /// outside that lock.
    /// </summary>
    public class PassiveScanner : IPassiveScanner
    {
        /// <summary>
        /// Sentinel compared case-sensitively against a captured source address to reject it. The
        /// ping code separately tests for the lower-case "n/a".
        /// </summary>
        private const string NotAvailable = "N/A";
        /// <summary>
        /// Entries are keyed by MAC text with colons and hyphens removed and letters upper-cased.
        /// The dictionary object belongs to the caller of Listen and is cleared in place by
        /// StopListening.
        /// </summary>
        private Dictionary<string, CaptureDetails> _devicesByMac;
        /// <summary>
        /// Stamped onto every new CaptureDetails so records show which machine observed them.
        /// </summary>
        private readonly string _passiveScannerName = Environment.MachineName;
        /// <summary>
        /// Holds both the local adapters' IP strings and their lower-case MAC strings, each with
        /// the value "*". The case-insensitive comparer lets the upper-cased packet MACs still
        /// match the lower-case keys stored here.
        /// </summary>
        private Dictionary<string, string> _myIpAddresses = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
        /// <summary>
        /// Filled from Network.GetLocalIPAddresses at the end of Listen; UpdateNewDevice skips
        /// packets whose source address is a key here.
        /// </summary>
        private Dictionary<string, string> _localAdapterIps = new Dictionary<string, string>();
        /// <summary>
        /// Backing delegate for NewDeviceFound, changed only through the lock-free add/remove
        /// accessors and invoked from AddDetailsDevice.
        /// </summary>
        private EventHandler<NewDeviceEventArgs> _deviceFoundEvent;
        /// <summary>
        /// Keys are three-octet IPv4 prefixes such as "192.168.1." built by GetSubnetAddress; this
        /// dictionary is handed to Pinger.Sweep.
        /// </summary>
        private Dictionary<string, string> _localAdapterIpAddresses = new Dictionary<string, string>();
        /// <summary>
        /// Per-packet activity lines and caught exception texts, capped by
        /// AddNewNetworkDescription.
        /// </summary>
        private List<EntryTextColor> _txtDescriptions = new List<EntryTextColor>();
        /// <summary>
        /// Adapter setup and troubleshooting lines, exposed through NetworkMessages and capped by
        /// AddNewNetworkMessage.
        /// </summary>
        private List<EntryTextColor> _txtMessages = new List<EntryTextColor>();
        /// <summary>
        /// Minimum age, in minutes, a device's last reverse-DNS lookup must reach before
        /// UpdateIpAddressAndIpDns looks it up again.
        /// </summary>
        private int _dnsRefreshIntervalInMinutes;
        private readonly IDateTimeService _dateTimeService;
        private readonly IManufactorProvider _manufacturerProvider;
        /// <summary>
        /// Set by LoadListeningDevices and read by GetOperationalDevices, so that method only works
        /// after LoadListeningDevices has assigned it.
        /// </summary>
        private LibPcapLiveDeviceList _devices;
        private readonly object _syncRoot = new object();
        /// <summary>
        /// HTTP Server header values matching any of these are not stored. Each pattern first
        /// rejects, via a negative lookahead, any text containing the excluded phrase. Inline (?i)
        /// groups make the later words match in any case.
        /// </summary>
        private static readonly List<Regex> _forbiddenHttpMessageRegex =
            new List<Regex>
            {
                new Regex(@"^(?!.*(?i)OneDrive\sMiniLogController).*?(?i)miniwebserver.*?"
                            , RegexOptions.Compiled),
                new Regex(@"^(?!.*(?i)OneDrive\sMiniLogController).*?(?i)server.*?(?i)nanosoft.*?"                            
                            , RegexOptions.Compiled),
                new Regex(@"^(?!.*(?i)OneDrive\sMiniLogController).*?(?i)HttpStatusCode.*?(?i)MethodNotAllowed.*?"
                            , RegexOptions.Compiled)
            };
        /// <summary>
        /// The setter is private; the dictionary is replaced only by InitializeParameters.
        /// </summary>
        public Dictionary<string, CaptureDetails> DevicesByMac
        {
            get => _devicesByMac;
            private set => _devicesByMac = value;
        }

        /// <summary>
        /// Both dependencies are required; a null argument throws ArgumentNullException before any
        /// state is used.
        /// </summary>
        public PassiveScanner(IManufactorProvider manufactorProvider, IDateTimeService dateTimeService)
        {
            _manufacturerProvider = manufactorProvider ?? throw new ArgumentNullException(nameof(manufactorProvider));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }

        /// <summary>
        /// Returns a fresh list of just the message texts, so callers get a snapshot and cannot
        /// change the internal log.
        /// </summary>
        public List<string> NetworkMessages => _txtMessages.Select(x => x.Text).ToList();

        /// <summary>
        /// The accessors update the handler chain without a lock. Each reads the current delegate,
        /// builds the combined or reduced chain, and publishes it with CompareExchange only if the
        /// field still holds what was read. Otherwise it loops with the newer value, so concurrent
        /// subscriptions are never lost.
        /// </summary>
        public event EventHandler<NewDeviceEventArgs> NewDeviceFound
        {
            add
            {
                EventHandler<NewDeviceEventArgs> handler = _deviceFoundEvent;
                EventHandler<NewDeviceEventArgs> comparand;
                do
                {
                    comparand = handler;
                    handler = Interlocked.CompareExchange(
                        ref _deviceFoundEvent, (EventHandler<NewDeviceEventArgs>)Delegate.Combine(comparand, value), comparand);
                }
                while ((object)handler != comparand);
            }

            remove
            {
                EventHandler<NewDeviceEventArgs> handler = _deviceFoundEvent;
                EventHandler<NewDeviceEventArgs> comparand;
                do
                {
                    comparand = handler;
                    handler = Interlocked.CompareExchange(
                        ref _deviceFoundEvent, (EventHandler<NewDeviceEventArgs>)Delegate.Remove(comparand, value), comparand);
                }
                while ((object)handler != comparand);
            }
        }

        /// <summary>
        /// The order matters: parameters are set first so packets arriving once capture starts
        /// already have a target dictionary and DNS interval. Listen does not clear previous state,
        /// so repeated calls without StopListening accumulate addresses and log lines.
        /// </summary>
        public void Listen(Dictionary<string, CaptureDetails> existingAssetsByMac, int dnsRefreshIntervalInMinutes, List<string> networkInterfaces)
        {
            InitializeParameters(existingAssetsByMac, dnsRefreshIntervalInMinutes);
            try
            {
                // Any failure while opening or configuring adapters is written to the description
                // log rather than thrown, and Listen still finishes the remaining steps.
                LoadListeningDevices(networkInterfaces);
            }
            catch (Exception ex)
            {
                AddNewNetworkDescription(ex.Message + Environment.NewLine + ex.StackTrace, Color.Red);
            }

            AddCaptureStatusMessages();
            // Read after capture has started; until this assignment the dictionary is empty or
            // from a previous session.
            _localAdapterIps = Network.GetLocalIPAddresses();
            // Uses the prefixes that PrintDeviceInformation collected while listing adapters; it
            // stays empty if no adapter was selected.
            Pinger.Sweep(_localAdapterIpAddresses);
        }

        /// <summary>
        /// State is cleared before the adapters are closed, and each close detaches PacketHandler.
        /// Setting _devices to null makes a later Listen fetch the device list again.
        /// </summary>
        public void StopListening()
        {
            ClearResources();
            if (_devices != null)
            {
                foreach (var device in _devices.Where(x => x != null))
                {
                    CloseDevice(device);
                }
            }
            _devices = null;

        }

        #region private methods

        private void AddCaptureStatusMessages()
        {
            AddNewNetworkDescription(@"Looking for networking information.", Color.Blue);
            AddNewNetworkDescription(string.Empty, null);
        }

        /// <summary>
        /// Unsubscribing before Close stops further callbacks into this instance. Any exception
        /// from either step is swallowed so one failing adapter does not keep the others open.
        /// </summary>
        private void CloseDevice(LibPcapLiveDevice device)
        {
            try
            {
                device.OnPacketArrival -= PacketHandler;
                device.Close();
            }
            catch { }
        }

        /// <summary>
        /// Taken under the same lock as packet processing so no capture thread sees half-cleared
        /// state. DevicesByMac is cleared in place, which also empties the caller's dictionary,
        /// while every other collection is replaced with a new empty instance.
        /// </summary>
        private void ClearResources()
        {
            lock (_syncRoot)
            {
                DevicesByMac?.Clear();
                _localAdapterIps = new Dictionary<string, string>();
                _localAdapterIpAddresses = new Dictionary<string, string>();
                _myIpAddresses = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
                _txtMessages = new List<EntryTextColor>();
                _txtDescriptions = new List<EntryTextColor>();
            }
        }

        /// <summary>
        /// Stores the caller's dictionary by reference; later packets add to and modify that same
        /// object.
        /// </summary>
        private void InitializeParameters(Dictionary<string, CaptureDetails> existingAssetsByMac, int dnsRefreshIntervalInMinutes)
        {
            _dnsRefreshIntervalInMinutes = dnsRefreshIntervalInMinutes;
            DevicesByMac = existingAssetsByMac;
        }

        /// <summary>
        /// Runs only when the capture library reports no adapters at all, and writes installation
        /// and configuration hints to the message log.
        /// </summary>
        private void GetMyInformation()
        {
            AddNewNetworkMessage(@"We have no devices which we can use to listen to.", Color.Red);
            AddNewNetworkMessage(@"Usually running on Windows requires you to install ""winpcap"" or ""npcap"" ", Color.Red);
            AddNewNetworkMessage(@"Although installing the Wireshark application should also take care of this.", Color.Red);
            AddNewNetworkMessage(@"You should review the exclusions in the configuration (app.config) for the Ralvorix.AgentlessScanning application.", Color.Red);
        }

        /// <summary>
        /// With an empty interface list every adapter is kept. Otherwise an adapter is kept when
        /// the lower-cased list contains its first IPv4 address, or its lower-case MAC text when it
        /// has no IPv4 address.
        /// </summary>
        private IEnumerable<LibPcapLiveDevice> GetOperationalDevices(ICollection<string> networkInterfaces)
        {
            
            var devices = _devices.Where(device => networkInterfaces.Count <= 0 ||
                                                                                     networkInterfaces.Select(x => x.ToLowerInvariant())
                                                                                                      .Contains(device.Interface.Addresses.Where(x => x.Addr.ipAddress.AddressFamily == AddressFamily.InterNetwork).Select(x => x.Addr.ipAddress.ToString()).FirstOrDefault() ?? device.Interface.MacAddress.ToString().ToLowerInvariant()))
                                          ;
            var ignoredIpPattern = new Regex(@"^(?:0\.0\.0\.0|255\.255\.255\.255)$");

            var orderedByIpAvailability = devices
                       .OrderBy(x => x.Interface?.GatewayAddresses?.Any() ?? false)
                       .ThenBy(device => device.Interface.Addresses.Any(a =>
                                                !(a.Addr.ipAddress.AddressFamily == AddressFamily.InterNetwork && ignoredIpPattern.IsMatch(a.Addr.ipAddress.ToString()))))
                       .ThenBy(x => x.Interface.FriendlyName);

            return orderedByIpAvailability;
        }

        /// <summary>
        /// Only IPv4 addresses contribute a sweep prefix; every address passed in is recorded as a
        /// local identity.
        /// </summary>
        private void GetLocalIpAddresses(PcapAddress address)
        {
            var ipAddress = address.Addr.ipAddress.ToString();
            if (address.Addr.ipAddress.AddressFamily == AddressFamily.InterNetwork)
            {
                var subNetAddress = GetSubnetAddress(ipAddress);
                AddLocalIpAddress(subNetAddress);
            }
            AddLocalAdapterIpAddres(ipAddress, address);
        }

        private void AddLocalIpAddress(string ipAddress)
        {
            if (!_localAdapterIpAddresses.ContainsKey(ipAddress))
            {
                _localAdapterIpAddresses.Add(ipAddress, string.Empty);
            }
        }

        private static string GetSubnetAddress(string ipAddress)
        {
            var segments = ipAddress.Split('.');
            return $"{segments[0]}.{segments[1]}.{segments[2]}.";
        }

        /// <summary>
        /// Lower-cases the address before storing it, and logs it only the first time, so an
        /// address shared by adapters is listed once.
        /// </summary>
        private void AddLocalAdapterIpAddres(string ipAddress, PcapAddress address)
        {
            ipAddress = ipAddress.ToLowerInvariant();
            if (!_myIpAddresses.ContainsKey(ipAddress))
            {
                _myIpAddresses.Add(ipAddress, "*");
                AddNewNetworkMessage($"IP Address: { address.Addr.ipAddress}", Color.Blue);
            }
        }

        /// <summary>
        /// Unlike the other overload it neither lower-cases nor logs; the caller passes the MAC
        /// already lower-cased.
        /// </summary>
        private void AddLocalAdapterIpAddres(string ipAddress)
        {
            if (!_myIpAddresses.ContainsKey(ipAddress))
            {
                _myIpAddresses.Add(ipAddress, "*");
            }
        }

        /// <summary>
        /// Besides logging, this registers the adapter's IPv4 addresses and MAC as local
        /// identities. AddPackageDetailsToList later uses these to drop the machine's own traffic.
        /// </summary>
        private void PrintDeviceInformation(LibPcapLiveDevice device)
        {
            AddNewNetworkMessage($"Friendly Name: { device.Description}", Color.Blue);
            AddNewNetworkMessage($"Mac: { device.Interface.MacAddress}", Color.Blue);
            foreach (var address in device.Interface.Addresses.Where(x => x.Addr.ipAddress.AddressFamily == AddressFamily.InterNetwork))
            {
                GetLocalIpAddresses(address);
            }
            AddLocalAdapterIpAddres(device.Interface.MacAddress.ToString().ToLowerInvariant());
            AddNewNetworkMessage(string.Empty, Color.Blue);
        }

        /// <summary>
        /// All adapters are described first so that the troubleshooting list printed next includes
        /// every local address before capture begins.
        /// </summary>
        private void CreateListeningDevices(List<string> networkInterfaces)
        {
            var devices = GetOperationalDevices(networkInterfaces).ToList();

            foreach (var device in devices)
            {
                PrintDeviceInformation(device);
            }
            PrintTroubleShootingInformation();

            foreach (var device in devices)
            {
                StartListening(device);
            }
        }

        /// <summary>
        /// The handler is attached before StartCapture so no captured packet goes unhandled. The
        /// adapter opens in promiscuous mode with a 1000 ms read timeout. The filter admits all
        /// TCP, ARP and ICMP, plus UDP only on ports 67, 68, 69, 546 and 547.
        /// </summary>
        private void StartListening(LibPcapLiveDevice device)
        {
            device.OnPacketArrival += new PacketArrivalEventHandler(PacketHandler);
            device.Open(DeviceModes.Promiscuous, 1000);
            device.Filter = @"tcp or arp or udp port (68 or 69 or 67 or 546 or 547) or icmp";
            device.StartCapture();
        }

        /// <summary>
        /// Each line reads "* --&gt; address-or-MAC", since every value stored in _myIpAddresses is
        /// "*".
        /// </summary>
        private void PrintTroubleShootingInformation()
        {
            AddNewNetworkMessage(@"------------------------------------------------------------", Color.Red);
            AddNewNetworkMessage(@"If no devices are suddenly shown you should review the following list:", Color.Red);
            foreach (var description in _myIpAddresses)
            {
                AddNewNetworkMessage($@"{description.Value} --> {description.Key}", Color.Red);
            }
            AddNewNetworkMessage(string.Empty, Color.Red);
        }

        /// <summary>
        /// Uses the library's shared device list instance. When it is empty, only guidance messages
        /// are written and no capture starts.
        /// </summary>
        private void LoadListeningDevices(List<string> networkInterfaces)
        {
            _devices = LibPcapLiveDeviceList.Instance;
            if (!_devices.Any())
            {
                GetMyInformation();
                return;
            }

            CreateListeningDevices(networkInterfaces);
        }

        /// <summary>
        /// Marks the capture thread as background so it does not keep the process alive on
        /// shutdown. Any exception while handling one packet is logged to the descriptions and does
        /// not stop capture.
        /// </summary>
        private void PacketHandler(object sender, PacketCapture e)
        {
            Thread.CurrentThread.IsBackground = true;

            try
            {
                var device = (LibPcapLiveDevice)sender;
                if (device != null)
                {
                    ProcessPacket(device, e.GetPacket());
                }
            }
            catch (Exception ex)
            {
                AddNewNetworkDescription(ex.Message + Environment.NewLine + ex.StackTrace, Color.Red);
            }
        }

        /// <summary>
        /// The gateway and first IPv4 address are read from the receiving adapter for every packet
        /// and stored as GatewayAddress and SubnetAddress. Packets without an inner layer after
        /// parsing are dropped.
        /// </summary>
        private void ProcessPacket(LibPcapLiveDevice device, RawCapture rawPacket)
        {
            var gateway = device?.Interface?.GatewayAddresses?.FirstOrDefault()?.ToString();
            var ip = device?.Interface?.Addresses
                .Where(a => a.Addr.ipAddress.AddressFamily == AddressFamily.InterNetwork)
                .Select(a => a.Addr.ipAddress.ToString())
                .FirstOrDefault();

            Packet packet = Packet.ParsePacket(rawPacket.LinkLayerType, rawPacket.Data);

            if (packet?.PayloadPacket == null)
                return;

            var defaults = new CapturedPacketInfo
            {
                GatewayAddress = gateway,
                SubnetAddress = ip
            };

            GetPackageDetails(packet, defaults);
        }

        /// <summary>
        /// ARP packets report the sender's hardware and protocol addresses, which are recorded as
        /// the device. Missing parts become empty strings, and an empty MAC is later rejected by
        /// AddPackageDetailsToList.
        /// </summary>
        private void GetArpPackageDetails(Packet packet, CapturedPacketInfo defaults)
        {
            var arpDetails = packet.Extract<ArpPacket>();
            var ip = arpDetails?.SenderProtocolAddress?.ToString() ?? string.Empty;
            var mac = arpDetails?.SenderHardwareAddress?.ToString() ?? string.Empty;
            defaults.SourceMac = mac;
            defaults.SourceAddress = ip;
            defaults.SourceIpV6 = string.Empty;
            defaults.Protocol = CaptureProtocol.Arp;
            defaults.ProtocolLabel = "arpv4";

            AddPackageDetailsToList(defaults);
        }

        /// <summary>
        /// With the extended fingerprint toggle on, port 445 traffic is read as SMB. In both
        /// directions the data is attributed to the non-445 endpoint: the source when the
        /// destination is 445, the destination when the source is 445. If SMB parsing yields
        /// nothing on port 445, nothing is recorded and the HTTP check is not tried. Other ports,
        /// or all ports with the toggle off, are only checked for an HTTP response.
        /// </summary>
        private void GetTcpPackageDetails(EthernetPacket ethernetPacket, TcpPacket tcpPacket, CapturedPacketInfo defaults)
        {
            // The IP layer is the TCP packet's parent; it is null when the parent is not an IP
            // packet, which makes IsHttpWebServerHeaderPossiblyPresent return false.
            var ipPackage = tcpPacket.ParentPacket as IPPacket;

            if (FeatureTogglesProvider.IsDeviceRecognitionExtendedFingerPrintEnabled)
            {
                if (tcpPacket.DestinationPort == 445)
                {
                    var smbData = SmbParser.Parse(tcpPacket);
                    if (smbData != null)
                    {
                        defaults.SourceMac = ethernetPacket.SourceHardwareAddress.ToString();
                        defaults.SourceAddress = ipPackage?.SourceAddress.ToString();
                        defaults.Protocol = CaptureProtocol.Smb;
                        defaults.SmbInfo = smbData;

                        AddPackageDetailsToList(defaults);
                        return;
                    }
                }
                else if (tcpPacket.SourcePort == 445)
                {
                    var smbData = SmbParser.Parse(tcpPacket);
                    if (smbData != null)
                    {
                        defaults.SourceMac = ethernetPacket.DestinationHardwareAddress.ToString();
                        defaults.SourceAddress = ipPackage?.DestinationAddress.ToString();
                        defaults.Protocol = CaptureProtocol.Smb;
                        defaults.SmbInfo = smbData;

                        AddPackageDetailsToList(defaults);
                        return;
                    }
                }
                else
                {
                    // A payload starting with "HTTP" is a response, so the sender recorded here is
                    // the web server.
                    if (IsHttpWebServerHeaderPossiblyPresent(tcpPacket, ipPackage))
                    {
                        string serverHeader = GetWebServerHeader(tcpPacket);

                        defaults.SourceMac = ethernetPacket.SourceHardwareAddress.ToString();
                        defaults.SourceAddress = ipPackage?.SourceAddress.ToString();
                        defaults.Protocol = CaptureProtocol.Http;
                        defaults.ProtocolLabel = "httpV4";
                        defaults.HttpHeaderLine = serverHeader;

                        AddPackageDetailsToList(defaults);
                        return;
                    }
                }
            }
            else
            {
                if (IsHttpWebServerHeaderPossiblyPresent(tcpPacket, ipPackage))
                {
                    string serverHeader = GetWebServerHeader(tcpPacket);

                    defaults.SourceMac = ethernetPacket.SourceHardwareAddress.ToString();
                    defaults.SourceAddress = ipPackage?.SourceAddress.ToString();
                    defaults.Protocol = CaptureProtocol.Http;
                    defaults.ProtocolLabel = "httpV4";
                    defaults.HttpHeaderLine = serverHeader;
                    AddPackageDetailsToList(defaults);

                    return;
                }
            }
        }

        /// <summary>
        /// Splits the ASCII payload into lines and takes the first line starting with "Server" in
        /// any case, keeping the text after its last colon, trimmed. For example "Server:
        /// Example/2.0\r" gives "Example/2.0". A value that itself contains a colon keeps only its
        /// last part, and null is returned when no such line exists.
        /// </summary>
        private static string GetWebServerHeader(TcpPacket tcpPacket)
        {
            return Encoding.ASCII.GetString(tcpPacket.PayloadData)
                           .Split('\n')
                           .Where(x => x.StartsWith("Server", StringComparison.InvariantCultureIgnoreCase))
                           .Select(x => x.Split(':').LastOrDefault()?.ToString().Trim())
                           .FirstOrDefault();
        }

        /// <summary>
        /// Requires more than four payload bytes whose first four read "HTTP" ignoring case;
        /// requests begin with a method name and therefore fail this check.
        /// </summary>
        private static bool IsHttpWebServerHeaderPossiblyPresent(TcpPacket tcpPacket, IPPacket ipPackage)
        {
            return ipPackage != null &&
                                tcpPacket.PayloadData != null &&
                                tcpPacket.PayloadData.Length > 4 &&
                                Encoding.ASCII.GetString(tcpPacket.PayloadData.Take(4).ToArray())
                                .Equals("HTTP", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// An IPv4 source goes into SourceAddress and any other family into SourceIpV6, so exactly
        /// one of them can be non-empty. That choice then decides the protocol label.
        /// </summary>
        private void GetUdpPackageDetails(EthernetPacket ethernetPacket, IPPacket ipPacket, CapturedPacketInfo defaults)
        {
            string ipDest = string.Empty;
            string ipV6Dest = string.Empty;

            if (ipPacket != null)
            {
                if (ipPacket.SourceAddress?.AddressFamily == AddressFamily.InterNetwork)
                {
                    ipDest = ipPacket.SourceAddress?.ToString();
                }
                else
                {
                    ipV6Dest = ipPacket.SourceAddress?.ToString() ?? string.Empty;
                }
            }
            defaults.SourceMac = ethernetPacket?.SourceHardwareAddress?.ToString() ?? string.Empty;
            defaults.SourceAddress = ipDest;
            defaults.SourceIpV6 = ipV6Dest;
            AddUdpPackageDetails(defaults, ipV6Dest);
        }

        /// <summary>
        /// The version is decided only by whether an IPv6 source was found: non-empty gives UdPv6,
        /// otherwise plain Udp.
        /// </summary>
        private void AddUdpPackageDetails(CapturedPacketInfo defaults, string ipV6Dest)
        {
            if (!string.IsNullOrEmpty(ipV6Dest))
            {
                defaults.Protocol = CaptureProtocol.UdPv6;
                defaults.ProtocolLabel = "udpV6";
                AddPackageDetailsToList(defaults);
            }
            else
            {
                defaults.Protocol = CaptureProtocol.Udp;
                defaults.ProtocolLabel = "udpV4";
                AddPackageDetailsToList(defaults);
            }
        }

        /// <summary>
        /// Client-to-server DHCPv4 (68 to 67): the sender is the client, so the packet's source is
        /// recorded. A non-Ethernet frame leaves this false.
        /// </summary>
        private bool IsDhcpPackageDetail(UdpPacket udpPacket, EthernetPacket ethernetPacket, IPPacket ipPacket,
            CapturedPacketInfo defaults)
        {
            if ((udpPacket.SourcePort == 68) && (udpPacket.DestinationPort == 67) && ethernetPacket != null)
            {
                defaults.SourceMac = ethernetPacket.SourceHardwareAddress.ToString();
                defaults.SourceAddress = ipPacket.SourceAddress.ToString();
                defaults.SourceIpV6 = string.Empty;
                defaults.Protocol = CaptureProtocol.Dhcp;
                defaults.ProtocolLabel = "dhcpV4";
                defaults.DhcpInfo = PacketParser.ParseDhcpv4Packet(udpPacket);
                AddPackageDetailsToList(defaults);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Server-to-client DHCPv4 (67 to 68): the recorded device is the destination, i.e. the
        /// client, not the server that sent the packet.
        /// </summary>
        private bool IsDhcpOutgoingPackageDetail(UdpPacket udpPacket, EthernetPacket ethernetPacket, IPPacket ipPacket,
            CapturedPacketInfo defaults)
        {
            if ((udpPacket.SourcePort == 67) && (udpPacket.DestinationPort == 68) && ethernetPacket != null)
            {
                defaults.SourceMac = ethernetPacket.DestinationHardwareAddress.ToString();
                defaults.SourceAddress = ipPacket.DestinationAddress.ToString();
                defaults.Protocol = CaptureProtocol.Dhcp;
                defaults.ProtocolLabel = "dhcpV4";
                defaults.DhcpInfo = PacketParser.ParseDhcpv4Packet(udpPacket);
                AddPackageDetailsToList(defaults);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Matches on destination port 547 alone and records the sender, parsing the payload as
        /// DHCPv6.
        /// </summary>
        private bool IsDhcpIncomingV6PackageDetail(UdpPacket udpPacket, EthernetPacket ethernetPacket, IPPacket ipPacket,
            CapturedPacketInfo defaults)
        {
            if (udpPacket.DestinationPort == 547 && ethernetPacket != null)
            {
                defaults.SourceMac = ethernetPacket.SourceHardwareAddress.ToString();
                defaults.SourceAddress = ipPacket.SourceAddress.ToString();
                defaults.Protocol = CaptureProtocol.Dhcpv6;
                defaults.ProtocolLabel = "dhcpV6";
                defaults.DhcpInfo = PacketParser.ParseDhcpv6Packet(udpPacket);
                AddPackageDetailsToList(defaults);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Matches on destination port 546 alone and records the receiver, so DHCPv6 replies are
        /// attributed to the client they address.
        /// </summary>
        private bool IsDhcpOutgoingV6PackageDetail(UdpPacket udpPacket, EthernetPacket ethernetPacket,
            IPPacket ipPacket, CapturedPacketInfo defaults)
        {
            if (udpPacket.DestinationPort == 546 && ethernetPacket != null)
            {
                defaults.SourceMac = ethernetPacket.DestinationHardwareAddress.ToString();
                defaults.SourceAddress = ipPacket.DestinationAddress.ToString();
                defaults.Protocol = CaptureProtocol.Dhcpv6;
                defaults.ProtocolLabel = "dhcpV6";
                defaults.DhcpInfo = PacketParser.ParseDhcpv6Packet(udpPacket);
                AddPackageDetailsToList(defaults);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Drops packets without a MAC and packets from this machine's own adapters; the
        /// case-insensitive key lookup matches regardless of letter case. The MAC is upper-cased
        /// before recording.
        /// </summary>
        private void AddPackageDetailsToList(CapturedPacketInfo defaults)
        {
            if (!string.IsNullOrEmpty(defaults.SourceMac) && !_myIpAddresses.ContainsKey(defaults.SourceMac))
            {
                defaults.SourceMac = defaults.SourceMac.ToUpperInvariant();
                PrintInformationFromList(defaults);
            }
        }

        /// <summary>
        /// Short-circuits, so the first matching DHCP pattern records the packet and the rest are
        /// not tried. CapturedPacketInfo is a struct, so a tried branch never changes the caller's
        /// copy.
        /// </summary>
        private bool ValidateUdpPackage(UdpPacket udpPacket, EthernetPacket ethernetPacket, IPPacket ipPacket,
                    CapturedPacketInfo defaults)
        {
            return IsDhcpPackageDetail(udpPacket, ethernetPacket, ipPacket, defaults) ||
                     IsDhcpOutgoingPackageDetail(udpPacket, ethernetPacket, ipPacket, defaults) ||
                     IsDhcpIncomingV6PackageDetail(udpPacket, ethernetPacket, ipPacket, defaults) ||
                     IsDhcpOutgoingV6PackageDetail(udpPacket, ethernetPacket, ipPacket, defaults);
        }

        /// <summary>
        /// Receives the whole packet and extracts the UDP layer, whose parent is cast to the IP
        /// packet. When no DHCP pattern matches, the packet is recorded as generic UDP.
        /// </summary>
        private void GetUdpPackageDetails(EthernetPacket ethernetPacket, Packet payloadPacket, CapturedPacketInfo defaults)
        {
            var udpPacket = payloadPacket.Extract<UdpPacket>();
            var ipPacket = (IPPacket)udpPacket.ParentPacket;

            if (!ValidateUdpPackage(udpPacket, ethernetPacket, ipPacket, defaults))
            {
                GetUdpPackageDetails(ethernetPacket, ipPacket, defaults);
            }
        }

        /// <summary>
        /// ARP is handled only when the outer frame is Ethernet; ARP on another link type falls
        /// through and is ignored.
        /// </summary>
        private void GetPackageDetails(Packet packet, CapturedPacketInfo defaults)
        {
            if (packet.PayloadPacket is ArpPacket)
            {
                if (packet is EthernetPacket)
                {
                    GetArpPackageDetails(packet, defaults);
                    return;
                }
            }
            else
            {
                GetIpPacketDetails(packet, defaults);
            }
        }

        /// <summary>
        /// Looks two layers below the link layer, where TCP or UDP sits under the IP packet.
        /// Anything else, including ICMP admitted by the capture filter, is dropped by the default
        /// case.
        /// </summary>
        private void GetIpPacketDetails(Packet packet, CapturedPacketInfo defaults)
        {
            var ethernetPacket = packet as EthernetPacket;
            Packet payloadPacket = packet.PayloadPacket.PayloadPacket;
            switch (payloadPacket)
            {
                case TcpPacket tcpPacket:
                    GetTcpPackageDetails(ethernetPacket, tcpPacket, defaults);
                    break;
                case UdpPacket _:
                    GetUdpPackageDetails(ethernetPacket, packet, defaults);
                    break;
                default:
                    return;
            }
        }

        #endregion

        #region private methods to manage record information

        /// <summary>
        /// Caps the log: once it holds more than 200 entries, the oldest 100 are removed before
        /// adding. For example, at 201 entries it drops to 101 and then holds 102, so the list
        /// never exceeds 201. Any exception while adding is swallowed.
        /// </summary>
        private void AddNewNetworkDescription(string text, Color? color)
        {
            try
            {
                if (_txtDescriptions.Count > 200)
                {
                    _txtDescriptions.RemoveRange(0,100);
                }
                _txtDescriptions.Add(new EntryTextColor(text, color));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same 200/100 trimming rule as the description log, applied to the setup message list.
        /// </summary>
        private void AddNewNetworkMessage(string text, Color? color)
        {
            try
            {
                if (_txtMessages.Count > 200)
                {
                    _txtMessages.RemoveRange(0, 100);
                }

                _txtMessages.Add(new EntryTextColor(text, color));
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region private methods to manipulate the capture details

        /// <summary>
        /// Must be called under _syncRoot after confirming the MAC is absent, because
        /// Dictionary.Add throws on a duplicate key. The event is raised while the lock is still
        /// held, so handlers run inside it.
        /// </summary>
        private void AddDetailsDevice(CapturedPacketInfo entry, string manufacturer, DateTime timeStamp)
        {
            var newDevice = CreateCaptureDetail(entry, manufacturer, timeStamp);
            UpdateDeviceBasicInfo(entry, newDevice);
            UpdateDhcpParameters(entry, newDevice);
            UpdateHttpSession(entry.HttpHeaderLine, newDevice);
            UpdateSessionSmb(entry.SmbInfo, newDevice);
            IncreaseCounter(newDevice);
            // Protocols are combined bitwise, so a device accumulates every protocol it has been
            // seen using.
            newDevice.CaptureProtocol |= entry.Protocol;
            // Despite its name this overload pings the device to fill TTL and round-trip time; the
            // reverse-DNS overload takes an address string.
            PopulateIpToDns(newDevice);

            DevicesByMac.Add(entry.SourceMac, newDevice);
            _deviceFoundEvent?.Invoke(this, new NewDeviceEventArgs(newDevice));
        }

        private CaptureDetails CreateCaptureDetail(CapturedPacketInfo entry, string manufacturer, DateTime timeStamp)
        {
            return new CaptureDetails(timeStamp)
            {
                MacAddress = entry.SourceMac,
                Manufacturer = manufacturer, 
                PassiveScannerName = _passiveScannerName,
                IpSubNet = entry.SubnetAddress,
                DefaultGateway = entry.GatewayAddress
            };
        }

        /// <summary>
        /// Stops incrementing once Count reaches int.MaxValue - 100, so the counter saturates
        /// instead of overflowing.
        /// </summary>
        private static void IncreaseCounter(CaptureDetails device)
        {
            if (device.Count < int.MaxValue - 100)
            {
                device.Count++;
            }
        }

        /// <summary>
        /// Both updates receive the same packet info; each returns early unless the packet's IP
        /// version matches its own.
        /// </summary>
        private void UpdateDhcpParameters(CapturedPacketInfo entry, CaptureDetails device)
        {
            if (entry.DhcpInfo != null)
            {
                UpdateSessionDhcpV4(entry.DhcpInfo, device);
                UpdateSessionDhcpV6(entry.DhcpInfo, device);
            }
        }

        /// <summary>
        /// An address is accepted only if it is not the "N/A" sentinel, not empty, and not judged
        /// external by Network.IsExternalIpAddress. Accepted addresses are stored and
        /// reverse-resolved immediately.
        /// </summary>
        private static void UpdateDeviceBasicInfo(CapturedPacketInfo entry, CaptureDetails device)
        {
            if (entry.SourceAddress != NotAvailable && !string.IsNullOrEmpty(entry.SourceAddress) && !Network.IsExternalIpAddress(entry.SourceAddress))
            {
                device.IpAddress = entry.SourceAddress;
                PopulateIpToDns(entry.SourceAddress, device);
            }
            if (!string.IsNullOrEmpty(entry.SourceIpV6))
            {
                device.IpV6 = entry.SourceIpV6;
            }
        }

        /// <summary>
        /// Pings when no TTL is recorded yet, or when the last attempt stored "n/a" and fewer than
        /// three attempts have been made. An IPv4 address is preferred and IPv6 is the fallback; a
        /// device with neither is left unchanged.
        /// </summary>
        private static void PopulateIpToDns(CaptureDetails device)
        {
            if (string.IsNullOrWhiteSpace(device.PingTtl) || (device.PingCount < 3 && device.PingTtl.ToLowerInvariant() == "n/a"))
            {
                if (!string.IsNullOrEmpty(device.IpAddress))
                {
                    PopulateRttForIp(device.IpAddress, device);
                }
                else if (!string.IsNullOrEmpty(device.IpV6))
                {
                    PopulateRttForIp(device.IpV6, device);
                }
            }
        }

        /// <summary>
        /// A successful answer stores TTL and formatted round-trip time; a failed one stores "n/a".
        /// PingCount rises in both cases, which bounds the retries allowed by the caller.
        /// </summary>
        private static void PopulateRttForIp(string ipAddress, CaptureDetails device)
        {
            var pingResult = Network.PingOk(ipAddress, 2);
            if (pingResult.Answer)
            {
                device.PingTtl = pingResult.TTL.ToString();
                device.Rtt = Network.FormatRTT(pingResult.RoundTripTime);
            }
            else
            {
                device.PingTtl = "n/a";
            }
            device.PingCount++;
        }

        /// <summary>
        /// Reverse DNS is repeated only when the previous lookup is older than the interval. With
        /// 60 minutes and a last lookup at 10:00, a packet at 10:30 skips the lookup and one at
        /// 11:05 performs it. The timestamp is updated before the lookup, so a failing lookup also
        /// waits a full interval.
        /// </summary>
        private void UpdateIpAddressAndIpDns(CapturedPacketInfo entry, CaptureDetails device, DateTime timeStamp)
        {
            if (entry.SourceAddress != NotAvailable && !string.IsNullOrEmpty(entry.SourceAddress) && !Network.IsExternalIpAddress(entry.SourceAddress))
            {
                device.IpAddress = entry.SourceAddress;
                if (device.LastHostNameRetrieval < timeStamp.AddMinutes(-_dnsRefreshIntervalInMinutes))
                {
                    device.LastHostNameRetrieval = timeStamp;
                    PopulateIpToDns(entry.SourceAddress, device);
                }
            }
            if (!string.IsNullOrEmpty(entry.SourceIpV6))
            {
                device.IpV6 = entry.SourceIpV6;
            }
        }

        /// <summary>
        /// Packets whose source address belongs to this machine, per Network.GetLocalIPAddresses,
        /// leave the record untouched. Otherwise the record is refreshed and marked dirty.
        /// Manufacturer, gateway and subnet are overwritten with the latest packet's values on
        /// every update.
        /// </summary>
        private void UpdateNewDevice(CapturedPacketInfo entry, string manufacturer, DateTime timeStamp)
        {
            if (_localAdapterIps.ContainsKey(entry.SourceAddress))
            {
                return;
            }

            var currentDevice = DevicesByMac[entry.SourceMac];
            currentDevice.LastSeen = timeStamp;
            UpdateIpAddressAndIpDns(entry, currentDevice, timeStamp);
            currentDevice.CaptureProtocol |= entry.Protocol;
            currentDevice.Manufacturer = manufacturer;
            currentDevice.DefaultGateway = entry.GatewayAddress;
            currentDevice.IpSubNet = entry.SubnetAddress;
            UpdateDhcpParameters(entry, currentDevice);
            UpdateHttpSession(entry.HttpHeaderLine, currentDevice);
            UpdateSessionSmb(entry.SmbInfo, currentDevice);
            IncreaseCounter(currentDevice);
            currentDevice.IsDirty = true;
            DevicesByMac[entry.SourceMac] = currentDevice;
        }

        /// <summary>
        /// The manufacturer lookup and timestamp are taken before the lock to keep the locked
        /// section short. Add-versus-update is decided under the lock so two capture threads cannot
        /// both add the same MAC.
        /// </summary>
        private void PrintInformationFromList(CapturedPacketInfo entry)
        {
            // Strips separators so the same hardware address always maps to one dictionary key.
            var mac = RemoveColon(entry.SourceMac);
            entry.SourceMac = mac;
            var manufacturer = _manufacturerProvider.GetManufacturerFromMacAddress(entry.SourceMac);
            var timeStamp = _dateTimeService.GetDatabaseDateTime();
            lock (_syncRoot)
            {
                if (DevicesByMac.ContainsKey(mac))
                {
                    UpdateNewDevice(entry, manufacturer, timeStamp);
                }
                else
                {
                    AddDetailsDevice(entry, manufacturer, timeStamp);
                }
                // Each line has the form "[time]: label => address || MAC manufacturer [ipv6]",
                // written once per recorded packet.
                AddNewNetworkDescription(string.Format("[{0}]: {1} => {2} || {3} {4} [{5}]", timeStamp, entry.ProtocolLabel, entry.SourceAddress, mac, manufacturer, entry.SourceIpV6), null);
            }
        }

        /// <summary>
        /// Blank or filtered headers are ignored. Distinct header texts are stored once each, keyed
        /// by their hash code placed in MessageType; a header whose hash matches an existing HTTP
        /// record is not added again.
        /// </summary>
        private static void UpdateHttpSession(string httpHeader, CaptureDetails device)
        {
            if (string.IsNullOrWhiteSpace(httpHeader) || _forbiddenHttpMessageRegex.Any(regex => regex.IsMatch(httpHeader)))
                return;

            var hashCode = httpHeader.GetHashCode();
            if (FindProtocolData(device, CaptureProtocol.Http, hashCode) == null)
            {
                device.DetailsData.Add(new CaptureDetailsData(CaptureProtocol.Http, hashCode, httpHeader, true));
            }
        }

        /// <summary>
        /// Stored only while the extended fingerprint toggle is on and the parsed data has a
        /// NativeOs. A device keeps a single SMB record under message type 0, which is overwritten
        /// when the serialized data differs.
        /// </summary>
        private static void UpdateSessionSmb(SmbData smbData, CaptureDetails device)
        {
            if(!FeatureTogglesProvider.IsDeviceRecognitionExtendedFingerPrintEnabled)
            {
                return;
            }

            if (smbData == null || string.IsNullOrWhiteSpace(smbData.NativeOs))
            {
                return;
            }

            var existing = FindProtocolData(device, CaptureProtocol.Smb, 0);
            if (existing == null)
            {
                device.DetailsData.Add(new CaptureDetailsData(CaptureProtocol.Smb, 0, JsonConvert.SerializeObject(smbData), true));
            }
            else
            {
                UpdateDetailsData(existing, JsonConvert.SerializeObject(smbData));
            }
        }

        /// <summary>
        /// Returns the first record matching both protocol and message type, or null. This is how
        /// DHCP keeps one record per message type and SMB keeps one record in total.
        /// </summary>
        private static CaptureDetailsData FindProtocolData(CaptureDetails device, CaptureProtocol protocol, int hashCode)
        {
            return device.DetailsData.FirstOrDefault(x => x.Protocol == protocol && x.MessageType == hashCode);
        }

        /// <summary>
        /// Starts from the stored JSON when present and fills its fields through
        /// MyStrings.Coalesce, with the stored value passed first and the current packet's value
        /// second. Without stored data it builds a new object from the packet alone.
        /// </summary>
        private static Dhcpv4Info GetDhcpv4Details(DhcpPacketInfo dhcpPacket, CaptureDetailsData detailData)
        {
            var detailDataInfo = string.IsNullOrWhiteSpace(detailData?.Data) ? null : JsonConvert.DeserializeObject<Dhcpv4Info>(detailData.Data);
            if (detailDataInfo == null)
            {
                detailDataInfo = PacketParser.ToDhcpv4Info(dhcpPacket);
            }
            else
            {
                detailDataInfo.DhcpParameters = MyStrings.Coalesce(detailDataInfo.DhcpParameters, dhcpPacket.GetDhcpParameters());
                detailDataInfo.DhcpVendor = MyStrings.Coalesce(detailDataInfo.DhcpVendor, dhcpPacket.GetDhcpVendor());
                detailDataInfo.DhcpHostName = MyStrings.Coalesce(detailDataInfo.DhcpHostName, dhcpPacket.GetDhcpHostName());
            }

            return detailDataInfo;
        }

        /// <summary>
        /// Ignores non-IPv4 DHCP. The host name and vendor class go to the device through
        /// UpdateDeviceInformation, and the session data is stored or updated under the packet's
        /// message type.
        /// </summary>
        private static void UpdateSessionDhcpV4(DhcpPacketInfo dhcpPacket, CaptureDetails device)
        {
            if (dhcpPacket == null || dhcpPacket.GetIpVersion() != 4)
            {
                return;
            }

            UpdateDeviceInformation(device, dhcpPacket.GetDhcpHostName(), dhcpPacket.GetDhcpVendor());
            var detailData = FindProtocolData(device, CaptureProtocol.Dhcp, dhcpPacket.GetMessageType());
            var sessionData = GetDhcpv4Details(dhcpPacket, detailData);
            if (detailData == null)
            {
                device.DetailsData.Add(new CaptureDetailsData(CaptureProtocol.Dhcp, dhcpPacket.GetMessageType(), JsonConvert.SerializeObject(sessionData), true));
            }
            else
            {
                UpdateDetailsData(detailData, JsonConvert.SerializeObject(sessionData));
            }
        }

        /// <summary>
        /// DeviceName and Manufacturer are combined through MyStrings.Coalesce with the device's
        /// current value passed first. The dirty flag is set here only for devices with a positive
        /// DeviceId.
        /// </summary>
        private static void UpdateDeviceInformation(CaptureDetails device, string dhcpHostName, string dhcpVendorClass)
        {
            device.DeviceName = MyStrings.Coalesce(device.DeviceName, dhcpHostName);
            device.Manufacturer = MyStrings.Coalesce(device.Manufacturer, dhcpVendorClass);
            if (device.DeviceId > 0)
            {
                device.IsDirty = true;
            }
        }

        /// <summary>
        /// The comparison ignores case, so serialized data that differs only in letter case neither
        /// replaces the stored text nor marks it dirty.
        /// </summary>
        private static void UpdateDetailsData(CaptureDetailsData detailData, string data)
        {
            if (!string.Equals(detailData.Data, data, StringComparison.InvariantCultureIgnoreCase))
            {
                detailData.Data = data;
                detailData.IsDirty = true;
            }
        }

        /// <summary>
        /// Same pattern as the DHCPv4 variant. With no stored data, PacketParser.ToDhcpv6Info
        /// builds the info using the manufacturer provider; otherwise the stored object is merged
        /// with the packet through UpdateSessionDhcp.
        /// </summary>
        private Dhcpv6Info GetDhcpv6Info(DhcpPacketInfo dhcpPacket, CaptureDetailsData detailData)
        {
            var detailDataInfo = string.IsNullOrWhiteSpace(detailData?.Data) ? null : JsonConvert.DeserializeObject<Dhcpv6Info>(detailData.Data);
            if (detailDataInfo == null)
            {
                detailDataInfo = PacketParser.ToDhcpv6Info(dhcpPacket, _manufacturerProvider);
            }
            else
            {
                UpdateSessionDhcp(detailDataInfo, dhcpPacket);
            }

            return detailDataInfo;
        }

        /// <summary>
        /// DUID and vendor fields go through MyStrings.Coalesce with the stored value first. The
        /// enterprise number and its vendor are filled together, and only while no enterprise
        /// number is stored yet.
        /// </summary>
        private void UpdateSessionDhcp(Dhcpv6Info dhcpv6, DhcpPacketInfo dhcpDetails)
        {
            dhcpv6.DUID = MyStrings.Coalesce(dhcpv6.DUID, dhcpDetails.GetDuid());
            dhcpv6.VendorData = MyStrings.Coalesce(dhcpv6.VendorData, dhcpDetails.GetVendorData());
            dhcpv6.VendorOptionData = MyStrings.Coalesce(dhcpv6.VendorOptionData, dhcpDetails.GetVendorOptionData());
            if (string.IsNullOrWhiteSpace(dhcpv6.EnterpriseNumber))
            {
                dhcpv6.EnterpriseNumber = dhcpDetails.GetEnterpriseNumber()?.ToString();
                dhcpv6.Vendor = GetEnterpriseNumberVendorFromDhcpV6Info(dhcpDetails);
            }

            LoadOptionRequestList(dhcpv6, dhcpDetails);
        }

        /// <summary>
        /// Returns null when the packet carries no enterprise number or the provider cannot map it
        /// to a vendor.
        /// </summary>
        private string GetEnterpriseNumberVendorFromDhcpV6Info(DhcpPacketInfo dhcpDetails)
        {
            string vendor = null;
            string enterPriseNumberVendor;
            if (dhcpDetails.GetEnterpriseNumber().HasValue && _manufacturerProvider.TryGetEnterpriseNumberVendor(dhcpDetails.GetEnterpriseNumber().Value, out enterPriseNumberVendor))
            {
                vendor = enterPriseNumberVendor;
            }

            return vendor;
        }

        /// <summary>
        /// Only fills an empty list: the packet's options are joined with commas, so a list holding
        /// 23 and 24 becomes "23,24". An absent or empty list leaves null.
        /// </summary>
        private static void LoadOptionRequestList(Dhcpv6Info dhcpv6, DhcpPacketInfo dhcpDetails)
        {
            if (string.IsNullOrWhiteSpace(dhcpv6.OptionRequestList))
            {
                dhcpv6.OptionRequestList = (dhcpDetails.GetOptionRequestList() != null && dhcpDetails.GetOptionRequestList().Any()) ? string.Join(",", dhcpDetails.GetOptionRequestList()) : null;
            }
        }

        /// <summary>
        /// Ignores non-IPv6 DHCP. Unlike the IPv4 path, it passes no host name and offers only the
        /// resolved enterprise vendor as manufacturer, and that is done after the session data is
        /// built.
        /// </summary>
        private void UpdateSessionDhcpV6(DhcpPacketInfo dhcpPacket, CaptureDetails device)
        {
            if (dhcpPacket == null || dhcpPacket.GetIpVersion() != 6)
            {
                return;
            }

            var detailData = FindProtocolData(device, CaptureProtocol.Dhcpv6, dhcpPacket.GetMessageType());
            var sessionData = GetDhcpv6Info(dhcpPacket, detailData);
            UpdateDeviceInformation(device, dhcpHostName: null, dhcpVendorClass: sessionData.Vendor);
            if (detailData == null)
            {
                device.DetailsData.Add(new CaptureDetailsData(CaptureProtocol.Dhcpv6, dhcpPacket.GetMessageType(), JsonConvert.SerializeObject(sessionData), true));
            }
            else
            {
                UpdateDetailsData(detailData, JsonConvert.SerializeObject(sessionData));
            }
        }

        /// <summary>
        /// Reverse lookup through Dns.GetHostEntry; any exception, such as an unresolvable address,
        /// is swallowed and the device keeps its current name.
        /// </summary>
        private static void PopulateIpToDns(string ipAddress, CaptureDetails device)
        {
            try
            {
                var hostEntry = Dns.GetHostEntry(ipAddress);
                var name = hostEntry.HostName;
                if (name != null)
                {
                    SetDeviceNameAndDomain(name, device);
                }
            }
            catch { }
        }

        /// <summary>
        /// Splits at the first dot: "host.corp.example" gives DeviceName "host" and DomainName
        /// "corp.example". A name without a dot leaves DomainName unchanged, and an empty first
        /// label leaves DeviceName unchanged.
        /// </summary>
        private static void SetDeviceNameAndDomain(string name, CaptureDetails device)
        {
            var hostANameAndDomain = name.Split(new char[] { '.' })[0];
            if (!string.IsNullOrWhiteSpace(hostANameAndDomain))
            {
                device.DeviceName = hostANameAndDomain;
            }
            if (name.Length >= hostANameAndDomain.Length + 1)
            {
                device.DomainName = name.Substring(hostANameAndDomain.Length + 1);
            }
        }

        /// <summary>
        /// Removes every run of colons or hyphens: "00-1A-2B-3C-4D-5E" becomes "001A2B3C4D5E".
        /// </summary>
        private static string RemoveColon(string mac)
        {
            return Regex.Replace(mac, @"[:-]+", "");
        }

        #endregion

        /// <summary>
        /// Per-packet scratch record filled by the protocol handlers. Being a struct, it is copied
        /// into every method it is passed to, so field changes inside a callee never reach the
        /// caller's copy.
        /// </summary>
        private struct CapturedPacketInfo
        {
            public string SourceAddress;
            public string SourceIpV6;
            public string SourceMac;
            public string GatewayAddress;
            /// <summary>
            /// Holds the receiving adapter's first IPv4 address, copied into
            /// CaptureDetails.IpSubNet.
            /// </summary>
            public string SubnetAddress;
            /// <summary>
            /// Combined bitwise into the device's CaptureProtocol, so values are treated as flags.
            /// </summary>
            public CaptureProtocol Protocol;
            /// <summary>
            /// Text used only in the description log line, such as "arpv4" or "dhcpV6".
            /// </summary>
            public string ProtocolLabel;
            public DhcpPacketInfo DhcpInfo;
            public string HttpHeaderLine;
            public SmbData SmbInfo;
        }
    }
}

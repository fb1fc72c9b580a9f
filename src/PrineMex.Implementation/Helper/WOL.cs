using System;
using System.Data;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.IpAddresses;
using PrineMex.DL.Infrastructure;
using PrineMex.BaseClasses;

namespace PrineMex.Helper
{
    public static class WOL
    {
        public static void WakeOnLan(int scanAssetId, System.Data.IDbConnection scanQueueSqlCon)
        {
            // The asset is marked as a WOL scan before its details load. LoadAssetDetails runs
            // outside the try, so its exceptions reach the caller.
            Asset wolAsset = new Asset();
            wolAsset.ScanMethod = global::PrineMex.Utilities.BaseClasses.ScanMethod.Wol;
            wolAsset.ScanMethodDescription = "Wake On LAN";

            AssetRescanner.LoadAssetDetails(scanAssetId, wolAsset, scanQueueSqlCon);
            try {
                // The port is read from configuration once, on the first row with a non-empty MAC,
                // and then reused.
                int port = 0;

                // Through the left join, a MAC with no network row still yields a row with an
                // empty IPAddress, so it gets only the plain broadcast. A MAC matched by several
                // network rows is sent once per row.
                using (DataTable dt = DB.Instance.ExecuteDataset("SELECT m.Mac, n.IPAddress, n.IPSubnet, n.MACaddress FROM tblAssetMacAddress m LEFT JOIN (SELECT AssetId, IPAddress, IPSubnet, MACaddress FROM tblNetwork UNION SELECT AssetId, Ipv4,Subnetmask, Mac FROM tblLinuxNetworkDetection UNION SELECT AssetId, IPAddress, Subnet, MAC FROM tblVmwareNetwork UNION SELECT AssetID, IfIPAddress, IfMask, IfMacaddress FROM tblSNMPInfo UNION SELECT AssetID, Ipv4, Ipv4Mask, Mac FROM tblMacNetwork UNION SELECT AssetID, Ipv6, Ipv6Prefix, Mac FROM tblMacNetwork ) n ON n.MACaddress = m.Mac AND m.AssetID = n.AssetID WHERE m.AssetID = @assetid", DB.Instance.NewDBParameter("@assetid", wolAsset.AssetID))) {
                foreach (DataRow dr in dt.Rows) {
                    string mac = dr["mac"].ToString();
                    mac = DeviceHelpers.FormatMac(mac).Replace(":", string.Empty);
                    if (!string.IsNullOrEmpty(mac)) {
                        if (port <= 0) {
                            port = ServiceStarter.ScanConfig.TsysConfig.Config.WolPort;
                        }
                        // A MAC that is not 12 hex digits throws here. The outer catch logs it,
                        // and the rows after it are not processed.
                        byte[] magicPacket = BuildMagicPacket(mac);
                        SendMagicPacket(magicPacket, port, null);
                        string ips = dr["IPAddress"].ToString();

                        if (!string.IsNullOrWhiteSpace(ips)) {
                            // IPAddress and IPSubnet may hold comma-separated lists, paired by
                            // position; an IP without a matching subnet gets an empty string.
                            string[] ipaddressessplit = ips.Split(',');
                            string[] subnetssplit = dr["IPSubnet"].ToString().Split(',');

                            for (int i = 0; i < ipaddressessplit.Length; i++) {
                                string ipa = ipaddressessplit[i].Trim().Trim('[', ']').Trim();
                                string subnets = i < subnetssplit.Length ? subnetssplit[i].Trim().Trim('[', ']').Trim() : "";

                                // When no broadcast address comes back, only the direct send below
                                // is tried.
                                IPAddress broadcastIp = ipa.GetBroadcastAddress(subnets);
                                if (broadcastIp != null) {
                                    SendMagicPacket(magicPacket, port, broadcastIp);
                                }

                                // Unparseable values and IPv6 link-local, multicast, site-local
                                // and Teredo addresses get no direct send.
                                if (!IPAddress.TryParse(ipa, out IPAddress address) || address.IsIPv6LinkLocal ||
                                    address.IsIPv6Multicast || address.IsIPv6SiteLocal || address.IsIPv6Teredo) {
                                    continue;
                                }

                                // IPv4 loopback (any 127.x.x.x) is skipped as well.
                                if (address.AddressFamily == AddressFamily.InterNetwork &&
                                    address.GetAddressBytes()[0] == 127) {
                                    continue;
                                }
                                SendMagicPacket(magicPacket, port, address);
                            }
                        }
                    }
                }
                }
            }
            catch (Exception e) {
                Logging.DBG(wolAsset, e, "WOL error");
            }
        }

        private static void SendMagicPacket(byte[] magicPacket, int port, IPAddress target)
        {
            // A null target means the limited broadcast address 255.255.255.255.
            target = target ?? IPAddress.Broadcast;

            IPEndPoint ep = new IPEndPoint(target, port);

            byte[] packet = BuildWolPacket(magicPacket);
            // The socket family follows the target, so an IPv6 address gets an IPv6 socket;
            // broadcast is enabled only for IPv4.
            using (var client = new Socket(ep.AddressFamily, SocketType.Dgram, ProtocolType.Udp)) {
                // Any SocketException here is swallowed, so the caller goes on to its next target.
                try {
                    if (ep.AddressFamily == AddressFamily.InterNetwork) {
                        client.EnableBroadcast = true;
                    }
                    client.Connect(ep);
                    client.DontFragment = false;
                    // The same packet is sent twice, first with DontFragment off and then with it
                    // on.
                    client.Send(packet, 0, packet.Length, SocketFlags.None);
                    client.DontFragment = true;
                    client.Send(packet, 0, packet.Length, SocketFlags.None);
                }
                catch (SocketException) { }
                finally { client.Close(); }
            }
        }

        private const int MacAddressLength = 12;
        private const int MagicNumberCount = 16;

        // Algorithm:
        // - Wake-On-LAN uses a 102-byte magic packet for device activation.
        // - The packet consists of 6 bytes of value 0xFF followed by 16 repetitions of the MAC address.
        // - This meaningless sequence of bytes is unlikely to occur elsewhere in normal traffic.
        private static byte[] BuildWolPacket(byte[] magicPacket)
        {
            // magicPacket must hold at least six bytes; only its first six are copied.
            byte[] packet = new byte[6 + MagicNumberCount * 6];

            for (int i = 0; i < 6; i++) {
                packet[i] = 0xFF;
            }

            for (int i = 0; i < MagicNumberCount; i++) {
                for (int j = 0; j < 6; j++) {
                    // Copy i starts at byte 6 + 6·i. For example, copy 1 fills bytes 12–17 and
                    // copy 15 fills bytes 96–101.
                    packet[i * 6 + j + 6] = magicPacket[j];
                }
            }

            return packet;
        }

        private static byte[] BuildMagicPacket(string mac)
        {
            byte[] macBytes = new byte[6];
            // Non-hex characters are removed first, so "00:1A-2B.3c4d5e" becomes "001A2B3c4d5e",
            // and exactly 12 digits must remain.
            string validMac = Regex.Replace(mac, "[^0-9A-Fa-f]", string.Empty);
            if (validMac.Length != MacAddressLength) {
                throw new ArgumentException("Mac Adress must be " + MacAddressLength.ToString() + " digits of 0-9, A-F, a-f characters in length.");
            }

            for (int i = 0; i < 6; i++) {
                string hexPair = new string(new char[] { validMac[i * 2], validMac[i * 2 + 1] });
                // Each pair of digits becomes one byte; for example, "1A" gives 0x1A, which is 26.
                macBytes[i] = byte.Parse(hexPair, System.Globalization.NumberStyles.HexNumber);
            }

            return macBytes;
        }
    }
}

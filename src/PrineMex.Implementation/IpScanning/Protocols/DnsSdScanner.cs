using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using PrineMex.BL;
using PrineMex.Domain.Bonjour;
using PrineMex.Utilities.Logging;
using Asset = PrineMex.BaseClasses.Asset;

namespace PrineMex.IpScanning.Protocols
{
    /// <summary>
    /// Asks a device for its DNS-SD (Bonjour) services with legacy unicast mDNS queries to port
    /// 5353: first the service types (_services._dns-sd._udp.local), then the instances of each
    /// type with their port (SRV) and text records (TXT).
    /// </summary>
    public static class DnsSdScanner
    {
        private const int MdnsPort = 5353;
        private const ushort TypePtr = 12, TypeTxt = 16, TypeSrv = 33;

        public static void Scan(Asset asset, IScanConfig scanConfig)
        {
            try
            {
                var address = IPAddress.Parse(asset.IpAddress);
                var services = new List<BonjourService>();
                foreach (string serviceType in Query(address, "_services._dns-sd._udp.local").Where(r => r.Type == TypePtr).Select(r => r.Target).Distinct())
                {
                    var records = Query(address, serviceType);
                    foreach (var instance in records.Where(r => r.Type == TypePtr && r.Name.Equals(serviceType, StringComparison.OrdinalIgnoreCase)))
                    {
                        var srv = records.FirstOrDefault(r => r.Type == TypeSrv && r.Name.Equals(instance.Target, StringComparison.OrdinalIgnoreCase));
                        var txt = records.FirstOrDefault(r => r.Type == TypeTxt && r.Name.Equals(instance.Target, StringComparison.OrdinalIgnoreCase));
                        services.Add(new BonjourService
                        {
                            Name = instance.Target.EndsWith("." + serviceType, StringComparison.OrdinalIgnoreCase) ? instance.Target.Substring(0, instance.Target.Length - serviceType.Length - 1) : instance.Target,
                            Type = serviceType,
                            Port = srv?.Port ?? 0,
                            Txt = txt?.Texts ?? new List<string>()
                        });
                    }
                }

                if (services.Count > 0)
                {
                    asset.DnsSdServices = services;
                }
            }
            catch (Exception ex)
            {
                Logging.LogSection(LogSection.ipScan, LogLevel.Debug, asset, ex, "DNS-SD scan failed");
            }
        }

        private sealed class Record
        {
            public string Name;
            public ushort Type;
            public string Target;
            public int Port;
            public List<string> Texts;
        }

        private static List<Record> Query(IPAddress address, string name)
        {
            var query = new List<byte> { 0x12, 0x34, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0 };
            foreach (string label in name.TrimEnd('.').Split('.'))
            {
                var bytes = Encoding.UTF8.GetBytes(label);
                query.Add((byte)bytes.Length);
                query.AddRange(bytes);
            }

            query.AddRange(new byte[] { 0, 0, (byte)TypePtr, 0, 1 });
            using (var udp = new UdpClient(AddressFamily.InterNetwork))
            {
                udp.Client.ReceiveTimeout = 2000;
                udp.Send(query.ToArray(), query.Count, new IPEndPoint(address, MdnsPort));
                var remote = new IPEndPoint(IPAddress.Any, 0);
                try
                {
                    return Parse(udp.Receive(ref remote));
                }
                catch (SocketException)
                {
                    return new List<Record>();
                }
            }
        }

        private static List<Record> Parse(byte[] packet)
        {
            var records = new List<Record>();
            int questions = (packet[4] << 8) | packet[5];
            int count = ((packet[6] << 8) | packet[7]) + ((packet[8] << 8) | packet[9]) + ((packet[10] << 8) | packet[11]);
            int offset = 12;
            for (int i = 0; i < questions; i++)
            {
                ReadName(packet, ref offset);
                offset += 4;
            }

            for (int i = 0; i < count && offset < packet.Length; i++)
            {
                var record = new Record { Name = ReadName(packet, ref offset) };
                record.Type = (ushort)((packet[offset] << 8) | packet[offset + 1]);
                int length = (packet[offset + 8] << 8) | packet[offset + 9];
                int data = offset + 10;
                offset = data + length;
                switch (record.Type)
                {
                    case TypePtr:
                        int ptr = data;
                        record.Target = ReadName(packet, ref ptr);
                        break;
                    case TypeSrv:
                        record.Port = (packet[data + 4] << 8) | packet[data + 5];
                        break;
                    case TypeTxt:
                        record.Texts = new List<string>();
                        for (int t = data; t < data + length;)
                        {
                            int textLength = packet[t];
                            if (textLength > 0)
                            {
                                record.Texts.Add(Encoding.UTF8.GetString(packet, t + 1, textLength));
                            }

                            t += textLength + 1;
                        }

                        break;
                }

                records.Add(record);
            }

            return records;
        }

        private static string ReadName(byte[] packet, ref int offset)
        {
            var labels = new List<string>();
            int position = offset;
            bool jumped = false;
            for (int guard = 0; guard < 64 && position < packet.Length; guard++)
            {
                int length = packet[position];
                if (length == 0)
                {
                    position++;
                    break;
                }

                if ((length & 0xC0) == 0xC0)
                {
                    if (!jumped)
                    {
                        offset = position + 2;
                    }

                    jumped = true;
                    position = ((length & 0x3F) << 8) | packet[position + 1];
                    continue;
                }

                labels.Add(Encoding.UTF8.GetString(packet, position + 1, length));
                position += length + 1;
            }

            if (!jumped)
            {
                offset = position;
            }

            return string.Join(".", labels);
        }
    }
}

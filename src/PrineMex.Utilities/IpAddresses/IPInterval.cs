using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;

namespace PrineMex.Utilities.IpAddresses
{
    /// <summary>
    /// An IPv4 address range, from one address ("10.0.0.5"), a range ("10.0.0.1-10.0.0.254") or a network
    /// ("10.0.0.0/24"). Enumerating it gives every address in it, first to last.
    /// </summary>
    public class IPInterval : IEnumerable<string>
    {
        public IPInterval(long startIP, long endIP)
        {
            StartIP = startIP;
            EndIP = endIP;
        }

        /// <summary>Throws FormatException when either end is not an IPv4 address.</summary>
        public IPInterval(string startIP, string endIP)
            : this(ToNumber(startIP) ?? throw new FormatException("Not an IPv4 address: " + startIP),
                   ToNumber(endIP) ?? throw new FormatException("Not an IPv4 address: " + endIP))
        {
        }

        public long StartIP { get; }

        public long EndIP { get; }

        public bool In(string address)
        {
            var number = ToNumber(address);
            return number.HasValue && number.Value >= StartIP && number.Value <= EndIP;
        }

        public bool In(IPAddress address)
        {
            return address != null && In(address.ToString());
        }

        /// <summary>The range the text describes, or null when it is not an IPv4 address, range or network.</summary>
        public static IPInterval Parse(string text)
        {
            text = (text ?? string.Empty).Trim();
            var dash = text.IndexOf('-');
            if (dash > 0)
            {
                var start = ToNumber(text.Substring(0, dash));
                var end = ToNumber(text.Substring(dash + 1));
                return start.HasValue && end.HasValue ? new IPInterval(Math.Min(start.Value, end.Value), Math.Max(start.Value, end.Value)) : null;
            }
            var slash = text.IndexOf('/');
            if (slash > 0)
            {
                var network = ToNumber(text.Substring(0, slash));
                if (!network.HasValue || !int.TryParse(text.Substring(slash + 1), NumberStyles.None, CultureInfo.InvariantCulture, out var bits) || bits < 0 || bits > 32)
                    return null;
                var size = 1L << (32 - bits);
                var first = network.Value & ~(size - 1) & 0xFFFFFFFFL;
                return new IPInterval(first, first + size - 1);
            }
            var ip = ToNumber(text);
            return ip.HasValue ? new IPInterval(ip.Value, ip.Value) : null;
        }

        public IEnumerator<string> GetEnumerator()
        {
            for (var ip = StartIP; ip <= EndIP; ip++)
                yield return ToText(ip);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override string ToString()
        {
            return StartIP == EndIP ? ToText(StartIP) : ToText(StartIP) + "-" + ToText(EndIP);
        }

        private static long? ToNumber(string text)
        {
            if (!IPAddress.TryParse((text ?? string.Empty).Trim(), out var address) || address.AddressFamily != AddressFamily.InterNetwork)
                return null;
            var bytes = address.GetAddressBytes();
            return ((long)bytes[0] << 24) | ((long)bytes[1] << 16) | ((long)bytes[2] << 8) | bytes[3];
        }

        private static string ToText(long ip)
        {
            return string.Join(".", (ip >> 24) & 0xFF, (ip >> 16) & 0xFF, (ip >> 8) & 0xFF, ip & 0xFF);
        }
    }
}

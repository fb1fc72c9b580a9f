using System;
using System.Globalization;
using System.Net;

namespace LS
{
    /// <summary>
    /// An IPv4 address range: one address ("10.0.0.5"), a range ("10.0.0.1-10.0.0.254") or a
    /// network ("10.0.0.0/24"), as numbers for comparison.
    /// </summary>
    public class IPInterval
    {
        public IPInterval(long startIP, long endIP)
        {
            StartIP = startIP;
            EndIP = endIP;
        }

        public long StartIP { get; private set; }
        public long EndIP { get; private set; }

        /// <summary>
        /// Whether the address (as a number) lies in the range.
        /// </summary>
        public bool In(long ip)
        {
            return ip >= StartIP && ip <= EndIP;
        }

        /// <summary>
        /// The range the text describes, or null when it is not an IPv4 address, range or
        /// network.
        /// </summary>
        public static IPInterval Parse(string text)
        {
            text = (text ?? "").Trim();
            int dash = text.IndexOf('-');
            if (dash > 0)
            {
                long? start = ToNumber(text.Substring(0, dash));
                long? end = ToNumber(text.Substring(dash + 1));
                return start.HasValue && end.HasValue ? new IPInterval(Math.Min(start.Value, end.Value), Math.Max(start.Value, end.Value)) : null;
            }
            int slash = text.IndexOf('/');
            if (slash > 0)
            {
                long? network = ToNumber(text.Substring(0, slash));
                int bits;
                if (!network.HasValue || !int.TryParse(text.Substring(slash + 1), NumberStyles.None, CultureInfo.InvariantCulture, out bits) || bits < 0 || bits > 32)
                {
                    return null;
                }
                long size = 1L << (32 - bits);
                long first = network.Value & ~(size - 1) & 0xFFFFFFFFL;
                return new IPInterval(first, first + size - 1);
            }
            long? ip = ToNumber(text);
            return ip.HasValue ? new IPInterval(ip.Value, ip.Value) : null;
        }

        private static long? ToNumber(string text)
        {
            IPAddress address;
            if (!IPAddress.TryParse((text ?? "").Trim(), out address) || address.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
            {
                return null;
            }
            byte[] bytes = address.GetAddressBytes();
            return ((long)bytes[0] << 24) | ((long)bytes[1] << 16) | ((long)bytes[2] << 8) | bytes[3];
        }
    }
}

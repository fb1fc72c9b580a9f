using System.Collections.Generic;
using System.Linq;
using Ralvorix.PassiveScanning.Tools;

internal static partial class PacketParser
{
    /// <summary>
    /// Reads DHCPv6 vendor options: each is a 16-bit code and a 16-bit length, both big-endian, then
    /// that many data bytes, returned as text. Reading stops where an option no longer fits.
    /// </summary>
    private static IEnumerable<string> EnumerateStrings(byte[] data)
    {
        int index = 0;
        while (index + 4 <= data.Length)
        {
            int length = (ushort)BigEndianBitConverter.ToShort(data, index + 2);
            index += 4;
            if (index + length > data.Length)
            {
                yield break;
            }

            yield return ByteArrayExtensions.ToString(data.Skip(index).Take(length).ToArray(), StringType.Text);
            index += length;
        }
    }
}

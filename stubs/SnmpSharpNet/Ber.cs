// Part of the SnmpSharpNet stand-in (SnmpSharpNet, not served): BER encoding and decoding of the SNMP types.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace SnmpSharpNet
{
    internal static class Ber
    {
        internal const byte Integer = 0x02;
        internal const byte OctetStringTag = 0x04;
        internal const byte NullTag = 0x05;
        internal const byte ObjectId = 0x06;
        internal const byte Sequence = 0x30;
        internal const byte IpAddressTag = 0x40;
        internal const byte Counter32Tag = 0x41;
        internal const byte Gauge32Tag = 0x42;
        internal const byte TimeTicksTag = 0x43;
        internal const byte OpaqueTag = 0x44;
        internal const byte Counter64Tag = 0x46;
        internal const byte NoSuchObjectTag = 0x80;
        internal const byte NoSuchInstanceTag = 0x81;
        internal const byte EndOfMibViewTag = 0x82;

        internal static void Write(Stream output, byte tag, byte[] content)
        {
            output.WriteByte(tag);
            var length = content.Length;
            if (length < 0x80)
            {
                output.WriteByte((byte)length);
            }
            else
            {
                var bytes = new List<byte>();
                for (var l = length; l > 0; l >>= 8)
                    bytes.Insert(0, (byte)(l & 0xFF));
                output.WriteByte((byte)(0x80 | bytes.Count));
                output.Write(bytes.ToArray(), 0, bytes.Count);
            }
            output.Write(content, 0, content.Length);
        }

        internal static byte[] Signed(long value)
        {
            var bytes = new List<byte>();
            do
            {
                bytes.Insert(0, (byte)(value & 0xFF));
                value >>= 8;
            }
            while (!(value == 0 && (bytes[0] & 0x80) == 0) && !(value == -1 && (bytes[0] & 0x80) != 0));
            return bytes.ToArray();
        }

        internal static byte[] Unsigned(ulong value)
        {
            var bytes = new List<byte>();
            do
            {
                bytes.Insert(0, (byte)(value & 0xFF));
                value >>= 8;
            }
            while (value != 0);
            if ((bytes[0] & 0x80) != 0)
                bytes.Insert(0, 0);
            return bytes.ToArray();
        }

        internal static long ReadSigned(byte[] content)
        {
            long value = content.Length > 0 && (content[0] & 0x80) != 0 ? -1 : 0;
            foreach (var b in content)
                value = (value << 8) | b;
            return value;
        }

        internal static ulong ReadUnsigned(byte[] content)
        {
            ulong value = 0;
            foreach (var b in content)
                value = (value << 8) | b;
            return value;
        }

        /// <summary>Reads one TLV at offset and moves offset past it.</summary>
        internal static byte Read(byte[] buffer, ref int offset, out byte[] content)
        {
            if (offset + 2 > buffer.Length)
                throw new FormatException("Truncated BER value.");
            var tag = buffer[offset++];
            int length = buffer[offset++];
            if ((length & 0x80) != 0)
            {
                var count = length & 0x7F;
                if (count == 0 || count > 4 || offset + count > buffer.Length)
                    throw new FormatException("Bad BER length.");
                length = 0;
                for (var i = 0; i < count; i++)
                    length = (length << 8) | buffer[offset++];
            }
            if (length < 0 || offset + length > buffer.Length)
                throw new FormatException("Truncated BER value.");
            content = new byte[length];
            Buffer.BlockCopy(buffer, offset, content, 0, length);
            offset += length;
            return tag;
        }

        /// <summary>Makes the typed value for a decoded varbind value.</summary>
        internal static AsnType Value(byte tag, byte[] content)
        {
            switch (tag)
            {
                case Integer: return new Integer32((int)ReadSigned(content));
                case OctetStringTag: return new OctetString(content);
                case NullTag: return new Null();
                case ObjectId: return Oid.FromBer(content);
                case IpAddressTag: return new IpAddress(content);
                case Counter32Tag: return new Counter32((uint)ReadUnsigned(content));
                case Gauge32Tag: return new Gauge32((uint)ReadUnsigned(content));
                case TimeTicksTag: return new TimeTicks((uint)ReadUnsigned(content));
                case OpaqueTag: return new Opaque(content);
                case Counter64Tag: return new Counter64(ReadUnsigned(content));
                case NoSuchObjectTag: return new NoSuchObject();
                case NoSuchInstanceTag: return new NoSuchInstance();
                case EndOfMibViewTag: return new EndOfMibView();
                default: throw new FormatException("Unknown SNMP value type 0x" + tag.ToString("X2") + ".");
            }
        }
    }
}

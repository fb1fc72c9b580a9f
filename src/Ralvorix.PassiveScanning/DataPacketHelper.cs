/*
 * Parses DHCP traffic carried in UDP packets into a DhcpPacketInfo, then maps it onto the domain's
 * Dhcpv4Info or Dhcpv6Info. GetPayloadBytes supplies the raw bytes. ParseDhcpv4Packet or
 * ParseDhcpv6Packet walks the option area and fills a DhcpPacketInfo through its setters.
 * ToDhcpv4Info or ToDhcpv6Info then copies the collected fields out. Both parsers return null
 * instead of throwing for short, unrecognised or malformed payloads, so callers must check for
 * null before converting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.PassiveScanning.Domain;
using Ralvorix.PassiveScanning.Tools;
using PrineMex.Utilities.ELinq;
using PacketDotNet;

/// <summary>
/// Mutable holder filled by both parsers. Fields whose options never appear stay null, or 0 for
/// ipVersion and messageType.
/// </summary>
internal sealed class DhcpPacketInfo
{
    private int ipVersion;
    private string dhcpParameters;
    private string dhcpVendor;
    private string dhcpHostName;
    private string duid;
    /// <summary>
    /// Both DHCPv6 options 16 and 17 set this, so when both appear the later one in the packet
    /// wins.
    /// </summary>
    private int? enterpriseNumber;
    /// <summary>
    /// Created on the first DHCPv6 option 6; any repeated option 6 appends to the same list.
    /// </summary>
    private List<short> optionRequestList;
    private string vendorData;
    private string vendorOptionData;
    private int messageType;

    public int GetIpVersion()
    {
        return ipVersion;
    }

    public void SetIpVersion(int value)
    {
        ipVersion = value;
    }

    public string GetDhcpParameters()
    {
        return dhcpParameters;
    }

    public void SetDhcpParameters(string value)
    {
        dhcpParameters = value;
    }

    public string GetDhcpVendor()
    {
        return dhcpVendor;
    }

    public void SetDhcpVendor(string value)
    {
        dhcpVendor = value;
    }

    public string GetDhcpHostName()
    {
        return dhcpHostName;
    }

    public void SetDhcpHostName(string value)
    {
        dhcpHostName = value;
    }

    public string GetDuid()
    {
        return duid;
    }

    public void SetDuid(string value)
    {
        duid = value;
    }

    public int? GetEnterpriseNumber()
    {
        return enterpriseNumber;
    }

    public void SetEnterpriseNumber(int? value)
    {
        enterpriseNumber = value;
    }

    public List<short> GetOptionRequestList()
    {
        return optionRequestList;
    }

    public void SetOptionRequestList(List<short> value)
    {
        optionRequestList = value;
    }

    public string GetVendorData()
    {
        return vendorData;
    }

    public void SetVendorData(string value)
    {
        vendorData = value;
    }

    public string GetVendorOptionData()
    {
        return vendorOptionData;
    }

    public void SetVendorOptionData(string value)
    {
        vendorOptionData = value;
    }

    public int GetMessageType()
    {
        return messageType;
    }

    public void SetMessageType(int value)
    {
        messageType = value;
    }
}

internal static partial class PacketParser
{
    /// <summary>
    /// Accepted values of the first payload byte; any other value makes the matching parser return
    /// null.
    /// </summary>
    private static readonly byte[] ValidDhcpv4Opcodes = new byte[] { 1, 3, 8 };
    private static readonly byte[] ValidDhcpv6Opcodes = new byte[] { 1 };

    internal static DhcpPacketInfo ParseDhcpv4Packet(UdpPacket packet)
    {
        byte[] payload = GetPayloadBytes(packet);
        // A DHCPv4 message has a fixed header plus a four-byte magic cookie, so options begin at
        // offset 240. Requiring more than 240 bytes guarantees at least one option byte.
        if (EnumerableExtensions.IsNullOrEmpty(payload) || payload.Length <= 240)
        {
            return null;
        }

        if (!ValidDhcpv4Opcodes.Contains(payload[0]))
        {
            return null;
        }

        DhcpPacketInfo info = new DhcpPacketInfo();
        info.SetMessageType(payload[0]);
        info.SetIpVersion(4);

        // A read past the end of the options array, such as a missing end marker or a length that
        // runs past the data, throws, and the catch turns it into a null result.
        try
        {
            byte[] options = payload.Skip(240).ToArray();
            int index = 0;
            // Each option is a code byte, a length byte and then that many value bytes; the walk
            // stops at code 255. For options 12, 3, 'a', 'b', 'c', 255, the host name becomes the
            // text "abc", index moves to 5, and the next code read is 255.
            byte code = options[index++];
            while (code != 255)
            {
                byte length = options[index++];
                switch (code)
                {
                    case 55:
                        // Option 55 is the parameter request list. Each requested code is written
                        // as its decimal number and joined with the separator string from
                        // StringDecryptor.Decrypt.
                        info.SetDhcpParameters(string.Join(StringDecryptor.Decrypt(-264973919), options.Skip(index).Take(length)));
                        break;
                    case 60:
                        // Option 60 is the vendor class identifier, decoded as text.
                        info.SetDhcpVendor(ByteArrayExtensions.ToString(options.Skip(index).Take(length).ToArray(), StringType.Text));
                        break;
                    case 12:
                        // Option 12 is the client host name, decoded as text.
                        info.SetDhcpHostName(ByteArrayExtensions.ToString(options.Skip(index).Take(length).ToArray(), StringType.Text));
                        break;
                }

                index += length;
                code = options[index++];
            }

            return info;
        }
        catch
        {
            return null;
        }
    }

    internal static DhcpPacketInfo ParseDhcpv6Packet(UdpPacket packet)
    {
        byte[] payload = GetPayloadBytes(packet);
        // A DHCPv6 message starts with a one-byte message type and a three-byte transaction id, so
        // options begin at offset 4.
        if (EnumerableExtensions.IsNullOrEmpty(payload) || payload.Length <= 4)
        {
            return null;
        }

        try
        {
            if (!ValidDhcpv6Opcodes.Contains(payload[0]))
            {
                return null;
            }

            DhcpPacketInfo info = new DhcpPacketInfo();
            info.SetMessageType(payload[0]);
            info.SetIpVersion(6);

            short length;
            // Each option is a two-byte big-endian code and a two-byte length, followed by the
            // data. The loop increment skips over the data after the switch has read it.
            for (int index = 4; index < payload.Length; index += length)
            {
                short code = BigEndianBitConverter.ToShort(payload, index);
                index += 2;
                length = BigEndianBitConverter.ToShort(payload, index);
                index += 2;
                // The length is read as a signed short, so any value of 32768 or more comes out
                // negative and the whole packet is rejected.
                if (length < 0)
                {
                    return null;
                }

                switch (code)
                {
                    case 1:
                        // Option 1 is the client identifier, stored as lowercase hex.
                        info.SetDuid(ByteArrayExtensions.ToString(payload.Skip(index).Take(length).ToArray(), StringType.Hex).ToLowerInvariant());
                        break;
                    case 6:
                        if (info.GetOptionRequestList() == null)
                        {
                            info.SetOptionRequestList(new List<short>());
                        }

                        // Option 6 carries two-byte option codes, so a length of 4 adds two
                        // entries.
                        for (int offset = 0; offset < length; offset += 2)
                        {
                            info.GetOptionRequestList().Add(BigEndianBitConverter.ToShort(payload, index + offset));
                        }
                        break;
                    case 16:
                        // Options 16 and 17 start with a four-byte big-endian enterprise number,
                        // so the remaining length - 4 bytes hold the vendor data.
                        info.SetEnterpriseNumber(BigEndianBitConverter.ToInt(payload.Skip(index).Take(4).ToArray(), 0));
                        info.SetVendorData(ByteArrayExtensions.ToString(payload.Skip(index + 4).Take(length - 4).ToArray(), StringType.Text));
                        break;
                    case 17:
                        info.SetEnterpriseNumber(BigEndianBitConverter.ToInt(payload.Skip(index).Take(4).ToArray(), 0));
                        // The vendor option bytes are split by EnumerateStrings and joined with
                        // the same separator as DHCPv4 option 55.
                        info.SetVendorOptionData(string.Join(StringDecryptor.Decrypt(-264973919), EnumerateStrings(payload.Skip(index + 4).Take(length - 4).ToArray())));
                        break;
                    case 39:
                        // Option 39 begins with a one-byte flags field, which is skipped here so
                        // only the name bytes remain.
                        info.SetDhcpHostName(ByteArrayExtensions.ToString(payload.Skip(index + 1).Take(length - 1).ToArray(), StringType.Text));
                        break;
                }
            }

            return info;
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Copies the four DHCPv4 fields; info must not be null.
    /// </summary>
    internal static Dhcpv4Info ToDhcpv4Info(DhcpPacketInfo info)
    {
        return new Dhcpv4Info
        {
            MessageType = info.GetMessageType(),
            DhcpParameters = info.GetDhcpParameters(),
            DhcpVendor = info.GetDhcpVendor(),
            DhcpHostName = info.GetDhcpHostName()
        };
    }

    /// <summary>
    /// The enterprise number becomes its decimal string. A missing or empty option request list
    /// becomes null, not an empty string.
    /// </summary>
    internal static Dhcpv6Info ToDhcpv6Info(DhcpPacketInfo info, IManufactorProvider manufactorProvider)
    {
        int? enterpriseNumber = info.GetEnterpriseNumber();
        Dhcpv6Info result = new Dhcpv6Info
        {
            DUID = info.GetDuid(),
            EnterpriseNumber = enterpriseNumber.HasValue ? enterpriseNumber.Value.ToString() : null,
            OptionRequestList = info.GetOptionRequestList() != null && CollectionHelpers.HasItems(info.GetOptionRequestList())
                ? string.Join(StringDecryptor.Decrypt(-264973919), info.GetOptionRequestList())
                : null,
            MessageType = info.GetMessageType(),
            VendorData = info.GetVendorData(),
            VendorOptionData = info.GetVendorOptionData()
        };

        string vendor;
        // Vendor stays unset when there is no enterprise number or the provider cannot resolve it.
        if (enterpriseNumber.HasValue && manufactorProvider.TryGetEnterpriseNumberVendor(enterpriseNumber.Value, out vendor))
        {
            result.Vendor = vendor;
        }

        return result;
    }

    /// <summary>
    /// Prefers the bytes of a nested payload packet and falls back to the raw payload data. Returns
    /// null when neither has bytes, which both parsers treat as no DHCP data.
    /// </summary>
    private static byte[] GetPayloadBytes(Packet packet)
    {
        if (packet == null)
        {
            return null;
        }

        if (packet.PayloadPacket != null)
        {
            byte[] bytes = packet.PayloadPacket.Bytes;
            if (bytes != null && bytes.Length != 0)
            {
                return packet.PayloadPacket.Bytes;
            }
        }

        byte[] data = packet.PayloadData;
        if (data != null && data.Length != 0)
        {
            return packet.PayloadData;
        }

        return null;
    }
}

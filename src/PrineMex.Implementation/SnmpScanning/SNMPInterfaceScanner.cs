/*
 * Builds a list of network interfaces for one device from SNMP walks. Each interface gets its
 * attributes, IP addresses and masks, a default gateway, connected device MAC addresses and VLAN
 * names. GetSnmpInterfaces drives the whole scan. It first reads VLAN names and lets GetSnmpVlans
 * fill shared per-VLAN forwarding, MAC and port tables. It then reads the interface table and the
 * address table, and joins everything on the interface Index string. The helper walks reduce each
 * returned OID either to its last component (TestSNMPwalk) or to a packed ulong of its suffix
 * (SnmpWalk), and those keys are what the joins match on.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using PrineMex.Domain;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Logging;
using SnmpSharpNet;

namespace PrineMex.SnmpScanning;

public class SnmpInterfaceScanner
{
  /// <summary>
  /// Order matters: GetSnmpVlans may add a placeholder entry to vlanNames, and the fallback VLAN
  /// block at the end checks for that entry. Each optional step is wrapped in its own try, so a
  /// failing walk is logged and the interfaces keep whatever was already filled.
  /// </summary>
  public List<InterfaceInfo> GetSnmpInterfaces(SnmpProvider provider)
  {
    // The result may be empty. In that case GetSnmpVlans turns it into the single entry "1" →
    // null, and that entry is what triggers the fallback VLAN scan further down.
    Dictionary<string, string> vlanNames = SnmpInterfaceScanner.TestSNMPwalk(provider, "1.3.6.1.4.1.9.9.46.1.3.1.1.4", "", 20);
    Dictionary<ulong, string> arpTable = new Dictionary<ulong, string>();
    Dictionary<string, Dictionary<ulong, string>> arpTableByVlan = new Dictionary<string, Dictionary<ulong, string>>();
    Dictionary<string, Dictionary<string, string>> portsByVlan = new Dictionary<string, Dictionary<string, string>>();
    // Fills three tables. arpTableByVlan maps a forwarding key to a bridge port for each VLAN.
    // arpTable maps the same key to a formatted MAC and is shared by all VLANs. portsByVlan maps a
    // bridge port to an interface index for each VLAN.
    SnmpInterfaceScanner.GetSnmpVlans(provider, vlanNames, arpTableByVlan, arpTable, portsByVlan);
    List<InterfaceInfo> snmpInterfaces = SnmpInterfaceScanner.ReadInterfaceTable(provider);
    List<SnmpInterfaceScanner.IpAddressEntry> addressesFromProvider = SnmpInterfaceScanner.GetAddressesFromProvider(provider);
    foreach (InterfaceInfo interfaceInfo in snmpInterfaces)
    {
      interfaceInfo.connectedDevices = new List<string>();
      interfaceInfo.vlans = new List<string>();
      foreach (KeyValuePair<string, string> keyValuePair in vlanNames)
      {
        if (arpTableByVlan.ContainsKey(keyValuePair.Key))
        {
          foreach (KeyValuePair<ulong, string> bridgeEntry in arpTableByVlan[keyValuePair.Key])
          {
            // A device counts as connected to this interface only when the VLAN has a port map and
            // the entry's bridge port is in it. The entry's key must also have a MAC, and the
            // mapped index must equal this interface's Index.
            if (portsByVlan.ContainsKey(keyValuePair.Key) && portsByVlan[keyValuePair.Key].ContainsKey(bridgeEntry.Value) && arpTable.ContainsKey(bridgeEntry.Key) && portsByVlan[keyValuePair.Key][bridgeEntry.Value] == interfaceInfo.Index)
            {
              // MACs that belong to one of the device's own interfaces are not listed as connected
              // devices, and duplicates are dropped.
              if (!snmpInterfaces.Any<InterfaceInfo>(i => i.PhysAddress == arpTable[bridgeEntry.Key]) && !interfaceInfo.connectedDevices.Contains(arpTable[bridgeEntry.Key]))
                interfaceInfo.connectedDevices.Add(arpTable[bridgeEntry.Key]);
              // The placeholder VLAN has a null name, so it adds no VLAN to the interface.
              if (keyValuePair.Value != null && !interfaceInfo.vlans.Contains(keyValuePair.Value))
                interfaceInfo.vlans.Add(keyValuePair.Value);
            }
          }
        }
      }
      foreach (SnmpInterfaceScanner.IpAddressEntry address in addressesFromProvider)
      {
        if (address.GetIndex() == interfaceInfo.Index)
        {
          if (string.IsNullOrWhiteSpace(interfaceInfo.IpAddress))
          {
            interfaceInfo.IpAddress = address.GetIpAddress();
            interfaceInfo.Mask = address.GetMask();
          }
          else
          {
            interfaceInfo.IpAddress = interfaceInfo.IpAddress + ";" + address.GetIpAddress();
            interfaceInfo.Mask = interfaceInfo.Mask + ";" + address.GetMask();
          }
        }
      }
      try
      {
        // Both route walks run again for every interface, inside a try that covers only this
        // interface. A failure here leaves DefaultGateway unset and does not stop the scan.
        Dictionary<string, string> cidrRouteIfIndexes = SnmpInterfaceScanner.TestSNMPwalk(provider, "1.3.6.1.2.1.4.24.4.1.5.0.0.0.0", "", 20);
        Dictionary<string, string> routeIfIndexes = SnmpInterfaceScanner.TestSNMPwalk(provider, "1.3.6.1.2.1.4.21.1.2.0.0.0.0", "", 20);
        // The results of the first walk are used whenever it returned anything. The CIDR walk is
        // consulted only when that one is empty.
        if (routeIfIndexes.Count >= 1)
        {
          foreach (KeyValuePair<string, string> route in routeIfIndexes)
          {
            if (route.Value == interfaceInfo.Index)
            {
              // Only the first value returned by the next-hop walk is taken. The walk itself does
              // not depend on which route matched.
              foreach (KeyValuePair<Oid, AsnType> nextHop in provider.Walk("1.3.6.1.2.1.4.21.1.7.0.0.0.0", "", 20))
              {
                interfaceInfo.DefaultGateway = nextHop.Value.ToString();
                break;
              }
            }
          }
        }
        else if (cidrRouteIfIndexes.Count >= 1)
        {
          foreach (KeyValuePair<string, string> cidrRoute in cidrRouteIfIndexes)
          {
            if (cidrRoute.Value == interfaceInfo.Index)
            {
              foreach (KeyValuePair<Oid, AsnType> nextHop in provider.Walk("1.3.6.1.2.1.4.24.4.1.4.0.0.0.0", "", 20))
              {
                interfaceInfo.DefaultGateway = nextHop.Value.ToString();
                break;
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        Logging.DBG(ex, "Could not scan ipRoute Next Hop");
      }
    }
    // True only when GetSnmpVlans had to insert its "1" → null placeholder. VLAN names and
    // membership then come from different walks.
    if (vlanNames.Count == 1 && vlanNames.Values.First<string>() == null)
    {
      try
      {
        // vlanNames is replaced here, so the later lookups resolve IDs against this table. An ID
        // with no name becomes "Vlan <id>".
        vlanNames = SnmpInterfaceScanner.TestSNMPwalk(provider, "1.3.6.1.2.1.17.7.1.4.3.1.1", "", 20);
        foreach (KeyValuePair<string, string> keyValuePair in SnmpInterfaceScanner.TestSNMPwalk(provider, "1.3.6.1.2.1.17.7.1.4.2.1.4.0", "", 20))
        {
          string vlanName;
          if (vlanNames.ContainsKey(keyValuePair.Key))
          {
            vlanName = vlanNames[keyValuePair.Key];
          }
          else
          {
            vlanName = "Vlan " + keyValuePair.Key;
          }
          int index = 0;
          // Each value is a space-separated string of hex bytes, and each bit marks one port, most
          // significant bit first. For example, "80 01" sets port 1 (byte 0, bit 0) and port 16
          // (byte 1, bit 7: 8*1+7+1). The port number is compared directly with the interface
          // Index.
          foreach (string s in keyValuePair.Value.Trim().Split(' '))
          {
            // A token that is not hex throws, and the catch below then abandons the rest of this
            // membership scan.
            byte portBits = byte.Parse(s, NumberStyles.HexNumber);
            for (int bit = 0; bit < 8; ++bit)
            {
              if ((portBits & 1 << 7 - bit) != 0)
              {
                int portOffset = 8 * index;
                string port = (portOffset + bit + 1).ToString() ?? "";
                foreach (InterfaceInfo interfaceInfo in snmpInterfaces)
                {
                  if (interfaceInfo.Index == port && !interfaceInfo.vlans.Contains(vlanName))
                    interfaceInfo.vlans.Add(vlanName);
                }
              }
            }
            ++index;
          }
        }
      }
      catch (Exception ex)
      {
        Logging.DBG(ex, "Could not scan vlan membership 1");
      }
      try
      {
        // Here the key is the interface index and the value is the VLAN ID, the reverse of the
        // bitmap walk above.
        foreach (KeyValuePair<string, string> keyValuePair in SnmpInterfaceScanner.TestSNMPwalk(provider, "1.3.6.1.2.1.17.7.1.4.5.1.1", "", 20))
        {
          string vlanName;
          if (vlanNames.ContainsKey(keyValuePair.Value))
          {
            vlanName = vlanNames[keyValuePair.Value];
          }
          else
          {
            vlanName = "Vlan " + keyValuePair.Value;
          }
          string key = keyValuePair.Key;
          foreach (InterfaceInfo interfaceInfo in snmpInterfaces)
          {
            if (interfaceInfo.Index == key && !interfaceInfo.vlans.Contains(vlanName))
              interfaceInfo.vlans.Add(vlanName);
          }
        }
      }
      catch (Exception ex)
      {
        Logging.DBG(ex, "Could not scan vlan membership 2");
      }
    }
    try
    {
      // Runs whether or not the fallback ran, and resolves names against whichever vlanNames table
      // is current at this point.
      foreach (KeyValuePair<string, string> keyValuePair in SnmpInterfaceScanner.TestSNMPwalk(provider, "1.3.6.1.4.1.9.9.68.1.2.2.1.2", "", 20))
      {
        string vlanName;
        if (vlanNames.ContainsKey(keyValuePair.Value))
        {
          vlanName = vlanNames[keyValuePair.Value];
        }
        else
        {
          vlanName = "Vlan " + keyValuePair.Value;
        }
        string key = keyValuePair.Key;
        foreach (InterfaceInfo interfaceInfo in snmpInterfaces)
        {
          if (interfaceInfo.Index == key && !interfaceInfo.vlans.Contains(vlanName))
            interfaceInfo.vlans.Add(vlanName);
        }
      }
    }
    catch (Exception ex)
    {
      Logging.DBG(ex, "Could not scan vlan membership 3");
    }
    return snmpInterfaces;
  }

  /// <summary>
  /// Two paths. With no known VLANs, one "1" entry is read using the empty community. Otherwise
  /// each listed VLAN is queried by passing its key as the community argument. Forwarding entries
  /// read for the same key in a later walk or a later VLAN never overwrite earlier ones.
  /// </summary>
  private static void GetSnmpVlans(
    SnmpProvider provider,
    Dictionary<string, string> vlanChecklist,
    Dictionary<string, Dictionary<ulong, string>> arpTableByVlan,
    Dictionary<ulong, string> arpTable,
    Dictionary<string, Dictionary<string, string>> iPathtoIfIndex)
  {
    if (vlanChecklist.Count == 0)
    {
      // The null name marks this entry as a placeholder for GetSnmpInterfaces.
      vlanChecklist.Add("1", null);
      Dictionary<ulong, string> defaultTable = SnmpInterfaceScanner.SnmpWalk(provider, "1.3.6.1.2.1.17.4.3.1.2", "", 20);
      // Entries from the second walk are added only for keys the first walk did not return.
      foreach (KeyValuePair<ulong, string> keyValuePair in SnmpInterfaceScanner.SnmpWalk(provider, "1.3.6.1.2.1.17.7.1.2.2.1.2", "", 20))
      {
        if (!defaultTable.ContainsKey(keyValuePair.Key))
          defaultTable.Add(keyValuePair.Key, keyValuePair.Value);
      }
      arpTableByVlan.Add("1", defaultTable);
      foreach (KeyValuePair<ulong, string> keyValuePair in SnmpInterfaceScanner.SnmpWalk(provider, "1.3.6.1.2.1.17.4.3.1.1", "", 20))
      {
        if (!arpTable.ContainsKey(keyValuePair.Key))
          arpTable.Add(keyValuePair.Key, DeviceHelpers.FormatMacAddress(keyValuePair.Value));
      }
      // Keys that have no walked MAC get one rebuilt from the key itself, which only gives a MAC
      // when the OID suffix was six components.
      foreach (KeyValuePair<ulong, string> keyValuePair in defaultTable)
      {
        if (!arpTable.ContainsKey(keyValuePair.Key))
          arpTable.Add(keyValuePair.Key, DeviceHelpers.FormatMacAddress(SnmpInterfaceScanner.ConvertToMacAddress(keyValuePair.Key)));
      }
      Dictionary<string, string> defaultPorts = SnmpInterfaceScanner.TestSNMPwalk(provider, "1.3.6.1.2.1.17.1.4.1.2", "", 20);
      iPathtoIfIndex.Add("1", defaultPorts);
      return;
    }
    // Uses ElementAt by position because the loop reads keys from a dictionary. The loop does not
    // add to or remove from that dictionary.
    for (int index = 0; index < vlanChecklist.Count; ++index)
    {
      string vlan = vlanChecklist.ElementAt<KeyValuePair<string, string>>(index).Key;
      // VLANs keyed "Null", and VLANs that give no reply to SnmpSetCheck, get no entries in any
      // table. The ContainsKey checks in GetSnmpInterfaces skip them.
      if (!(vlan == "Null") && SnmpInterfaceScanner.SnmpSetCheck(provider, vlan))
      {
        Dictionary<ulong, string> vlanTable = SnmpInterfaceScanner.SnmpWalk(provider, "1.3.6.1.2.1.17.4.3.1.2", vlan, 20);
        foreach (KeyValuePair<ulong, string> keyValuePair in SnmpInterfaceScanner.SnmpWalk(provider, "1.3.6.1.2.1.17.7.1.2.2.1.2", vlan, 20))
        {
          if (!vlanTable.ContainsKey(keyValuePair.Key))
            vlanTable.Add(keyValuePair.Key, keyValuePair.Value);
        }
        arpTableByVlan.Add(vlan, vlanTable);
        foreach (KeyValuePair<ulong, string> keyValuePair in SnmpInterfaceScanner.SnmpWalk(provider, "1.3.6.1.2.1.17.4.3.1.1", vlan, 20))
        {
          if (!arpTable.ContainsKey(keyValuePair.Key))
            arpTable.Add(keyValuePair.Key, DeviceHelpers.FormatMacAddress(keyValuePair.Value));
        }
        foreach (KeyValuePair<ulong, string> keyValuePair in vlanTable)
        {
          if (!arpTable.ContainsKey(keyValuePair.Key))
            arpTable.Add(keyValuePair.Key, DeviceHelpers.FormatMacAddress(SnmpInterfaceScanner.ConvertToMacAddress(keyValuePair.Key)));
        }
        Dictionary<string, string> vlanPorts = SnmpInterfaceScanner.TestSNMPwalk(provider, "1.3.6.1.2.1.17.1.4.1.2", vlan, 20);
        iPathtoIfIndex.Add(vlan, vlanPorts);
      }
    }
  }

  private static List<InterfaceInfo> ReadInterfaceTable(SnmpProvider provider)
  {
    // Interfaces are keyed by the last OID component, and each walked value becomes Index. Every
    // later column walk attaches its value only to keys already found here.
    Dictionary<string, InterfaceInfo> interfacesByIndex = SnmpInterfaceScanner.TestSNMPwalk(provider, "1.3.6.1.2.1.2.2.1.1", "", 20).ToDictionary<KeyValuePair<string, string>, string, InterfaceInfo>(x => x.Key, x => new InterfaceInfo()
    {
      Index = x.Value
    });
    int count = interfacesByIndex.Count;
    // With no index rows, a single Get is tried instead. At most one interface is returned,
    // carrying only a raw PhysAddress, and it is skipped when the value is blank or "null".
    if (count <= 0)
    {
      List<InterfaceInfo> interfaces = new List<InterfaceInfo>();
      AsnType asnType = provider.Get("1.3.6.1.2.1.2.2.1.6", string.Empty);
      if (asnType != null)
      {
        string physAddress = asnType.ToString();
        if (!string.IsNullOrWhiteSpace(physAddress) && !(physAddress.Trim().ToLowerInvariant() == "null"))
          interfaces.Add(new InterfaceInfo()
          {
            PhysAddress = physAddress
          });
      }
      return interfaces;
    }
    // The number of index rows is used as the result limit for every column walk.
    foreach (KeyValuePair<string, string> keyValuePair in SnmpInterfaceScanner.TestSNMPwalk(provider, "1.3.6.1.2.1.2.2.1.2", "", count))
    {
      if (interfacesByIndex.ContainsKey(keyValuePair.Key))
        interfacesByIndex[keyValuePair.Key].Descr = keyValuePair.Value;
    }
    foreach (KeyValuePair<string, string> keyValuePair in SnmpInterfaceScanner.TestSNMPwalk(provider, "1.3.6.1.2.1.2.2.1.3", "", count))
    {
      if (interfacesByIndex.ContainsKey(keyValuePair.Key))
        interfacesByIndex[keyValuePair.Key].Type = keyValuePair.Value;
    }
    foreach (KeyValuePair<string, string> keyValuePair in SnmpInterfaceScanner.TestSNMPwalk(provider, "1.3.6.1.2.1.2.2.1.4", "", count))
    {
      if (interfacesByIndex.ContainsKey(keyValuePair.Key))
        interfacesByIndex[keyValuePair.Key].MTU = keyValuePair.Value;
    }
    foreach (KeyValuePair<string, string> keyValuePair in SnmpInterfaceScanner.TestSNMPwalk(provider, "1.3.6.1.2.1.2.2.1.5", "", count))
    {
      if (interfacesByIndex.ContainsKey(keyValuePair.Key))
        interfacesByIndex[keyValuePair.Key].Speed = keyValuePair.Value;
    }
    foreach (KeyValuePair<string, string> keyValuePair in SnmpInterfaceScanner.TestSNMPwalk(provider, "1.3.6.1.2.1.2.2.1.6", "", count))
    {
      // MACs from the walk are formatted here. The fallback path above and the re-read below store
      // the raw value.
      if (interfacesByIndex.ContainsKey(keyValuePair.Key))
        interfacesByIndex[keyValuePair.Key].PhysAddress = DeviceHelpers.FormatMacAddress(keyValuePair.Value);
    }
    foreach (KeyValuePair<string, string> keyValuePair in SnmpInterfaceScanner.TestSNMPwalk(provider, "1.3.6.1.2.1.2.2.1.7", "", count))
    {
      if (interfacesByIndex.ContainsKey(keyValuePair.Key))
        interfacesByIndex[keyValuePair.Key].AdminStatus = keyValuePair.Value;
    }
    foreach (KeyValuePair<string, string> keyValuePair in SnmpInterfaceScanner.TestSNMPwalk(provider, "1.3.6.1.2.1.2.2.1.8", "", count))
    {
      if (interfacesByIndex.ContainsKey(keyValuePair.Key))
        interfacesByIndex[keyValuePair.Key].OperStatus = keyValuePair.Value;
    }
    foreach (KeyValuePair<string, string> keyValuePair in SnmpInterfaceScanner.TestSNMPwalk(provider, "1.3.6.1.2.1.31.1.1.1.18", "", count))
    {
      if (interfacesByIndex.ContainsKey(keyValuePair.Key))
        interfacesByIndex[keyValuePair.Key].Alias = keyValuePair.Value;
    }
    foreach (KeyValuePair<string, string> keyValuePair in SnmpInterfaceScanner.TestSNMPwalk(provider, "1.3.6.1.2.1.31.1.1.1.1", "", count))
    {
      if (interfacesByIndex.ContainsKey(keyValuePair.Key))
        interfacesByIndex[keyValuePair.Key].Name = keyValuePair.Value;
    }
    foreach (KeyValuePair<string, string> keyValuePair in SnmpInterfaceScanner.TestSNMPwalk(provider, "1.3.6.1.2.1.31.1.1.1.15", "", count))
    {
      if (interfacesByIndex.ContainsKey(keyValuePair.Key))
        interfacesByIndex[keyValuePair.Key].HighSpeed = keyValuePair.Value;
    }
    foreach (InterfaceInfo interfaceInfo in interfacesByIndex.Values)
    {
      // Only interfaces whose formatted address equals this exact string are re-read with a direct
      // Get on their own index.
      if (interfaceInfo.PhysAddress == "00 01 00 00 00 00") {
        AsnType asnType = provider.Get($"1.3.6.1.2.1.2.2.1.6.{interfaceInfo.Index}", string.Empty);
        if (asnType != null)
          interfaceInfo.PhysAddress = asnType.ToString();
      }
    }
    return interfacesByIndex.Values.ToList<InterfaceInfo>();
  }
  private static List<IpAddressEntry> GetAddressesFromProvider(SnmpProvider provider)
  {
    // Entries are keyed by the packed OID suffix that follows each column. The first walk decides
    // which entries exist, and the address and mask walks only fill those keys.
    Dictionary<ulong, IpAddressEntry> entriesByAddress = SnmpInterfaceScanner.SnmpWalk(provider, "1.3.6.1.2.1.4.20.1.2", "", 20).ToDictionary<KeyValuePair<ulong, string>, ulong, IpAddressEntry>(x => x.Key, x =>
    {
      IpAddressEntry entry = new IpAddressEntry();
      entry.SetIndex(x.Value);
      return entry;
    });
    foreach (KeyValuePair<ulong, string> keyValuePair in SnmpInterfaceScanner.SnmpWalk(provider, "1.3.6.1.2.1.4.20.1.1", "", entriesByAddress.Count))
    {
      if (entriesByAddress.ContainsKey(keyValuePair.Key))
        entriesByAddress[keyValuePair.Key].SetIpAddress(keyValuePair.Value);
    }
    foreach (KeyValuePair<ulong, string> keyValuePair in SnmpInterfaceScanner.SnmpWalk(provider, "1.3.6.1.2.1.4.20.1.3", "", entriesByAddress.Count))
    {
      if (entriesByAddress.ContainsKey(keyValuePair.Key))
        entriesByAddress[keyValuePair.Key].SetMask(keyValuePair.Value);
    }
    return entriesByAddress.Values.ToList<IpAddressEntry>();
  }

  private static List<string> GetOntFanQtySnmp(SnmpProvider provider, string baseOid, int maxresult) => provider.Walk(baseOid, string.Empty, maxresult).Values.Select<AsnType, string>(o => o.ToString()).ToList<string>();

  /// <summary>
  /// Keys each result by the last OID component alone, as an invariant-culture string. For example,
  /// an OID ending in .12 gives key "12". Rows sharing a last component overwrite one another, and
  /// the last one wins.
  /// </summary>
  private static Dictionary<string, string> TestSNMPwalk(
    SnmpProvider provider,
    string baseOid,
    string community,
    int maxResult)
  {
    Dictionary<string, string> keysRemovedSnmp = new Dictionary<string, string>();
    foreach (KeyValuePair<Oid, AsnType> keyValuePair in provider.Walk(baseOid, community, maxResult))
    {
      uint[] oidParts = keyValuePair.Key.ToArray();
      string value = keyValuePair.Value.ToString();
      string lastOidPart = oidParts[oidParts.Count<uint>() - 1].ToString(CultureInfo.InvariantCulture);
      keysRemovedSnmp[lastOidPart] = value;
    }
    return keysRemovedSnmp;
  }

  /// <summary>
  /// Keeps only OIDs longer than four components. Each is keyed by its suffix past the base, and
  /// the first value for a key wins.
  /// </summary>
  private static Dictionary<ulong, string> SnmpWalk(
    SnmpProvider provider,
    string baseOid,
    string community,
    int maxResult)
  {
    Oid baseOidSize = new Oid(baseOid);
    Dictionary<ulong, string> valuesByKey = new Dictionary<ulong, string>();
    foreach (KeyValuePair<Oid, AsnType> keyValuePair in provider.Walk(baseOidSize, community, maxResult))
    {
      uint[] oidParts = keyValuePair.Key.ToArray();
      if (oidParts.Length > 4)
      {
        ulong key = SnmpInterfaceScanner.SnmpOidStringToUlongKey(oidParts, baseOidSize.Length);
        if (!valuesByKey.ContainsKey(key))
          valuesByKey.Add(key, keyValuePair.Value.ToString());
      }
    }
    return valuesByKey;
  }

  /// <summary>
  /// Packs each component into 8 bits. For example, suffix 0.26.43.60.77.94 gives 0x001A2B3C4D5E.
  /// Components above 255 carry into the next byte, and more than eight components shift the
  /// earliest ones out of the ulong.
  /// </summary>
  private static ulong SnmpOidStringToUlongKey(uint[] keyFull, int baseSize)
  {
    ulong key = 0;
    for (int index = baseSize; index < keyFull.Length; ++index)
    {
      key <<= 8;
      key += keyFull[index];
    }
    return key;
  }

  /// <summary>
  /// Uses the low six bytes, written from last to first as upper-case zero-padded hex. For example,
  /// 0x001A2B3C4D5E: 5E gives "5E:", then each earlier byte is prefixed, and the trailing colon is
  /// trimmed, giving "00:1A:2B:3C:4D:5E".
  /// </summary>
  private static string ConvertToMacAddress(ulong key)
  {
    string macAddress = "";
    for (int index = 0; index < 6; ++index)
    {
      int lowByte = (int) (key & byte.MaxValue);
      macAddress = lowByte.ToString("X") + ":" + macAddress;
      if (lowByte <= 15)
        macAddress = "0" + macAddress;
      key >>= 8;
    }
    macAddress = macAddress.TrimEnd(':');
    return macAddress;
  }

  private static void AddStandardMibs(
    List<string> baseStringList,
    List<string> normalStringList)
  {
    for (int index = 0; index < normalStringList.Count; ++index)
    {
      if (index >= baseStringList.Count)
        baseStringList.Add(normalStringList[index]);
      else if (string.IsNullOrWhiteSpace(baseStringList[index]) || baseStringList[index].Trim().ToLowerInvariant() == "null")
        baseStringList[index] = normalStringList[index];
    }
  }

  /// <summary>
  /// Sends one GetNext on "1" with the given community under a fixed timeout. It returns true when
  /// any variable comes back.
  /// </summary>
  private static bool SnmpSetCheck(SnmpProvider provider, string community)
  {
    int timeout = provider.Timeout;
    try
    {
      provider.Timeout = 4000;
      FixedPdu pdu = new FixedPdu(PduType.GetNext);
      pdu.VbList.Add("1");
      Dictionary<Oid, AsnType> result = provider.Get(pdu, community);
      return result != null && result.Count != 0;
    }
    finally
    {
      // Restores the caller's timeout even when Get throws, because the provider is shared with
      // all the later walks.
      provider.Timeout = timeout;
    }
  }

  /// <summary>
  /// Mutable holder for one address row, joined to interfaces through its Index. ToString gives the
  /// address.
  /// </summary>
  private sealed class IpAddressEntry
  {
    private string ipAddress;
    private string mask;
    private string index;

    public string GetIpAddress() => this.ipAddress;

    public void SetIpAddress(string value) => this.ipAddress = value;

    public string GetMask() => this.mask;

    public void SetMask(string value) => this.mask = value;

    public string GetIndex() => this.index;

    public void SetIndex(string value) => this.index = value;

    public override string ToString() => this.GetIpAddress();
  }
}

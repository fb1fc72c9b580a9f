/*
 * Maps the SSDP (UPnP discovery) records found for an asset to an AssetTypes value, and
 * pretty-prints XML. ParseDeviceType reduces each record's "devicetype" to a short lower-case name
 * with filter. It writes those names to the asset's debug info, then checks them against a fixed
 * table of UPnP device types. FormatXml stands alone and falls back to its input when parsing
 * fails.
 */
using System.Collections.Generic;
using System.Linq;
using PrineMex.IBL;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Strings;
using PrineMex.BaseClasses;
using PrineMex.IpScanning.Protocols;
using PrineMex.Utilities.Logging;
using PrineMex.BL;
using Ralvorix.Scanning;
using System.Xml.Linq;
using System;

namespace PrineMex.IpScanning
{
  /// <summary>
  /// SsdpParser - derives asset information from SSDP output
  /// </summary>
  public static class SsdpParser
  {
    #region Statics/Constants

    /// <summary> Parse the device type from the SSDP list. </summary>
    public static AssetTypes ParseDeviceType(List<SsdpOutput> ssdpOutputList, IAsset asset, IScanConfig scanConfig)
    {
      List<string> deviceTypesFromSsdp = new List<string>();
      string devices = string.Empty;

      // Loop over all SSDP records got by us.
      foreach (SsdpOutput output in ssdpOutputList)
      {
        if (output.DeviceDetails.ContainsKey("devicetype"))
        {
          string devType = filter(output.DeviceDetails["devicetype"]);

          deviceTypesFromSsdp.Add(devType);

          // Builds a space-separated copy of the names for the debug field; the leading space
          // added by the first append is removed with Trim before storing.
          devices = devices + " " + devType;
        }
      }

      // With no record carrying a "devicetype" key, the method returns Unknown before anything is
      // written to the debug info.
      if (!ListHelper.HasItems(deviceTypesFromSsdp))
      {
        return AssetTypes.Unknown;
      }

      // store devices
      ExtraDebugInfoEx.SetDebugField(ref asset.DebugInfo.CustSSDPDevices, devices.Trim(), scanConfig);

      #region Lookup
      //
      // List of valid device types http://upnp.org/resources/devicetype.htm
      //
      if (deviceTypesFromSsdp.Contains("internetgatewaydevice"))
      {
        // Precedence comes from the order of these checks, not from the order of the records: a
        // list holding both "mediaserver" and "printer" returns NAS, because the mediaserver check
        // runs first.
        return AssetTypes.NetworkDevice;
      }

      if (deviceTypesFromSsdp.Contains("wandevice"))
      {
        return AssetTypes.NetworkDevice;
      }

      if (deviceTypesFromSsdp.Contains("landevice"))
      {
        return AssetTypes.NetworkDevice;
      }

      if (deviceTypesFromSsdp.Contains("wanconnectiondevice"))
      {
        return AssetTypes.NetworkDevice;
      }

      if (deviceTypesFromSsdp.Contains("wlanaccesspointdevice"))
      {
        return AssetTypes.WirelessAP;
      }

      if (deviceTypesFromSsdp.Contains("wfadevice"))
      {
        return AssetTypes.WirelessAP;
      }

      if (deviceTypesFromSsdp.Contains("hvac_system"))
      {
        return AssetTypes.IoT;
      }

      // Contains on a List is an exact string match, so "maintvserver2" needs its own check and is
      // not caught by "maintvserver".
      if (deviceTypesFromSsdp.Contains("maintvserver2"))
      {
        return AssetTypes.Misc;
      }
      if (deviceTypesFromSsdp.Contains("maintvserver"))
      {
        return AssetTypes.Misc;
      }

      if (deviceTypesFromSsdp.Contains("mediarenderer"))
      {
        return AssetTypes.Misc;
      }

      if (deviceTypesFromSsdp.Contains("mediaserver"))
      {
        return AssetTypes.NAS;
      }

      if (deviceTypesFromSsdp.Contains("zoneplayer"))
      {
        return AssetTypes.Sonos;
      }

      if (deviceTypesFromSsdp.Contains("printer"))
      {
        return AssetTypes.Printer;
      }
      #endregion


      // Reached when every name is outside the table, for example "basic".
      return AssetTypes.Unknown;
    }
    /// <summary>
    /// Reduces a full UPnP type string to its type-name segment by cutting around the last and
    /// next-to-last colon. Null or empty input is returned unchanged.
    /// </summary>
    private static string filter(string devicetype)
    {
      if (string.IsNullOrEmpty(devicetype))
        return devicetype;

      int lastIndex = devicetype.LastIndexOf(":", StringComparison.Ordinal);

      devicetype = MyStrings.Mid(devicetype, 1, lastIndex - 1);

      lastIndex = devicetype.LastIndexOf(":", StringComparison.Ordinal);
      devicetype = MyStrings.Mid(devicetype, lastIndex + 1);

      // Lower-cased with the invariant culture so the result matches the lower-case literals in
      // ParseDeviceType.
      return devicetype.ToLowerInvariant();
    }


    /// <summary>
    /// Formats the xml for easier reading in database.
    /// </summary>
    public static string FormatXml(string xml)
    {
      try
      {
        XDocument doc = XDocument.Parse(xml);
        return doc.ToString();
      }
      catch (Exception)
      {
        // Any parse failure, including null input, returns the text unchanged, so callers always
        // get something to store.
        return xml;
      }
    }
    #endregion
  }
}

using PrineMex.BaseClasses;
using PrineMex.Domain;
using PrineMex.Utilities.BaseClasses;
using SnmpSharpNet;
using Asset = PrineMex.BaseClasses.Asset;

/// <summary>
/// Recognizes a UPS by the UPS MIB (RFC 1628) and reads its identity and battery state.
/// </summary>
internal static class Ups
{
    private const string Manufacturer = "1.3.6.1.2.1.33.1.1.1.0";
    private const string Model = "1.3.6.1.2.1.33.1.1.2.0";
    private const string SoftwareVersion = "1.3.6.1.2.1.33.1.1.3.0";
    private const string AgentVersion = "1.3.6.1.2.1.33.1.1.4.0";
    private const string Name = "1.3.6.1.2.1.33.1.1.5.0";
    private const string BatteryStatus = "1.3.6.1.2.1.33.1.2.1.0";
    private const string MinutesRemaining = "1.3.6.1.2.1.33.1.2.3.0";
    private const string ChargeRemaining = "1.3.6.1.2.1.33.1.2.4.0";
    private const string OutputSource = "1.3.6.1.2.1.33.1.4.1.0";

    /// <summary>
    /// A device that answers the UPS MIB becomes a UPS asset with its UPS data; others are left
    /// as they are.
    /// </summary>
    public static void UpsSnmp(Asset asset, SnmpProvider snmp)
    {
        string model = Text(snmp, Model);
        if (model == null && Text(snmp, Manufacturer) == null)
        {
            return;
        }

        asset.AssetType = AssetTypes.Ups;
        asset.UpsSnmpInfo = new UpsSnmpInfo
        {
            Manufacturer = Text(snmp, Manufacturer),
            Model = model,
            SoftwareVersion = Text(snmp, SoftwareVersion),
            AgentVersion = Text(snmp, AgentVersion),
            Name = Text(snmp, Name),
            BatteryStatus = Text(snmp, BatteryStatus),
            MinutesRemaining = Text(snmp, MinutesRemaining),
            ChargeRemaining = Text(snmp, ChargeRemaining),
            OutputSource = Text(snmp, OutputSource)
        };
        if (string.IsNullOrWhiteSpace(asset.Model) && !string.IsNullOrWhiteSpace(model))
        {
            asset.Model = model;
        }
    }

    private static string Text(SnmpProvider snmp, string oid)
    {
        var value = snmp.Get(oid, string.Empty);
        return value == null || value is NoSuchObject || value is NoSuchInstance ? null : value.ToString().Trim();
    }
}

using System.Linq;
using PrineMex.Domain;
using PrineMex.Utilities.BaseClasses;
using SnmpSharpNet;
using Asset = PrineMex.BaseClasses.Asset;

/// <summary>
/// Reads a network printer's state over SNMP (Host Resources and Printer MIB): status, name,
/// serial number, page counter and its toners with their levels.
/// </summary>
internal static class PrinterScanner
{
    private const string PrinterStatus = "1.3.6.1.2.1.25.3.5.1.1.1";
    private const string PrinterName = "1.3.6.1.2.1.43.5.1.1.16.1";
    private const string SerialNumber = "1.3.6.1.2.1.43.5.1.1.17.1";
    private const string LifeCount = "1.3.6.1.2.1.43.10.2.1.4.1.1";
    private const string SupplyDescription = "1.3.6.1.2.1.43.11.1.1.6.1";
    private const string SupplyMaximum = "1.3.6.1.2.1.43.11.1.1.8.1";
    private const string SupplyLevel = "1.3.6.1.2.1.43.11.1.1.9.1";
    private const string SupplyColorant = "1.3.6.1.2.1.43.11.1.1.3.1";
    private const string ColorantValue = "1.3.6.1.2.1.43.12.1.1.4.1";

    public static void ScanPrinter(SnmpProvider snmp, Asset asset)
    {
        var printer = asset.MyPrinterInfo ?? (asset.MyPrinterInfo = new Printer());
        printer.PrinterStatus = Text(snmp, PrinterStatus) ?? printer.PrinterStatus;
        printer.PrinterName = Text(snmp, PrinterName) ?? printer.PrinterName;
        printer.Serialnumber = Text(snmp, SerialNumber) ?? printer.Serialnumber;
        printer.PrintedPages = Text(snmp, LifeCount) ?? printer.PrintedPages;

        var descriptions = snmp.Walk(SupplyDescription, string.Empty, 32);
        var maximums = snmp.Walk(SupplyMaximum, string.Empty, 32).ToDictionary(k => k.Key.ToArray().Last(), v => v.Value);
        var levels = snmp.Walk(SupplyLevel, string.Empty, 32).ToDictionary(k => k.Key.ToArray().Last(), v => v.Value);
        var colorants = snmp.Walk(SupplyColorant, string.Empty, 32).ToDictionary(k => k.Key.ToArray().Last(), v => v.Value);
        var colors = snmp.Walk(ColorantValue, string.Empty, 32).ToDictionary(k => k.Key.ToArray().Last().ToString(), v => v.Value.ToString());
        printer.Toners.Clear();
        foreach (var description in descriptions)
        {
            uint index = description.Key.ToArray().Last();
            string colorNumber = colorants.TryGetValue(index, out var colorant) ? colorant.ToString() : string.Empty;
            printer.Toners.Add(new Printer.Toner
            {
                Number = index.ToString(),
                Name = description.Value.ToString(),
                ColorNr = colorNumber,
                Color = colors.TryGetValue(colorNumber, out var color) ? color : string.Empty,
                MaximumTonerLevel = Number(maximums, index),
                RemainingTonerLevel = Number(levels, index)
            });
        }
    }

    private static string Text(SnmpProvider snmp, string oid)
    {
        var value = snmp.Get(oid, string.Empty);
        return value == null || value is NoSuchObject || value is NoSuchInstance ? null : value.ToString().Trim();
    }

    private static int Number(System.Collections.Generic.Dictionary<uint, AsnType> values, uint index)
    {
        return values.TryGetValue(index, out var value) && int.TryParse(value.ToString(), out int number) ? number : 0;
    }
}

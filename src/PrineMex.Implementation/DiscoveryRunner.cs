using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Management;
using System.Text;
using PrineMex.BaseClasses;
using PrineMex.Domain.Enums;
using PrineMex.Interfaces;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using Ralvorix.Scanning.Extensions;
using Monitor = Ralvorix.Remote.Core.Monitor;

/// <summary>
/// The MONITOR section of a Windows scan: the monitors Windows knows (Win32_DesktopMonitor) with the model,
/// serial number and manufacture date from the EDID the registry keeps for each, stored in tblMonitor.
/// </summary>
internal class DiscoveryRunner : IAssetUpdater
{
    private const string Section = "MONITOR";

    private readonly IDB db;
    private readonly IScanningBase scanningBase;
    private readonly IDateTimeService dateTimeService;

    public DiscoveryRunner(IDB db, IScanningBase scanningBase, IDateTimeService dateTimeService)
    {
        this.db = db ?? throw new ArgumentNullException(nameof(db));
        this.scanningBase = scanningBase ?? throw new ArgumentNullException(nameof(scanningBase));
        this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
    }

    public void UpdateAssetRecord(Asset asset, string section, IDbConnection connection)
    {
        if (!asset.OkToScan(section))
            return;

        var timestamp = dateTimeService.GetDatabaseDateTime();
        try
        {
            var monitors = new List<Monitor>();
            using (var searcher = new ManagementObjectSearcher(asset.OmsWMI, new ObjectQuery("SELECT PNPDeviceID, MonitorManufacturer FROM Win32_DesktopMonitor")))
            {
                foreach (ManagementObject desktopMonitor in searcher.Get())
                {
                    using (desktopMonitor)
                    {
                        var pnpDeviceId = desktopMonitor["PNPDeviceID"] as string;
                        if (string.IsNullOrEmpty(pnpDeviceId))
                            continue;
                        var edid = asset.GetBinaryValue(RegHive.HKEY_LOCAL_MACHINE, @"SYSTEM\CurrentControlSet\Enum\" + pnpDeviceId + @"\Device Parameters", "EDID");
                        if (edid != null && edid.Length >= 128)
                            monitors.Add(ReadEdid(edid, pnpDeviceId));
                    }
                }
            }
            AssignMonitorsToAsset(monitors, asset, connection, true);
        }
        catch (Exception ex)
        {
            scanningBase.HandleConnectionError(ex, asset, section, connection);
        }
        asset.UpdateLastScan(section, timestamp, connection, db);
    }

    /// <summary>
    /// Stores the monitors as the asset's rows of tblMonitor; with replace false the stored rows are only
    /// added to.
    /// </summary>
    public void AssignMonitorsToAsset(List<Monitor> monitors, Asset asset, IDbConnection connection, bool replace)
    {
        var rows = monitors.Select(m => (IDictionary<string, object>)new Dictionary<string, object>
        {
            { "MonitorModel", m.Model },
            { "SerialNumber", m.SerialNumber },
            { "SerialHex", m.SerialHex },
            { "VesaManufacturer", m.VesaManufacturer },
            { "KeyManufacturer", m.KeyManufacturer },
            { "ManufactureDate", m.ManufactureDate == DateTime.MinValue ? (object)null : m.ManufactureDate },
            { "DeviceId", m.DeviceId },
            { "PNPDeviceID", m.PNPDEviceID }
        });
        if (!replace)
        {
            rows = rows.ToList();
            using (var adapter = db.NewDbDataAdapter())
            using (var stored = new DataTable())
            {
                adapter.SelectCommand = db.NewDbCommand("SELECT * FROM tblMonitor WHERE AssetID = @AssetID", connection);
                db.AddParameterWithValue(adapter.SelectCommand, "@AssetID", asset.AssetIdNumeric);
                adapter.Fill(stored);
                rows = stored.Rows.Cast<DataRow>()
                    .Select(r => (IDictionary<string, object>)stored.Columns.Cast<DataColumn>().ToDictionary(c => c.ColumnName, c => r[c]))
                    .Concat(rows).ToList();
            }
        }
        ScanSectionWriter.Write(db, Section, "tblMonitor", asset.AssetIdNumeric, asset, rows, connection);
    }

    /// <summary>
    /// EDID 1.x: bytes 8-9 the three-letter VESA manufacturer code, 12-15 the numeric serial, 16 the week
    /// and 17 the year since 1990, then four 18-byte descriptors from byte 54 that may hold the serial
    /// text (tag 0xFF) and the model name (tag 0xFC). "DISPLAY\DEL4065\..." gives DeviceId DEL4065.
    /// </summary>
    private static Monitor ReadEdid(byte[] edid, string pnpDeviceId)
    {
        var monitor = new Monitor { PNPDEviceID = pnpDeviceId };
        var parts = pnpDeviceId.Split('\\');
        if (parts.Length > 1)
        {
            monitor.DeviceId = parts[1];
            monitor.KeyManufacturer = parts[1].Length > 3 ? parts[1].Substring(0, 3) : parts[1];
        }
        monitor.VesaManufacturer = "" + (char)('@' + ((edid[8] >> 2) & 0x1F)) + (char)('@' + (((edid[8] & 0x03) << 3) | (edid[9] >> 5))) + (char)('@' + (edid[9] & 0x1F));
        monitor.SerialHex = BitConverter.ToUInt32(edid, 12).ToString("X8");
        if (edid[17] > 0)
        {
            var week = edid[16] >= 1 && edid[16] <= 53 ? edid[16] : 1;
            monitor.ManufactureDate = new DateTime(1990 + edid[17], 1, 1).AddDays((week - 1) * 7);
        }
        for (var offset = 54; offset <= 108; offset += 18)
        {
            if (edid[offset] != 0 || edid[offset + 1] != 0 || edid[offset + 2] != 0)
                continue;
            var text = Encoding.ASCII.GetString(edid, offset + 5, 13).Split('\n')[0].Trim();
            if (edid[offset + 3] == 0xFF)
                monitor.SerialNumber = text;
            if (edid[offset + 3] == 0xFC)
                monitor.Model = text;
        }
        return monitor;
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Management;
using System.Text;
using PrineMex.BaseClasses;
using PrineMex.Domain.Enums;
using PrineMex.Interfaces;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Logging;
using Ralvorix.Scanning.Extensions;

/// <summary>
/// The SOFTWARE and SERIALNUMBER sections of a Windows scan: the installed programs from the registry's
/// uninstall keys (tblSoftware, with name and publisher in tblSoftwareUni) and the product keys the
/// serial definitions point at (tblSerialnumber).
/// </summary>
internal class DataSink : IAssetStatusWriter
{
    private const uint HklmDword = 0x80000002;
    private static readonly string[] UninstallKeys =
    {
        @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall",
        @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall"
    };

    private readonly IDB db;
    private readonly IRegistryScanning registryScanning;
    private readonly IScanningBase scanningBase;
    private readonly ISystemSerialRepository systemSerialRepository;
    private readonly IDbContextFactory dbContextFactory;
    private readonly IDateTimeService dateTimeService;

    public DataSink(IDB db, IRegistryScanning registryScanning, IScanningBase scanningBase, ISystemSerialRepository systemSerialRepository, IDbContextFactory dbContextFactory, IDateTimeService dateTimeService)
    {
        this.db = db ?? throw new ArgumentNullException(nameof(db));
        this.registryScanning = registryScanning ?? throw new ArgumentNullException(nameof(registryScanning));
        this.scanningBase = scanningBase ?? throw new ArgumentNullException(nameof(scanningBase));
        this.systemSerialRepository = systemSerialRepository ?? throw new ArgumentNullException(nameof(systemSerialRepository));
        this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
        this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
    }

    /// <summary>
    /// Scans the installed software.
    /// </summary>
    public void RecordAssetEvent(Asset asset, string value, IDbConnection connection)
    {
        if (!asset.OkToScan(value))
            return;

        var timestamp = dateTimeService.GetDatabaseDateTime();
        try
        {
            var rows = new List<IDictionary<string, object>>();
            foreach (var uninstallKey in UninstallKeys)
            {
                foreach (var subKey in EnumKey(asset, uninstallKey))
                {
                    var key = uninstallKey + "\\" + subKey;
                    var name = asset.GetStringValue(RegHive.HKEY_LOCAL_MACHINE, key, "DisplayName");
                    if (string.IsNullOrWhiteSpace(name))
                        continue;
                    rows.Add(SoftwareRow(db, name, asset.GetStringValue(RegHive.HKEY_LOCAL_MACHINE, key, "DisplayVersion"),
                        asset.GetStringValue(RegHive.HKEY_LOCAL_MACHINE, key, "Publisher"), asset.GetStringValue(RegHive.HKEY_LOCAL_MACHINE, key, "InstallDate"),
                        "SYSTEM", registryScanning.GetRemoteVariableDWORD(asset, HklmDword, key, "WindowsInstaller") == "1" ? "1" : "0", connection));
                }
            }
            ScanSectionWriter.Write(db, value, "tblSoftware", asset.AssetIdNumeric, asset, rows, connection);
        }
        catch (Exception ex)
        {
            scanningBase.HandleConnectionError(ex, asset, value, connection);
        }
        asset.UpdateLastScan(value, timestamp, connection, db);
    }

    /// <summary>
    /// Scans the product keys of the serial definitions.
    /// </summary>
    public void MarkAssetStatus(Asset asset, string value, IDbConnection connection)
    {
        if (!asset.OkToScan(value))
            return;

        var timestamp = dateTimeService.GetDatabaseDateTime();
        try
        {
            var rows = new List<IDictionary<string, object>>();
            using (var context = dbContextFactory.Create())
            {
                foreach (var serial in systemSerialRepository.GetSerialsToScan(context))
                {
                    var productKey = asset.GetBinaryValue(RegHive.HKEY_LOCAL_MACHINE, serial.Regkey, serial.Value);
                    var text = productKey != null ? DecodeProductKey(productKey) : asset.GetStringValue(RegHive.HKEY_LOCAL_MACHINE, serial.Regkey, serial.Value);
                    if (string.IsNullOrWhiteSpace(text))
                        continue;
                    rows.Add(new Dictionary<string, object>
                    {
                        { "Product", serial.Product },
                        { "SerialID", serial.SerialId },
                        { productKey != null ? "Productkey" : "ProductID", text }
                    });
                }
            }
            ScanSectionWriter.Write(db, value, "tblSerialnumber", asset.AssetIdNumeric, asset, rows, connection);
        }
        catch (Exception ex)
        {
            scanningBase.HandleConnectionError(ex, asset, value, connection);
        }
        asset.UpdateLastScan(value, timestamp, connection, db);
    }

    /// <summary>
    /// One tblSoftware row; the name and publisher are looked up in tblSoftwareUni and added there when new.
    /// </summary>
    public static IDictionary<string, object> SoftwareRow(IDB db, string name, string version, string publisher, string installDate, string currentUser, string msi, IDbConnection connection)
    {
        var nameParameter = db.NewDBParameter("@name", name.Trim());
        var publisherParameter = db.NewDBParameter("@publisher", (publisher ?? string.Empty).Trim());
        var softId = db.ExecuteScalar(connection,
            "IF NOT EXISTS (SELECT 1 FROM tblSoftwareUni WHERE softwareName = @name AND ISNULL(SoftwarePublisher, '') = @publisher) " +
            "INSERT INTO tblSoftwareUni (softwareName, SoftwarePublisher, SoftID, approved, ostype) SELECT @name, @publisher, ISNULL(MAX(SoftID), 0) + 1, 0, 'Windows' FROM tblSoftwareUni; " +
            "SELECT TOP 1 SoftID FROM tblSoftwareUni WHERE softwareName = @name AND ISNULL(SoftwarePublisher, '') = @publisher",
            nameParameter, publisherParameter);
        return new Dictionary<string, object>
        {
            { "softID", softId },
            { "softwareVersion", version },
            { "Installdate", installDate },
            { "CurrentUser", currentUser },
            { "MSI", msi }
        };
    }

    private static IEnumerable<string> EnumKey(Asset asset, string key)
    {
        asset.MboParamsEnumKey["hDefKey"] = RegHive.HKEY_LOCAL_MACHINE;
        asset.MboParamsEnumKey["sSubKeyName"] = key;
        using (var result = asset.Objregistry.InvokeMethod("EnumKey", asset.MboParamsEnumKey, new InvokeMethodOptions(null, new TimeSpan(0, 10, 0))))
            return (result?["sNames"] as string[]) ?? Enumerable.Empty<string>();
    }

    /// <summary>
    /// The 25-character key kept in a DigitalProductId: 15 bytes from offset 52 read as a base-24 number.
    /// </summary>
    private static string DecodeProductKey(byte[] digitalProductId)
    {
        const string digits = "BCDFGHJKMPQRTVWXY2346789";
        if (digitalProductId.Length < 67)
            return null;
        var key = digitalProductId.Skip(52).Take(15).ToArray();
        var decoded = new StringBuilder();
        for (var i = 24; i >= 0; i--)
        {
            var current = 0;
            for (var j = 14; j >= 0; j--)
            {
                current = current * 256 + key[j];
                key[j] = (byte)(current / 24);
                current %= 24;
            }
            decoded.Insert(0, digits[current]);
            if (i % 5 == 0 && i != 0)
                decoded.Insert(0, '-');
        }
        return decoded.ToString();
    }
}

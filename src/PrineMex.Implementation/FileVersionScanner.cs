using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Management;
using System.Text.RegularExpressions;
using PrineMex.BaseClasses;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;
using PrineMex.Interfaces;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using Ralvorix.Scanning.Extensions;

/// <summary>
/// The FILES section of a Windows scan: for every enabled file definition, whether the file exists on the
/// asset and its version, company, size and dates (CIM_DataFile), stored in tblFileVersions.
/// </summary>
internal class FileVersionScanner : IAssetSaver
{
    private readonly IDB db;
    private readonly IScanningBase scanningBase;
    private readonly ISystemFileRepository systemFileRepository;
    private readonly IDbContextFactory dbContextFactory;
    private readonly IDateTimeService dateTimeService;

    public FileVersionScanner(IDB db, IScanningBase scanningBase, ISystemFileRepository systemFileRepository, IDbContextFactory dbContextFactory, IDateTimeService dateTimeService)
    {
        this.db = db ?? throw new ArgumentNullException(nameof(db));
        this.scanningBase = scanningBase ?? throw new ArgumentNullException(nameof(scanningBase));
        this.systemFileRepository = systemFileRepository ?? throw new ArgumentNullException(nameof(systemFileRepository));
        this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
        this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
    }

    public void SaveAssetField(Asset asset, string value, IDbConnection connection)
    {
        if (!asset.OkToScan(value))
            return;

        var timestamp = dateTimeService.GetDatabaseDateTime();
        try
        {
            IList<PrineMex.Domain.SystemFile> files;
            using (var context = dbContextFactory.Create())
                files = systemFileRepository.GetFilesToScan(context);

            var rows = new List<IDictionary<string, object>>();
            foreach (var file in files)
            {
                var path = ExpandPath(asset, file.Searchfile);
                var row = new Dictionary<string, object> { { "Found", "0" }, { "FilePathFull", path } };
                var query = "SELECT Version, Manufacturer, FileSize, CreationDate, LastAccessed, LastModified FROM CIM_DataFile WHERE Name = '" + path.Replace("\\", "\\\\").Replace("'", "\\'") + "'";
                using (var searcher = new ManagementObjectSearcher(asset.OmsWMI, new ObjectQuery(query)))
                {
                    foreach (ManagementObject found in searcher.Get())
                    {
                        using (found)
                        {
                            row["Found"] = "1";
                            row["FileVersion"] = found["Version"];
                            row["CompanyName"] = found["Manufacturer"];
                            row["Filesize"] = found["FileSize"];
                            row["CreationDate"] = WmiDate(found["CreationDate"]);
                            row["LastAccessed"] = WmiDate(found["LastAccessed"]);
                            row["LastModified"] = WmiDate(found["LastModified"]);
                        }
                    }
                }
                rows.Add(row);
            }
            ScanSectionWriter.Write(db, value, "tblFileVersions", asset.AssetIdNumeric, asset, rows, connection);
        }
        catch (Exception ex)
        {
            scanningBase.HandleConnectionError(ex, asset, value, connection);
        }
        asset.UpdateLastScan(value, timestamp, connection, db);
    }

    /// <summary>
    /// Replaces the asset's folder variables (%ProgramFiles%, %ProgramFiles(x86)%, %SystemRoot%, %WinDir%).
    /// </summary>
    private static string ExpandPath(Asset asset, string path)
    {
        var expanded = path ?? string.Empty;
        foreach (var variable in new[]
                 {
                     new KeyValuePair<string, string>("%ProgramFiles(x86)%", asset.ProgramfilesX86),
                     new KeyValuePair<string, string>("%ProgramFiles%", asset.Programfiles),
                     new KeyValuePair<string, string>("%SystemRoot%", asset.SystemRoot),
                     new KeyValuePair<string, string>("%WinDir%", asset.Windir)
                 })
        {
            if (!string.IsNullOrEmpty(variable.Value))
                expanded = Regex.Replace(expanded, Regex.Escape(variable.Key), variable.Value.Replace("$", "$$"), RegexOptions.IgnoreCase);
        }
        return expanded;
    }

    private static object WmiDate(object value)
    {
        return value is string text && text.Length >= 14 ? (object)ManagementDateTimeConverter.ToDateTime(text).ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture) : null;
    }
}

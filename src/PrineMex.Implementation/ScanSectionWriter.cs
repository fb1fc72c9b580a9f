using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Logging;

/// <summary>
/// Stores the rows one scan section found for an asset in the section's table, the way the WMI and
/// registry sections do: the table's stored rows are read, the scanned rows are built with the table's
/// columns (values named after a column go into it, converted to its type; others are left out),
/// AssetDataWriter merges them and TableUpdater writes the changes.
/// </summary>
internal static class ScanSectionWriter
{
    private static readonly string[] DateFormats = { "yyyyMMddHHmmss", "yyyyMMdd", "yyyyMMddHHmmss.ffffff" };

    public static void Write(IDB db, string section, string tableName, int assetId, IHasLoggingDescription asset, IEnumerable<IDictionary<string, object>> rows, IDbConnection connection)
    {
        using (var adapter = db.NewDbDataAdapter())
        using (var current = new DataTable())
        {
            adapter.SelectCommand = db.NewDbCommand("SELECT * FROM " + tableName + " WHERE AssetID = @AssetID", connection);
            db.AddParameterWithValue(adapter.SelectCommand, "@AssetID", assetId);
            adapter.Fill(current);

            using (var scanned = current.Clone())
            {
                foreach (var values in rows)
                {
                    var row = scanned.NewRow();
                    row["AssetID"] = assetId;
                    foreach (var value in values)
                    {
                        var column = scanned.Columns[value.Key];
                        if (column == null || column.AutoIncrement || string.Equals(column.ColumnName, "AssetID", StringComparison.OrdinalIgnoreCase))
                            continue;
                        row[column] = Convert(value.Value, column.DataType);
                    }
                    scanned.Rows.Add(row);
                }

                AssetDataWriter.MergeChanges(section, current, scanned, tableName, asset, connection);
                TableUpdater.UpdateTable(adapter, section, current, connection);
            }
        }
    }

    /// <summary>
    /// The value as the column's type; DBNull when it is empty or does not convert. Dates may also come
    /// as digits only (20240131 or 20240131235959).
    /// </summary>
    private static object Convert(object value, Type type)
    {
        if (value == null || value is DBNull || (value is string text && string.IsNullOrWhiteSpace(text)))
            return DBNull.Value;
        if (type.IsInstanceOfType(value))
            return value;
        try
        {
            if (type == typeof(DateTime))
            {
                var s = value.ToString().Trim();
                return DateTime.TryParseExact(s, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var exact) ? exact
                    : DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsed) ? (object)parsed : DBNull.Value;
            }
            if (type == typeof(bool))
            {
                var s = value.ToString().Trim();
                return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
            }
            return System.Convert.ChangeType(value is string str ? str.Trim() : value, type, CultureInfo.InvariantCulture);
        }
        catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
        {
            return DBNull.Value;
        }
    }
}

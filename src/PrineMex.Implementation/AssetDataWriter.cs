using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using PrineMex.Utilities.Logging;

/// <summary>
/// Brings the rows of an asset's table, as read from the database, in line with the rows a scan
/// found: stored rows that the scan no longer has are deleted, scanned rows not yet stored are
/// added, and rows present in both stay untouched. TableUpdater then writes the changes. Rows
/// are compared on every column both tables have, except the table's identity key (an
/// auto-increment column or "&lt;table without tbl&gt;ID"), lastchanged and the columns the
/// caller names; those named columns take the scanned value on rows that stay.
/// </summary>
internal static class AssetDataWriter
{
    /// <summary>
    /// Compares a left item with a right item of another type, for <see cref="RemoveCommonItems{TLeft,TRight}"/>.
    /// </summary>
    public interface ICrossTypeComparer<TLeft, TRight>
    {
        int Compare(TLeft left, TRight right);

        int Compare(TRight right, TLeft left);
    }

    public static void MergeChanges(string section, DataTable current, DataTable scanned, string tableName, IHasLoggingDescription asset, IDbConnection connection)
    {
        Merge(section, current, scanned, tableName, null, asset);
    }

    public static void Save(string section, DataTable current, DataTable scanned, string tableName, IHasLoggingDescription asset, IDbConnection connection)
    {
        Merge(section, current, scanned, tableName, null, asset);
    }

    public static void AssetChanged(string section, DataTable current, DataTable scanned, string tableName, IHasLoggingDescription asset, IDbConnection connection)
    {
        Merge(section, current, scanned, tableName, null, asset);
    }

    public static void CacheScanning(string section, DataTable current, DataTable scanned, string tableName, IHasLoggingDescription asset, IDbConnection connection)
    {
        Merge(section, current, scanned, tableName, null, asset);
    }

    public static void CommitChanges(string section, DataTable current, DataTable scanned, string tableName, IHasLoggingDescription asset, IDbConnection connection)
    {
        Merge(section, current, scanned, tableName, null, asset);
    }

    public static void CompareForDb(DataTable current, DataTable scanned, string tableName, string[] takeOverColumns)
    {
        Merge(tableName, current, scanned, tableName, takeOverColumns, null);
    }

    public static void MergeRows(DataTable current, DataTable scanned, string tableName, string[] takeOverColumns)
    {
        Merge(tableName, current, scanned, tableName, takeOverColumns, null);
    }

    /// <summary>
    /// Removes the items both lists hold (each match once) from both, leaving in left the items
    /// only left has and in right those only right has.
    /// </summary>
    public static void RemoveCommonItems<T>(List<T> left, List<T> right) where T : IComparable
    {
        RemoveCommonItems(left, right, (l, r) => l.CompareTo(r));
    }

    public static void RemoveCommonItems<TLeft, TRight>(List<TLeft> left, List<TRight> right, ICrossTypeComparer<TLeft, TRight> comparer)
    {
        RemoveCommonItems(left, right, (l, r) => comparer.Compare(l, r));
    }

    private static void RemoveCommonItems<TLeft, TRight>(List<TLeft> left, List<TRight> right, Func<TLeft, TRight, int> compare)
    {
        for (int i = left.Count - 1; i >= 0; i--)
        {
            int match = right.FindIndex(r => compare(left[i], r) == 0);
            if (match >= 0)
            {
                right.RemoveAt(match);
                left.RemoveAt(i);
            }
        }
    }

    private static void Merge(string section, DataTable current, DataTable scanned, string tableName, string[] takeOverColumns, IHasLoggingDescription asset)
    {
        var takeOver = new HashSet<string>(takeOverColumns ?? new string[0], StringComparer.OrdinalIgnoreCase);
        string identity = tableName != null && tableName.StartsWith("tbl", StringComparison.OrdinalIgnoreCase)
            ? tableName.Substring(3) + "ID"
            : null;
        var compared = current.Columns.Cast<DataColumn>()
            .Where(c => scanned.Columns.Contains(c.ColumnName)
                        && !c.AutoIncrement
                        && !string.Equals(c.ColumnName, identity, StringComparison.OrdinalIgnoreCase)
                        && !string.Equals(c.ColumnName, "lastchanged", StringComparison.OrdinalIgnoreCase)
                        && !takeOver.Contains(c.ColumnName))
            .Select(c => c.ColumnName)
            .ToList();

        // Scanned rows by their compared values; several rows may share the same values.
        var waiting = new Dictionary<string, Queue<DataRow>>();
        foreach (DataRow row in scanned.Rows)
        {
            if (row.RowState == DataRowState.Deleted)
            {
                continue;
            }

            string key = Key(row, compared);
            if (!waiting.TryGetValue(key, out var rows))
            {
                waiting[key] = rows = new Queue<DataRow>();
            }

            rows.Enqueue(row);
        }

        int deleted = 0;
        foreach (DataRow row in current.Rows.Cast<DataRow>().ToList())
        {
            if (row.RowState == DataRowState.Deleted)
            {
                continue;
            }

            if (waiting.TryGetValue(Key(row, compared), out var rows) && rows.Count > 0)
            {
                DataRow match = rows.Dequeue();
                foreach (string column in takeOver)
                {
                    if (current.Columns.Contains(column) && scanned.Columns.Contains(column) && !Equals(row[column], match[column]))
                    {
                        row[column] = match[column];
                    }
                }
            }
            else
            {
                row.Delete();
                deleted++;
            }
        }

        int added = 0;
        foreach (DataRow row in waiting.Values.SelectMany(q => q))
        {
            DataRow newRow = current.NewRow();
            foreach (DataColumn column in current.Columns)
            {
                if (scanned.Columns.Contains(column.ColumnName) && !column.AutoIncrement
                    && !string.Equals(column.ColumnName, identity, StringComparison.OrdinalIgnoreCase))
                {
                    newRow[column] = row[column.ColumnName];
                }
            }

            current.Rows.Add(newRow);
            added++;
        }

        if (added + deleted > 0)
        {
            Logging.LogSection(LogSection.DBG, LogLevel.Debug, asset, $"{section}: {tableName} {added} added, {deleted} removed");
        }
    }

    private static string Key(DataRow row, List<string> columns)
    {
        return string.Join("\u0001", columns.Select(c => Text(row[c])));
    }

    private static string Text(object value)
    {
        switch (value)
        {
            case null:
            case DBNull _:
                return "\u0000";
            case DateTime dateTime:
                return dateTime.ToString("o", CultureInfo.InvariantCulture);
            case bool flag:
                return flag ? "1" : "0";
            case IFormattable formattable:
                return formattable.ToString(null, CultureInfo.InvariantCulture);
            default:
                return value.ToString();
        }
    }
}

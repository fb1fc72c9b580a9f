using System.Collections.Generic;
using System.Data;
using System.Linq;
using PrineMex.DL.Infrastructure;

/// <summary>
/// Takes primary keys off tables while an upgrade script changes their key columns, and puts the
/// license information key back afterwards. A dropped key is remembered (name and columns) so
/// that it can be created again as it was; tables or keys that are not there are skipped.
/// </summary>
internal static class RemovePrimaryKey
{
    private static readonly Dictionary<string, KeyValuePair<string, string[]>> DroppedKeys = new Dictionary<string, KeyValuePair<string, string[]>>();

    public static void RemovePrimaryKeyTblAssetRelationAndTblAssetsRelationSoftware(IDbConnection conn, bool up)
    {
        Change(conn, up, "tblAssetRelations", "tblAssetsRelationSoftware");
    }

    public static void RemovePrimaryKeyLicenseInformation(IDbConnection conn, bool up)
    {
        Change(conn, up, "tblLicenseInformation");
    }

    public static void AddPrimaryKeyLicenseInformation(IDbConnection conn, bool up)
    {
        Change(conn, !up, "tblLicenseInformation");
    }

    private static void Change(IDbConnection conn, bool drop, params string[] tables)
    {
        foreach (string table in tables)
        {
            if (drop)
            {
                Drop(conn, table);
            }
            else
            {
                Restore(conn, table);
            }
        }
    }

    private static void Drop(IDbConnection conn, string table)
    {
        DataTable key = DB.Instance.ExecuteDataset(conn,
            "SELECT kc.name AS KeyName, c.name AS ColumnName FROM sys.key_constraints kc " +
            "JOIN sys.index_columns ic ON ic.object_id = kc.parent_object_id AND ic.index_id = kc.unique_index_id " +
            "JOIN sys.columns c ON c.object_id = ic.object_id AND c.column_id = ic.column_id " +
            "WHERE kc.type = 'PK' AND kc.parent_object_id = OBJECT_ID(@table) ORDER BY ic.key_ordinal",
            DB.Instance.NewDBParameter("@table", table));
        if (key == null || key.Rows.Count == 0)
        {
            return;
        }

        string name = key.Rows[0]["KeyName"].ToString();
        DroppedKeys[table] = new KeyValuePair<string, string[]>(name, key.Rows.Cast<DataRow>().Select(r => r["ColumnName"].ToString()).ToArray());
        DB.Instance.ExecuteNonQuery(conn, "ALTER TABLE " + Quote(table) + " DROP CONSTRAINT " + Quote(name));
    }

    private static void Restore(IDbConnection conn, string table)
    {
        if (!DroppedKeys.TryGetValue(table, out var key))
        {
            return;
        }

        DroppedKeys.Remove(table);
        DB.Instance.ExecuteNonQuery(conn, "ALTER TABLE " + Quote(table) + " ADD CONSTRAINT " + Quote(key.Key) +
            " PRIMARY KEY (" + string.Join(", ", key.Value.Select(Quote)) + ")");
    }

    private static string Quote(string name)
    {
        return "[" + name.Replace("]", "]]") + "]";
    }
}

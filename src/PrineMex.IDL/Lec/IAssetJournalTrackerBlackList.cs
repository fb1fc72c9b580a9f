/*
 * Declares a per-table blacklist of tables and columns. It can strip listed columns from a table's
 * data string, serialize itself to JSON through BlackListToJson, and be replaced wholesale from a
 * JSON string.
 */
using System.Collections.Generic;

namespace PrineMex.IDL.Lec
{
    public interface IAssetJournalTrackerBlackList
    {
        bool IsTableBlackListed(string tableName);
        bool TableHasBlackListedColumns(string tableName);
        HashSet<string> GetBlackListedColumns(string tableName);
        string RemoveBlackListedColumnsFromTableData(string tableName, string tableData);
        string BlackListToJson();
        void OverwriteBlacklist(string json);
        bool IsTableBlackListedButIncludedInInitialPush(string tableName);
    }
}

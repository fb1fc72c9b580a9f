using System.Data;
using System.Data.Common;

namespace PrineMex
{
    /// <summary>
    /// Loads a table for a WMI section whose rows are only added; see <see cref="TableRetriever"/>.
    /// </summary>
    public static class DataTableLoader
    {
        public static void LoadTable(string table, string tableName, ref DbDataAdapter adapter, ref DataTable dataTable, IDbConnection connection, bool withRows)
        {
            TableRetriever.RetrieveTable(table, tableName, ref adapter, ref dataTable, connection, withRows);
        }
    }
}

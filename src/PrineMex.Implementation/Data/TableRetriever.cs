using System.Data;
using System.Data.Common;
using PrineMex.DL.Infrastructure;

namespace PrineMex
{
    /// <summary>
    /// Prepares a table for rows a scan only adds (event log entries, uptime events): the
    /// adapter's select command reads the table, and the data table gets its columns, with the
    /// stored rows only when asked for.
    /// </summary>
    public static class TableRetriever
    {
        public static void RetrieveTable(string table, string tableName, ref DbDataAdapter adapter, ref DataTable dataTable, IDbConnection connection, bool withRows)
        {
            string quoted = "[" + table.Replace("]", "]]") + "]";
            adapter = adapter ?? DB.Instance.NewDbDataAdapter();
            adapter.SelectCommand = DB.Instance.NewDbCommand("SELECT * FROM " + quoted + (withRows ? string.Empty : " WHERE 1 = 0"), connection);
            dataTable = dataTable ?? new DataTable(tableName);
            dataTable.TableName = tableName;
            adapter.Fill(dataTable);
            if (dataTable.Columns.Contains("lastchanged"))
            {
                dataTable.Columns["lastchanged"].AllowDBNull = true;
            }
        }
    }
}

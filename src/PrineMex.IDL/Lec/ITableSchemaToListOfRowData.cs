/*
 * Declares a reader that yields RowData for one TableSchema, given an IDbConnection and an IDB.
 */
using PrineMex.Domain.Lec;
using PrineMex.Utilities.Data;
using System.Collections.Generic;
using System.Data;

namespace PrineMex.IDL.Lec
{
    public interface ITableSchemaToListOfRowData
    {
        IEnumerable<RowData> Read(IDbConnection connection, IDB db, TableSchema table);
    }
}

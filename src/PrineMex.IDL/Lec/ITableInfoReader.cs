/*
 * Declares a reader that builds a list of TableInfo from an IDbConnection.
 */
using PrineMex.Domain.Lec;
using System.Collections.Generic;
using System.Data;

namespace PrineMex.IDL.Lec
{
    public interface ITableInfoReader
    {
        List<TableInfo> CreateTableList(IDbConnection conn);
    }
}

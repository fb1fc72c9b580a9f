using PrineMex.Domain.Lec;
using System.Collections.Generic;
using System.Data;

namespace PrineMex.IDL.Lec
{
    /// <summary>
    /// Reads table lists and schemas, either from a connection string or from an open connection.
    /// </summary>
    public interface IDatabaseRepository
    {
        /// <summary>
        /// Builds the table list from a connection string.
        /// </summary>
        List<TableInfo> CreateTableList(string connectionString);

        List<TableInfo> CreateTableList(IDbConnection conn);

        /// <summary>
        /// Retrieves the table and column schema from the connectionstring.
        /// </summary>
        /// <param name="connectionString"></param>
        /// <returns></returns>
        List<TableSchema> GetTableSchema(string connectionString);

        /// <summary>
        /// Same as the string overload but uses a connection the caller already holds.
        /// </summary>
        List<TableSchema> GetTableSchema(IDbConnection conn);
    }
}

/*
 * Runs a raw SQL command on the given context's database, passing the parameters through; a null
 * parameter list becomes an empty argument array.
 */
using PrineMex.IDL.Lec;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;

namespace PrineMex.DL.Repositories
{
    public class RawSqlRepository : IRawSqlRepository
    {
        public RawSqlRepository()
        {
        }

        public void ExecuteSqlCommand(string sqlStatement, List<SqlParameter> sqlParameters, DbContext context)
        {
            context.Database.ExecuteSqlCommand(sqlStatement, sqlParameters?.ToArray() ?? new object[0]);
        }
    }
}

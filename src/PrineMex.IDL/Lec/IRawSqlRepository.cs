/*
 * Declares one call that runs a SQL statement with a list of SqlParameter values against an Entity
 * Framework DbContext rather than IDbContext.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;

namespace PrineMex.IDL.Lec
{
    public interface IRawSqlRepository
    {
        void ExecuteSqlCommand(string sqlStatement, List<SqlParameter> sqlParameters, DbContext context);
    }
}

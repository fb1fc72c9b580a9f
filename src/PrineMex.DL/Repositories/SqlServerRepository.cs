/*
 * Gives data access to SqlServer entities entirely through RepositoryBase, adding no members of
 * its own beyond a constructor that hands the context factory to the base.
 */
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.SQL_Server;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories
{
    public class SqlServerRepository : RepositoryBase<Domain.SQL_Server.SqlServer>, ISqlServerRepository
    {
        public SqlServerRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }
    }
}

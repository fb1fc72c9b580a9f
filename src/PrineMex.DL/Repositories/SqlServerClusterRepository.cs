/*
 * Exposes SqlServerCluster data through RepositoryBase and ISqlServerClusterRepository. It adds no
 * members beyond passing the context factory to the base class.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.SQL_Server;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories
{
    public class SqlServerClusterRepository : RepositoryBase<SqlServerCluster>, ISqlServerClusterRepository
    {
        public SqlServerClusterRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }
    }
}

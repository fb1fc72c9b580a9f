using EntityFramework.Toolkit;
using PrineMex.Domain.SQL_Server;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL
{
    /// <summary>
    /// Repository of SqlServerCluster rows; implemented by SqlServerClusterRepository in the data layer.
    /// </summary>
    public interface ISqlServerClusterRepository : IRepositoryBase<SqlServerCluster>, ILsGenericRepository<SqlServerCluster>
    {
    }
}

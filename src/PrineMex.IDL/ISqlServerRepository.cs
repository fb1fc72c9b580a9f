using EntityFramework.Toolkit;
using PrineMex.Domain.SQL_Server;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL
{
    /// <summary>
    /// Repository of SqlServer rows; implemented by SqlServerRepository in the data layer.
    /// </summary>
    public interface ISqlServerRepository : IRepositoryBase<SqlServer>, ILsGenericRepository<SqlServer>
    {
    }
}

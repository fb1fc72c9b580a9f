using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL
{
    /// <summary>
    /// Repository of SystemPackageLog rows; implemented by SystemPackageLogRepository in the data layer.
    /// </summary>
    public interface ISystemPackageLogRepository : IRepositoryBase<SystemPackageLog>, ILsGenericRepository<SystemPackageLog>
    {
    }
}

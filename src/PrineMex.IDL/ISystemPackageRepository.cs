using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL
{
    /// <summary>
    /// Repository of SystemPackage rows; implemented by SystemPackageRepository in the data layer.
    /// </summary>
    public interface ISystemPackageRepository : IRepositoryBase<SystemPackage>, ILsGenericRepository<SystemPackage>
    {
    }
}

using EntityFramework.Toolkit;
using PrineMex.Domain.Citrix;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Citrix
{
    /// <summary>
    /// Repository of CitrixPhysicalInterface rows; implemented by CitrixPhysicalInterfaceRepository in the data layer.
    /// </summary>
    public interface ICitrixPhysicalInterfaceRepository : IRepositoryBase<CitrixPhysicalInterface>, ILsGenericRepository<CitrixPhysicalInterface>
    {
    }
}

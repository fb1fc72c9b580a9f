using EntityFramework.Toolkit;
using PrineMex.Domain.Citrix;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Citrix
{
    /// <summary>
    /// Repository of CitrixVirtualInterface rows; implemented by CitrixVirtualInterfaceRepository in the data layer.
    /// </summary>
    public interface ICitrixVirtualInterfaceRepository : IRepositoryBase<CitrixVirtualInterface>, ILsGenericRepository<CitrixVirtualInterface>
    {
    }
}

using EntityFramework.Toolkit;
using PrineMex.Domain.Citrix;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Citrix
{
    /// <summary>
    /// Repository of CitrixVirtualInterfaceAddress rows; implemented by CitrixVirtualInterfaceAddressRepository in the data layer.
    /// </summary>
    public interface ICitrixVirtualInterfaceAddressRepository : IRepositoryBase<CitrixVirtualInterfaceAddress>, ILsGenericRepository<CitrixVirtualInterfaceAddress>
    {
    }
}

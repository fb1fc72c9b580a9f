using EntityFramework.Toolkit;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Citrix
{
    /// <summary>
    /// Repository of CitrixGuest rows; implemented by CitrixGuestRepository in the data layer.
    /// </summary>
    public interface ICitrixGuestRepository : IRepositoryBase<PrineMex.Domain.Citrix.CitrixGuest>, ILsGenericRepository<PrineMex.Domain.Citrix.CitrixGuest>
    {
    }
}

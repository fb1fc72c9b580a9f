using EntityFramework.Toolkit;
using PrineMex.Domain.Citrix;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Citrix
{
    /// <summary>
    /// Repository of CitrixNetwork rows; implemented by CitrixNetworkRepository in the data layer.
    /// </summary>
    public interface ICitrixNetworkRepository : IRepositoryBase<CitrixNetwork>, ILsGenericRepository<CitrixNetwork>
    {
    }
}

using EntityFramework.Toolkit;
using PrineMex.Domain.Citrix;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Citrix
{
    /// <summary>
    /// Repository of CitrixStorage rows; implemented by CitrixStorageRepository in the data layer.
    /// </summary>
    public interface ICitrixStorageRepository : IRepositoryBase<CitrixStorage>, ILsGenericRepository<CitrixStorage>
    {
    }
}

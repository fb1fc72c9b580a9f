using EntityFramework.Toolkit;
using PrineMex.Domain.AutoUpdater;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.AutoUpdater
{
    /// <summary>
    /// Repository of AutoUpdateHistory rows; implemented by AutoUpdateHistoryRepository in the data layer.
    /// </summary>
    public interface IAutoUpdateHistoryRepository : IRepositoryBase<AutoUpdateHistory>, ILsGenericRepository<AutoUpdateHistory>
    {
    }
}

using EntityFramework.Toolkit;
using PrineMex.Domain.AutoUpdater;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.AutoUpdater
{
    /// <summary>
    /// Repository of AsServerAutoUpdate rows; implemented by AsServerAutoUpdateRepository in the data layer.
    /// </summary>
    public interface IAsServerAutoUpdateRepository : IRepositoryBase<AsServerAutoUpdate>, ILsGenericRepository<AsServerAutoUpdate>
    {
    }
}

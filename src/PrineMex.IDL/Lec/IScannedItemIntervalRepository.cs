using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Lec
{
    /// <summary>
    /// Repository of ScannedItemInterval rows; implemented by ScannedItemIntervalRepository in the data layer.
    /// </summary>
    public interface IScannedItemIntervalRepository : IRepositoryBase<ScannedItemInterval>, ILsGenericRepository<ScannedItemInterval>
    {
    }
}

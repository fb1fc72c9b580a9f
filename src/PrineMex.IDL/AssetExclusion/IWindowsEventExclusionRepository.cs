using EntityFramework.Toolkit;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.AssetExclusion
{
    /// <summary>
    /// Repository of WindowsEventExclusion rows; implemented by WindowsEventExclusionRepository in the data layer.
    /// </summary>
    public interface IWindowsEventExclusionRepository : IRepositoryBase<PrineMex.Domain.AssetExclusion.WindowsEventExclusion>, ILsGenericRepository<PrineMex.Domain.AssetExclusion.WindowsEventExclusion>
    {
    }
}

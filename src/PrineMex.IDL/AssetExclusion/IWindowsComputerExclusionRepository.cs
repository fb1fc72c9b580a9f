using EntityFramework.Toolkit;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.AssetExclusion
{
    /// <summary>
    /// Repository of WindowsComputerExclusion rows; implemented by WindowsComputerExclusionRepository in the data layer.
    /// </summary>
    public interface IWindowsComputerExclusionRepository : IRepositoryBase<PrineMex.Domain.AssetExclusion.WindowsComputerExclusion>, ILsGenericRepository<PrineMex.Domain.AssetExclusion.WindowsComputerExclusion>
    {
    }
}

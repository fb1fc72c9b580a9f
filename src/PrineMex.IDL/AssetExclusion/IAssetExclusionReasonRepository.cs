using EntityFramework.Toolkit;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.AssetExclusion
{
    /// <summary>
    /// Repository of AssetExclusionReason rows; implemented by AssetExclusionReasonRepository in the data layer.
    /// </summary>
    public interface IAssetExclusionReasonRepository : IRepositoryBase<PrineMex.Domain.AssetExclusion.AssetExclusionReason>, ILsGenericRepository<PrineMex.Domain.AssetExclusion.AssetExclusionReason>
    {
    }
}

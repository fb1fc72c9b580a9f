using EntityFramework.Toolkit;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.AssetExclusion
{
    /// <summary>
    /// Repository of IpExclude rows; implemented by IpExclusionRepository in the data layer.
    /// </summary>
    public interface IIpExclusionRepository : IRepositoryBase<PrineMex.Domain.AssetExclusion.IpExclude>, ILsGenericRepository<PrineMex.Domain.AssetExclusion.IpExclude>
    {
    }
}

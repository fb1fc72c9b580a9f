using EntityFramework.Toolkit;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.AssetExclusion
{
    /// <summary>
    /// Repository of WorkgroupOrDomainExclusion rows; implemented by WorkgroupOrdomainExclusionRepository in the data layer.
    /// </summary>
    public interface IWorkgroupOrDomainExclusionRepository : IRepositoryBase<PrineMex.Domain.AssetExclusion.WorkgroupOrDomainExclusion>, ILsGenericRepository<PrineMex.Domain.AssetExclusion.WorkgroupOrDomainExclusion>
    {
    }
}

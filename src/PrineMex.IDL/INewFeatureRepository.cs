using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL
{
    /// <summary>
    /// Repository of NewFeature rows; implemented by NewFeatureRepository in the data layer.
    /// </summary>
    public interface INewFeatureRepository : IRepositoryBase<NewFeature>, ILsGenericRepository<NewFeature>
    {
    }
}

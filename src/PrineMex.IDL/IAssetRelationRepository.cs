using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL
{
    /// <summary>
    /// Repository of AssetRelation rows; implemented by AssetRelationRepository in the data layer.
    /// </summary>
    public interface IAssetRelationRepository : IRepositoryBase<AssetRelation>, ILsGenericRepository<AssetRelation>
    {
    }
}

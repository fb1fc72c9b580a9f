/*
 * Exposes the RepositoryBase operations for AssetRelation entities through
 * IAssetRelationRepository and adds no members of its own.
 */
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using IDL = PrineMex.IDL;

namespace PrineMex.DL.Repositories
{
    public class AssetRelationRepository : RepositoryBase<AssetRelation>, IDL.IAssetRelationRepository
    {
        public AssetRelationRepository(IDL.Toolkit.IDbContextFactory dbContextFactory) 
            : base(dbContextFactory)
        {
        }
    }
}

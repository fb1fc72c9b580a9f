/*
 * Declares lookups for ResourceGroup records by internal int id, by asset id or by Azure string
 * id, either singly or in batches, and most of the lookups take a FetchType.
 */
using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.Domain.AzureScanning;
using PrineMex.Domain.Enums;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Azure
{
    public interface IResourceGroupRepository : IRepositoryBase<ResourceGroup>, ILsGenericRepository<ResourceGroup>
    {
        ResourceGroup FindById(int id, FetchType fetchType, IDbContext context);
        ResourceGroup FindByAssetId(int id, IDbContext context);
        /// <summary>
        /// The result is typed as IHasResourceGroup rather than ResourceGroup, so callers get a
        /// related item found by asset id, not the group itself.
        /// </summary>
        IHasResourceGroup FindSubItemByAssetId(int id, IDbContext context);
        IList<ResourceGroup> FindByIds(int[] ids, FetchType fetchType, IDbContext context);
        ResourceGroup FindByAzureId(string id, FetchType fetchType, IDbContext context);
        IList<ResourceGroup> FindByAzureIds(string[] ids, FetchType fetchType, IDbContext context);
        IList<ResourceGroup> GetAll(FetchType fetchType, IDbContext context);
    }
}

using System.Collections.Generic;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;
using Z.EntityFramework.Plus;

namespace PrineMex.DL.Repositories
{
    /// <summary>
    /// Repository for custom asset records, looked up either by their own Id or by the linked asset
    /// id.
    /// </summary>
    public class AssetCustomRepository : RepositoryBase<AssetCustom>, IAssetCustomRepository
    {
        public AssetCustomRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public AssetCustom GetByAssetCustomId(int id, IDbContext context)
        {
            return FirstOrDefault(x => x.Id == id, context);
        }

        public AssetCustom GetByAssetId(int assetId, IDbContext context)
        {
            return FirstOrDefault(x => x.AssetID == assetId, context);
        }

        /// <summary>
        /// Adds the record and saves straight away, so the returned entity carries its
        /// store-generated key.
        /// </summary>
        public AssetCustom CreateAssetCustom(AssetCustom assetCustom, IDbContext context)
        {
            return AddAndSave(assetCustom, context);
        }

        public void SetAssetCustomState(int assetId, AssetCustomStateEnum assetCustomState, IDbContext context)
        {
            // Issues a single UPDATE on the server through Z.EntityFramework.Plus without loading
            // the entity, so the context's tracked copy keeps its old State. It matches on AssetID.
            context.Set<AssetCustom>().Where(x => x.AssetID == assetId).Update(x => new AssetCustom
            {
                State = (int)assetCustomState
            });
        }

        public void SetAssetCustomState(List<int> assetsIds, AssetCustomStateEnum assetCustomState, IDbContext context)
        {
            // Translates to an IN list over the given asset ids in one UPDATE; an empty list updates no
            // rows.
            context.Set<AssetCustom>().Where(x => assetsIds.Contains(x.AssetID)).Update(x => new AssetCustom
            {
                State = (int)assetCustomState
            });
        }
    }
}

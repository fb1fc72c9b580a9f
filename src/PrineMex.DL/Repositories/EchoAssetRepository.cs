/*
 * Provides queries and single-field updates for EchoAsset records, each working against a
 * caller-supplied IDbContext through the base repository helpers. GetUpdatedAssets builds on
 * GetCompanyAssets, loading the asset list first and then keeping only rows changed after the sync
 * time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.Echo;
using PrineMex.Domain.Enums;
using PrineMex.IDL.Echo;
using PrineMex.IDL.Toolkit;
using Z.EntityFramework.Plus;

namespace PrineMex.DL.Repositories
{
    public class EchoAssetRepository : RepositoryBase<EchoAsset>, IEchoAssetRepository
    {
        public EchoAssetRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public bool IsAssetEnabled(Guid echoAssetId, IDbContext context)
        {
            // Status is cast to AssetStatus, so the check compares the enum's underlying value,
            // and the Id must also match.
            return Any(asset => (AssetStatus) asset.Status == AssetStatus.Enabled && asset.Id == echoAssetId, context);
        }

        public EchoAsset FindByAssetId(int assetId, IDbContext context)
        {
            return FirstOrDefault(asset => asset.AssetID == assetId, context);
        }

        public void UpdateAssetStatus(EchoAsset asset, EchoAssetStatus status, IDbContext context)
        {
            UpdateProperty(asset, echoAsset => echoAsset.Status, status, context);
        }

        public void UpdateAssetGroupId(EchoAsset asset, Guid groupId, IDbContext context)
        {
            UpdateProperty(asset, echoAsset => echoAsset.EchoGroupID, groupId, context);
        }

        public void UpdateAssetId(EchoAsset asset, int assetId, IDbContext context)
        {
            UpdateProperty(asset, echoAsset => echoAsset.AssetID, assetId, context);
        }

        public EchoAsset GetEchoAssetWithGroup(Guid groupId, IDbContext context)
        {
            // No ordering is applied, so if several assets share the group id, this code does not
            // fix which one is returned.
            return FirstOrDefault(asset => asset.EchoGroupID == groupId, context);
        }

        public List<EchoAsset> GetUpdatedAssets(Guid relayKey, DateTime lastSynced, IDbContext context)
        {
            var assets = GetCompanyAssets(relayKey, context);
            // The filter runs in memory on the loaded list and the comparison is strict, so an
            // asset whose Updated equals lastSynced (both 10:00, say) is left out.
            return assets.Where(x => x.Updated > lastSynced).ToList();
        }

        public void RemoveById(Guid echoAssetId, IDbContext context)
        {
            RemoveBy(ea => ea.Id == echoAssetId, context);
        }

        public List<EchoAsset> GetCompanyAssets(Guid relayKey, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context, memberName: nameof(
                EchoAssetRepository),
                sourceFilePath: nameof(GetCompanyAssets)))
            {
                // ToList runs inside the using block so the query executes before the context
                // manager is disposed, flattening the groups' assets into one list.
                return contextManager.Context.Set<EchoGroup>().SelectMany(x => x.EchoAssets).ToList();
            }
        }
    }
}

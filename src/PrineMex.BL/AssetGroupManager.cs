/*
 * Adds an asset to the asset group with id 0, used as the default group, through the repository
 * and the caller's context.
 */
using System;
using PrineMex.Domain;
using PrineMex.IBL;
using PrineMex.IDL;
using EntityFramework.Toolkit;

namespace PrineMex.BL
{
    public class AssetGroupManager : IAssetGroupManager
    {
        private readonly IAssetGroupRepository _assetGroupsRepository;

        public AssetGroupManager(IAssetGroupRepository assetGroupRepository)
        {
            _assetGroupsRepository = assetGroupRepository ?? throw new ArgumentNullException(nameof(assetGroupRepository));
        }

        public void AddAssetToDefaultAssetGroup(Asset asset, IDbContext dbContext)
        {
            var assetGroup = _assetGroupsRepository.GetAssetGroupById(0, dbContext);
            // A group with id 0 must exist; a null result from the lookup would throw here.
            assetGroup.Assets.Add(asset);
            _assetGroupsRepository.Update(assetGroup, dbContext);
        }
    }
}

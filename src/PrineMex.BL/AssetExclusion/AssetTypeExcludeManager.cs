/*
 * Reads, saves and removes asset type exclusions. Each method creates and disposes its own
 * database context, so no two calls share a context or a unit of work.
 */
using System;
using PrineMex.DL;
using PrineMex.Domain.AssetExclusion;
using PrineMex.IBL.AssetExclusion;
using PrineMex.IDL.AssetExclusion;

namespace PrineMex.BL.AssetExclusion
{
    public class AssetTypeExcludeManager : IAssetTypeExcludeManager
    {
        private readonly IAssetTypeExcludeRepository _assetTypeExcludeRepository;

        public AssetTypeExcludeManager(IAssetTypeExcludeRepository assetTypeExcludeRepository)
        {
            _assetTypeExcludeRepository = assetTypeExcludeRepository ?? throw new ArgumentNullException(nameof(assetTypeExcludeRepository));
        }

        public AssetTypeExclude GetAssetTypeExclude(int assetTypeExclusionId)
        {
            using (var dbContext = new DatabaseContext())
            {
               // The returned entity outlives the context that loaded it, which is disposed as
               // soon as this method returns.
               return _assetTypeExcludeRepository.GetAssetTypeExclude(assetTypeExclusionId, dbContext);
            }
        }

        public void AddOrUpdateAndSave(AssetTypeExclude assetTypeExclude)
        {
            using (var dbContext = new DatabaseContext())
            {
                _assetTypeExcludeRepository.AddOrUpdateAndSave(assetTypeExclude, dbContext);
            }
        }

        /// <summary>
        /// The entity passed in is handed to a newly created context, not to the one it may have
        /// been loaded with.
        /// </summary>
        public void RemoveAndSave(AssetTypeExclude assetTypeExclude)
        {
            using (var dbContext = new DatabaseContext())
            {
                _assetTypeExcludeRepository.RemoveAndSave(assetTypeExclude, dbContext);
            }
        }
    }

}

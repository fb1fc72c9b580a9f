/*
 * Loads one asset type exclusion by id, and adds or updates or removes one. Each write saves at
 * once without a caller-supplied context.
 */
using PrineMex.Domain.AssetExclusion;

namespace PrineMex.IBL.AssetExclusion {
    public interface IAssetTypeExcludeManager {
        AssetTypeExclude GetAssetTypeExclude(int assetTypeExclusionId);
        void AddOrUpdateAndSave(AssetTypeExclude assetTypeExclude);
        void RemoveAndSave(AssetTypeExclude assetTypeExclude);
    }
}

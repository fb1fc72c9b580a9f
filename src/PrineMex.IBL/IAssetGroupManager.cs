/*
 * Puts an asset into the default asset group through the caller's context.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain;

namespace PrineMex.IBL {
    public interface IAssetGroupManager {
        void AddAssetToDefaultAssetGroup(Asset asset, IDbContext dbContext);
    }
}

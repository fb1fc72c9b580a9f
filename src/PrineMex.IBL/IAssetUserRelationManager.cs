/*
 * Removes asset-user relations for a username and domain through the caller's context.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain;

namespace PrineMex.IBL {
    public interface IAssetUserRelationManager {
        void RemoveBy(string username, string domain, IDbContext context);
    }
}

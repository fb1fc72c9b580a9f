using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories
{
    public class AssetUserRelationRepository : RepositoryBase<AssetUserRelation>, IAssetUserRelationRepository
    {
        public AssetUserRelationRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        /// <summary>
        /// Deletes every relation of the user (name and domain) at once in the database.
        /// </summary>
        public void RemoveBy(string username, string userdomain, IDbContext context)
        {
            RemoveBy(r => r.Username == username && r.Userdomain == userdomain, context);
        }
    }
}

/*
 * Fetches every OidKey row whose TargetId equals the given id by handing that filter and the
 * caller's IDbContext to the repository base's FindBy.
 */
using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Oid;
using PrineMex.IDL.Oid;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories
{
    public class OidKeyRepository : RepositoryBase<OidKey>, IOidKeyRepository
    {
        public OidKeyRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public IList<OidKey> GetOidKeys(int targetId, IDbContext context)
        {
            return FindBy(t => t.TargetId == targetId, context);
        }
    }
}

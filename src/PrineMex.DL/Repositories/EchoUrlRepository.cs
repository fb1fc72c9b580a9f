/*
 * Looks up EchoUrl rows by their Url text through the base repository's FirstOrDefault.
 */
using System.Data.Entity.Infrastructure;
using EntityFramework.Toolkit;
using PrineMex.DL.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Echo;
using PrineMex.IDL.Echo;
using PrineMex.IDL.Toolkit;
using ContextManager = PrineMex.DL.Toolkit.ContextManager;

namespace PrineMex.DL.Repositories
{
    /// <summary>
    /// EchoUrlRepository
    /// </summary>
    public class EchoUrlRepository : RepositoryBase<EchoUrl>, IEchoUrlRepository
    {
        #region ContructorDesctructor
        public EchoUrlRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
        #endregion
        
        
        #region GetAndDeletes

        public EchoUrl GetEchoUrlByUrl(string url, IDbContext context)
        {
            // Matches the stored Url exactly; returns null when nothing matches, and whichever row
            // is found first when several share the same Url.
            return FirstOrDefault(x => x.Url == url, context);
        }
        #endregion
    }
}

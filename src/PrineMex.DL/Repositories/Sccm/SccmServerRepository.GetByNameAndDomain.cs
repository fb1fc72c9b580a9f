using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Sccm;
using PrineMex.IDL.Sccm;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.Sccm
{
    /// <summary>
    /// The SCCM management servers scanned.
    /// </summary>
    public class SccmServerRepository : RepositoryBase<SccmServer>, ISccmServerRepository
    {
        public SccmServerRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        /// <summary>
        /// The server with this name in this domain, with its related data loaded as deep as
        /// fetchType asks; null when there is none.
        /// </summary>
        public SccmServer GetByNameAndDomain(string name, string domain, FetchType fetchType, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(contextManager.Context).Include(fetchType)
                    .FirstOrDefault(s => s.ServerName == name && s.Domain == domain);
            }
        }
    }
}

using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.ScanningTargets
{
    public class AdUserPathScanningTargetRepository : RepositoryBase<AdUserPathScanningTarget>, IAdUserPathScanningTargetRepository
    {
        public AdUserPathScanningTargetRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        /// <summary>
        /// The targets of the scanning server, each with its ScanningServer loaded.
        /// </summary>
        public List<AdUserPathScanningTarget> GetByServerName(string serverName, IDbContext context)
        {
            using (var contextManager = new ContextManager(this.DbContextFactory, context))
            {
                return this.GetDbSet(contextManager.Context)
                    .Include(_ => _.ScanningServer)
                    .Where(_ => _.ServerName == serverName)
                    .ToList();
            }
        }

        /// <summary>
        /// Whether the server already has a target for this path in this domain.
        /// </summary>
        public bool GetTargetExists(string serverName, string scanTarget, string netbiosDomain, IDbContext context)
        {
            return Any(_ => _.ServerName == serverName && _.Scantarget == scanTarget && _.Netbiosdomain == netbiosDomain, context);
        }
    }
}

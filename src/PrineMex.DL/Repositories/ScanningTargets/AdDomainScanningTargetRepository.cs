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
    public class AdDomainScanningTargetRepository : RepositoryBase<AdDomainScanningTarget>, IAdDomainScanningTargetRepository
    {
        public AdDomainScanningTargetRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        /// <summary>
        /// The targets of the scanning server, each with its ScanningServer loaded.
        /// </summary>
        public List<AdDomainScanningTarget> GetByServerName(string serverName, IDbContext context)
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
        /// Whether the server already has a target for this domain (by DNS and NetBIOS name).
        /// </summary>
        public bool GetTargetExists(string serverName, string DomainName, string netbiosName, IDbContext context)
        {
            return Any(_ => _.ServerName == serverName && _.Domainname == DomainName && _.Netbiosname == netbiosName, context);
        }
    }
}

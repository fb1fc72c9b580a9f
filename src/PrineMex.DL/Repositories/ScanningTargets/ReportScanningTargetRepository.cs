/*
 * Returns the asset type scanning targets for a server name, each with its system report and
 * scanning server loaded, using the base repository's DbSet for that entity.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using EntityFramework.Toolkit;

namespace PrineMex.DL.Repositories.ScanningTargets
{
    public class ReportScanningTargetRepository : RepositoryBase<AssetTypeScanningTarget>, IReportScanningTargetRepository
    {
        public ReportScanningTargetRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public List<AssetTypeScanningTarget> GetByServerName(string serverName, IDbContext context)
        {
            using (var contextManager = new ContextManager(this.DbContextFactory, context, null))
            {
                // The two Include calls bring both related entities into one query, and ToList
                // runs it before the context manager is disposed at the end of the using block.
                return this.GetDbSet(contextManager.Context)
                    .Include(_ => _.SystemReport)
                    .Include(_ => _.ScanningServer)
                    .Where(_ => _.ServerName == serverName)
                    .ToList();
            }
        }
    }
}

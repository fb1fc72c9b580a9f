/*
 * Reads Software rows for one asset: all of them, the latest scan time, a single row by id, or
 * rows whose linked SoftwareUni name contains a search term. Each method materialises its results
 * inside a ContextManager using block. The methods that return rows eager-load SoftwareUni so the
 * related name record comes back with each row.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL;
using EntityFramework.Toolkit;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories
{
    public class SoftwareRepository : RepositoryBase<Software>, ISoftwareRepository
    {
        public SoftwareRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        public IList<Software> GetByAssetId(int assetId, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(contextManager.Context).Where(s => s.AssetID == assetId)
                    .Include(s => s.SoftwareUni).ToList();
            }
        }

        public DateTime GetLastScannedByAssetId(int assetId, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // All of the asset's rows are loaded and the maximum is taken in memory. With no
                // rows, DateTime.MinValue is returned rather than calling Max, which would throw
                // on an empty sequence.
                var softwares = GetDbSet(contextManager.Context).Where(s => s.AssetID == assetId).ToList();
                return softwares.Count > 0 ? softwares.Max(software => software.DateScanned) : DateTime.MinValue;
            }
        }

        public Software GetBySoftwareId(int softwareId, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                return
                    GetDbSet(contextManager.Context).Where(p => p.SoftwareID == softwareId)
                    .Include(s => s.SoftwareUni)
                    .FirstOrDefault();
            }
        }

        public IList<Software> GetByAssetIdAndSoftwareName(int assetId, string softwareName, IDbContext context)
        {
            // The term is lowercased here and SoftwareName is lowercased in the query, so matching
            // ignores case. A term of Edit therefore matches a name of Text Editor. A null
            // softwareName fails on this line.
            var name = softwareName.ToLowerInvariant();
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // The inner join on SoftID drops Software rows that have no matching SoftwareUni,
                // and Contains makes this a substring match rather than an exact match.
                IQueryable<Software> softwares =
                    (from s in GetDbSet(contextManager.Context)
                        join su in contextManager.Context.Set<SoftwareUni>() on s.SoftID equals su.SoftID
                        where s.AssetID == assetId && su.SoftwareName.ToLower().Contains(name)
                        select s);
                return softwares.Include(s => s.SoftwareUni).ToList();
            }
        }
    }
}

/*
 * Fetches every Linux software entry recorded for one asset. Each entry's SoftwareUni is loaded in
 * the same query through Include, and the work runs through a ContextManager built from the
 * factory and the caller's context.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories
{
    public class LinuxSoftwareRepository : RepositoryBase<LinuxSoftware>, ILinuxSoftwareRepository
    {
        public LinuxSoftwareRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        public IList<LinuxSoftware> GetByAssetId(int assetId, IDbContext context)
        {
            // An asset with no software gives an empty list; ToList runs the query before the
            // context manager is disposed.
            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
                return GetDbSet(contextManager.Context).Where(a => a.AssetId == assetId)
                    .Include(a => a.SoftwareUni)
                    .ToList();
        }
    }
}

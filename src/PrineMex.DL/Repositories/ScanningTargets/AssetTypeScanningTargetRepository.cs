/*
 * Reads asset-type scanning targets for one server name. The query is built on the base DbSet,
 * using the context that ContextManager yields from the factory and the caller's context.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.ScanningTargets
{
    public class AssetTypeScanningTargetRepository : RepositoryBase<AssetTypeScanningTarget>,
        IAssetTypeScanningTargetRepository
    {
        public AssetTypeScanningTargetRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public List<AssetTypeScanningTarget> GetByServerName(string serverName, IDbContext context)
        {
            using (var contextWrapper = new ContextManager(DbContextFactory, context))
            {
                // Eager-loads ScanningServer with each target. ToList runs the query inside the
                // using block, so rows are loaded before the wrapper is disposed.
                return GetDbSet(contextWrapper.Context)
                    .Include(ast => ast.ScanningServer)
                    .Where(ast => ast.ServerName == serverName)
                    .ToList();
            }
        }
    }
}

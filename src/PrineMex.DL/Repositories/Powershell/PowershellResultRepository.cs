/*
 * Loads the PowerShell results stored for one asset, each with its column definition, through the
 * shared repository base. The query runs inside a ContextManager built from the factory and the
 * caller's context.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.Powershell;
using PrineMex.IDL.Powershell;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.Powershell
{
    public class PowershellResultRepository : RepositoryBase<PowershellResult>, IPowershellResultRepository
    {
        public PowershellResultRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public List<PowershellResult> GetPowershellResultsByAssetId(int assetid, IDbContext context)
        {
            using (var ctx = new ContextManager(DbContextFactory, context))
            {
                // Include loads each result's column definition in the same query. ToList runs the
                // query before the using block disposes the manager, so callers get filled rows.
                return this.GetDbSet(ctx.Context)
                    .Include(x => x.PowershellColumnDefinition)
                    .Where(x => x.AssetId == assetid)
                    .ToList();
            }
        }
    }
}

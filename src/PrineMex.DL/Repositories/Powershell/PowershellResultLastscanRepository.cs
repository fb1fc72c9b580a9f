using System.Collections.Generic;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.Powershell;
using PrineMex.IDL.Powershell;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.Powershell
{
    /// <summary>
    /// When each PowerShell definition last ran on an asset and how long it took: one row per
    /// asset and definition.
    /// </summary>
    public class PowershellResultLastscanRepository : RepositoryBase<PowershellResultLastscan>, IPowershellResultLastscanRepository
    {
        public PowershellResultLastscanRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        public IList<PowershellResultLastscan> GetLastScansByAssetId(int assetId, IDbContext context)
        {
            return FindBy(x => x.AssetId == assetId, context);
        }

        /// <summary>
        /// Replaces the asset's row for the definition by a new one with the given duration and
        /// saves; the database stamps the new row's Lasttime.
        /// </summary>
        public void Replace(int assetId, int powershellDefinitionId, double milliseconds, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                var set = contextManager.Context.Set<PowershellResultLastscan>();
                set.RemoveRange(set.Where(x => x.AssetId == assetId && x.PowershellDefinitionId == powershellDefinitionId).ToList());
                set.Add(new PowershellResultLastscan { AssetId = assetId, PowershellDefinitionId = powershellDefinitionId, Scantime = milliseconds });
                contextManager.SaveChanges();
            }
        }
    }
}

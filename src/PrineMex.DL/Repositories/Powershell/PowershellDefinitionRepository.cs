/*
 * Fetches the Powershell definitions of one asset type, each with its column definitions loaded in
 * the same query.
 */
using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.Domain.Powershell;
using PrineMex.IDL.Powershell;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.IDL.Toolkit;
using System.Data.Entity;
using System.Linq;

namespace PrineMex.DL.Repositories.Powershell
{
    public class PowershellDefinitionRepository : RepositoryBase<PowershellDefinition>, IPowershellDefinitionRepository
    {
        public PowershellDefinitionRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        /// <summary>
        /// ToList runs inside the using block, so the list is fully loaded before the context
        /// manager is disposed. It is empty when no definition has this asset type.
        /// </summary>
        public List<PowershellDefinition> GetPowershellDefinitions(int assetTypeId, IDbContext context)
        {
            using (var contextManager = new ContextManager(this.DbContextFactory, context))
            {
                return GetDbSet(contextManager.Context).Where(p => p.AssetTypeId == assetTypeId).Include(p => p.PowershellColumnDefinitions).ToList();
            }
        }
    }
}

/*
 * Reads Azure resource groups by database id, asset id or Azure id, singly or in bulk, and runs
 * each query inside a ContextManager built from the factory and the caller's context. Most lookups
 * pass a FetchType to Include, so callers choose which related data loads with the result. For
 * empty input, the list lookups return an empty list and the Azure-id lookup returns null, all
 * without creating a ContextManager.
 */
using PrineMex.IDL.Toolkit;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Domain.AzureScanning;
using PrineMex.Domain.Enums;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL.Azure;
using EntityFramework.Toolkit;
using PrineMex.DL.Toolkit;
using System.Data.Entity;

namespace PrineMex.DL.Repositories.Azure
{
    public class ResourceGroupRepository : RepositoryBase<ResourceGroup>, IResourceGroupRepository
    {
        public ResourceGroupRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {

        }

        public ResourceGroup FindById(int id, FetchType fetchType, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
                return GetDbSet(contextManager.Context)
                    .Where(x => x.Id == id)
                    .Include(fetchType)
                    .FirstOrDefault();
        }

        /// <summary>
        /// Delegates to the base FirstOrDefault, which takes no FetchType, so no Include is applied
        /// here.
        /// </summary>
        public ResourceGroup FindByAssetId(int id, IDbContext context)
        {
            return FirstOrDefault(x => x.AssetId == id, context);
        }

        /// <summary>
        /// Queries virtual machines, not resource groups, through the context's own set. It returns
        /// the first VM with the asset id, typed as IHasResourceGroup, or null when none matches.
        /// </summary>
        public IHasResourceGroup FindSubItemByAssetId(int id, IDbContext context)
        {
            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
            {
                DbSet<AzureVirtualMachine> azureVms = contextManager.Context.Set<AzureVirtualMachine>();
                return azureVms.FirstOrDefault(x => x.AssetId == id);
            }
        }

        /// <summary>
        /// A null or empty ids array yields a new empty list before any query. Otherwise Contains
        /// becomes a set-membership filter on Id.
        /// </summary>
        public IList<ResourceGroup> FindByIds(int[] ids, FetchType fetchType, IDbContext context)
        {
            if (ids == null || ids.Length ==0)
            {
                return new List<ResourceGroup>(0);
            }

            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
                return GetDbSet(contextManager.Context)
                    .Where(x => ids.Contains(x.Id))
                    .Include(fetchType)
                    .ToList();
        }

        /// <summary>
        /// Null, empty or whitespace-only ids return null before any query, so an id of " " never
        /// matches a stored AzureId.
        /// </summary>
        public ResourceGroup FindByAzureId(string id, FetchType fetchType, IDbContext context)
        {
            if (string.IsNullOrWhiteSpace(id))
            {
                return null;
            }

            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
                return GetDbSet(contextManager.Context)
                    .Where(x => x.AzureId == id)
                    .Include(fetchType)
                    .FirstOrDefault();
        }

        /// <summary>
        /// Same guard as FindByIds: for example, an empty string array returns an empty list, and
        /// the filter then runs on AzureId instead of Id.
        /// </summary>
        public IList<ResourceGroup> FindByAzureIds(string[] ids, FetchType fetchType, IDbContext context)
        {
            if (ids == null ||ids.Length == 0)
            {
                return new List<ResourceGroup>(0);
            }

            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
                return GetDbSet(contextManager.Context)
                    .Where(x => ids.Contains(x.AzureId))
                    .Include(fetchType)
                    .ToList();
        }

        /// <summary>
        /// Has no filter and no empty-input guard, so every resource group row is loaded with the
        /// chosen FetchType.
        /// </summary>
        public IList<ResourceGroup> GetAll(FetchType fetchType, IDbContext context)
        {
            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
                return GetDbSet(contextManager.Context)
                    .Include(fetchType)
                    .ToList();
        }
    }
}

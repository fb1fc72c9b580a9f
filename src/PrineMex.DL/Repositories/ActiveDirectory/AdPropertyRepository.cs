/*
 * Fetches every property of one AD object and deletes them in a single save. The delete method
 * reuses the fetch with the same caller context.
 */
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.IDL.ActiveDirectory;
using PrineMex.IDL.Toolkit;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.DL.Repositories.ActiveDirectory
{
    public class AdPropertyRepository : RepositoryBase<AdProperty>, IAdPropertyRepository
    {
        public AdPropertyRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        public List<AdProperty> GetAllByAdObjectId(int adObjectId, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                var query = GetDbSet(contextManager.Context)
                    .Where(x => x.AdObjectId == adObjectId);

                // The list is materialised inside the using block, so the query runs while the
                // ContextManager is alive. No match gives an empty list.
                return query.ToList();
            }
        }

        /// <summary>
        /// Loads the properties first, then deletes each loaded row through a ContextManager and
        /// saves once. An object with no properties still reaches SaveChanges, with nothing queued.
        /// </summary>
        public void RemoveAllFromAdObjectAndSave(int adObjectId, IDbContext context)
        {
            List<AdProperty> adProperties = this.GetAllByAdObjectId(adObjectId, context);
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                foreach (AdProperty adProperty in adProperties.ToArray())
                {
                    contextManager.Context.Delete(adProperty);
                }
                contextManager.SaveChanges();
            }
        }
    }
}

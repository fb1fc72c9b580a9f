/*
 * Looks up and deletes AD objects together with their linked computer records. The lookup matches
 * an object through its computers' asset ids. Deletion removes and saves the computers first, then
 * deletes and saves the object itself.
 */
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.IDL.ActiveDirectory;
using PrineMex.IDL.Toolkit;
using System.Data.Entity;
using System.Linq;

namespace PrineMex.DL.Repositories.ActiveDirectory
{
    public class AdObjectRepository : RepositoryBase<AdObject>, IAdObjectRepository
    {
        public AdObjectRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        public AdObject GetByAssetId(int assetId, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // An object matches only when it has at least one computer and every computer
                // carries assetId. For example, computers with asset ids 5 and 7 never match 5. An
                // object with no computers is excluded, because All is true on an empty set.
                var query = GetDbSet(contextManager.Context)
                    .Include(x => x.AdComputers)
                    .Where(x => x.AdComputers.Count > 0 && x.AdComputers.All(y => y.AssetId == assetId));
                
                return query.FirstOrDefault();
            }
        }

        public void RemoveAndSave(AdObject adObject, IDbContext context)
        {
            // A null object is ignored silently, and nothing is saved.
            if (adObject == null)
            {
                return;
            }
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                if(adObject.AdComputers != null && adObject.AdComputers.Count > 0)
                {
                    // The loop walks a copied array, so it is not affected if deleting changes the
                    // live collection.
                    foreach (AdComputer adComputer in adObject.AdComputers.ToArray())
                    {
                        contextManager.Context.Delete(adComputer);
                    }
                    // The computer rows are saved away before the object itself is deleted.
                    contextManager.Context.SaveChanges();
                }

                contextManager.Context.Delete(adObject);
                contextManager.SaveChanges();
            }
        }
    }
}

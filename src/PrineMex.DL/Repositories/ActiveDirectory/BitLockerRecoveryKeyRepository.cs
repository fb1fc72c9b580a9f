/*
 * Reads, removes and bulk-adds BitLocker recovery keys by AD object id. Removal fetches the keys
 * through GetByAdObjectId and then deletes them. Both removal and adding finish with one
 * SaveChanges for the whole batch, not one per key.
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
    public class BitLockerRecoveryKeyRepository : RepositoryBase<BitLockerRecoveryKey>, IBitLockerRecoveryKeyRepository
    {
        public BitLockerRecoveryKeyRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }
        
        public List<BitLockerRecoveryKey> GetByAdObjectId(int adObjectId, IDbContext context) 
        { 
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                var query = GetDbSet(contextManager.Context)
                    .Where(x => x.AdObjectId == adObjectId);
                
                return query.ToList();
            }
        }

        /// <summary>
        /// Deletes every key returned for adObjectId. When none are found, the loop is skipped and
        /// the save has nothing to write.
        /// </summary>
        public void RemoveByAdObjectId(int adObjectId, IDbContext context)
        {
            List<BitLockerRecoveryKey> keysToRemove = this.GetByAdObjectId(adObjectId, context);
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                foreach (BitLockerRecoveryKey keyToRemove in keysToRemove.ToArray())
                {
                    contextManager.Context.Delete(keyToRemove);
                }
                contextManager.SaveChanges();
            }
        }

        /// <summary>
        /// Each key goes through the base Add with the caller's context, and nothing is saved until
        /// the loop ends. A null list throws as soon as foreach starts.
        /// </summary>
        public void AddAndSave(List<BitLockerRecoveryKey> keys, IDbContext context) 
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                foreach(BitLockerRecoveryKey key in keys)
                {
                    this.Add(key, context);
                }
                contextManager.SaveChanges();
            }
        }
    }
}

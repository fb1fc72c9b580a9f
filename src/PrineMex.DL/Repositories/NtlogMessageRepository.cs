/*
 * Repository for NtlogMessage records that finds a stored message by its hash string, through a
 * ContextManager built from the factory and the caller's context.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;
using EntityFramework.Toolkit;
using System.Linq;
using System.Data.Entity;
using System.Data.Common;

namespace PrineMex.DL.Repositories
{
    public class NtlogMessageRepository : RepositoryBase<NtlogMessage>, INtlogMessageRepository
    {
        public NtlogMessageRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public NtlogMessage GetMessageByHash(string hash, IDbContext context)
        {
            using (ContextManager contextManager = new ContextManager(this.DbContextFactory, context))
            {
                // Returns null when no message has this hash. If several share it, only the first
                // match is returned.
                return GetDbSet(contextManager.Context).FirstOrDefault(m => m.Hash == hash);
            }
        }
    }
}

/*
 * Reads and creates EchoRelayConfig rows; the getter returns the first row, with its ScanServer
 * loaded.
 */
using System.Linq;
using EntityFramework.Toolkit;
using EntityFramework.Toolkit.Extensions;
using PrineMex.DL.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Echo;
using PrineMex.IDL.Echo;
using PrineMex.IDL.Toolkit;
using ContextManager = PrineMex.DL.Toolkit.ContextManager;

namespace PrineMex.DL.Repositories
{
    public class EchoRelayConfigRepository: RepositoryBase<EchoRelayConfig>, IEchoRelayConfigRepository
    {
        public EchoRelayConfigRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
        

        public EchoRelayConfig GetEchoRelayConfig(IDbContext context)
        {
            using (var contextManager = new ContextManager(this.DbContextFactory, context))
            {
                IQueryable<EchoRelayConfig> query = this.GetDbSet(contextManager.Context);

                // No ordering is applied, so if there are several rows, any one may come back;
                // returns null when the table is empty.
                return query.Include(x => x.ScanServer).FirstOrDefault();
            }
        }

        public EchoRelayConfig CreateEchoRelayConfig(EchoRelayConfig relayConfig, IDbContext context)
        {
            // Passes the entity and context to AddAndSave from RepositoryBase and returns its
            // result.
            return AddAndSave(relayConfig, context);
        }
    }
}

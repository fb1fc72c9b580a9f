/*
 * Declares data access for EchoRelayConfig. It has a getter that takes only the context and a
 * create method that returns an EchoRelayConfig.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain.Echo;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Echo
{
    public interface IEchoRelayConfigRepository : IRepositoryBase<EchoRelayConfig>, ILsGenericRepository<EchoRelayConfig>
    {
        EchoRelayConfig GetEchoRelayConfig(IDbContext context);

        EchoRelayConfig CreateEchoRelayConfig(EchoRelayConfig relayConfig, IDbContext context);
    }
}

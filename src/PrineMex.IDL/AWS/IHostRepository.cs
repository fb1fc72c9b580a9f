/*
 * Declares data access for Host entities. It adds a lookup by host id string and a query for hosts
 * with no instances to the shared repository interfaces.
 */
using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.AWS.EC2;
using PrineMex.IDL.Toolkit;
using JetBrains.Annotations;

namespace PrineMex.IDL.AWS
{
    public interface IHostRepository : IRepositoryBase<Host>, ILsGenericRepository<Host>, ILsRepository
    {
        Host FindByHostId([NotNull] string hostId, [NotNull] IDbContext context);
        List<Host> GetHostsThatHaveNoInstances(IDbContext context);
    }
}

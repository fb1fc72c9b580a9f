/*
 * Declares data access for Ami entities. It adds a lookup by AMI id string and a query for AMIs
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
    public interface IAmiRepository : IRepositoryBase<Ami>, ILsGenericRepository<Ami>, ILsRepository
    {
        Ami FindByAmiId([NotNull] string amiId, [NotNull] IDbContext context);
        List<Ami> GetAmisThatHaveNoInstances(IDbContext context);
    }
}

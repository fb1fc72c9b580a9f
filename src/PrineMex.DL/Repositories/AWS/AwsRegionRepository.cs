/*
 * Repository for AwsRegion entities that adds no members and relies wholly on RepositoryBase with
 * the injected context factory.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.AWS.EC2;
using PrineMex.IDL.AWS;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.AWS
{
    public class AwsRegionRepository : RepositoryBase<AwsRegion>, IAwsRegionRepository
    {
        public AwsRegionRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }
    }
}

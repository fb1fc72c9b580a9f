using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Lec;
using PrineMex.IDL.Lec;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.Lec
{
    /// <summary>
    /// Adds no members of its own; everything comes from the generic base.
    /// </summary>
    public class CloudPrerequisitesCheckRepository : RepositoryBase<CloudPrerequisitesCheck>, ICloudPrerequisitesCheckRepository
    {
        public CloudPrerequisitesCheckRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}

/*
 * Gives SoftwareUni the standard RepositoryBase data access, built from the supplied context
 * factory, and adds no queries of its own.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories
{
    public class SoftwareUniRepository : RepositoryBase<SoftwareUni>
    {
        public SoftwareUniRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }
    }
}

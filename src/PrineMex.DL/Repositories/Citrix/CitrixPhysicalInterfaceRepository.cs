/*
 * Repository for Citrix physical interface records; it only passes the context factory to the
 * generic base, which supplies all data access.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Citrix;
using PrineMex.IDL.Citrix;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.Citrix
{
    public class CitrixPhysicalInterfaceRepository : RepositoryBase<CitrixPhysicalInterface>, ICitrixPhysicalInterfaceRepository
    {
        public CitrixPhysicalInterfaceRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}

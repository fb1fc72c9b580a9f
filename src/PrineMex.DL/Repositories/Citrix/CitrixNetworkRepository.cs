/*
 * Repository for Citrix network records, inheriting every operation from the generic repository
 * base without adding members.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Citrix;
using PrineMex.IDL.Citrix;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.Citrix
{
    public class CitrixNetworkRepository : RepositoryBase<CitrixNetwork>, ICitrixNetworkRepository
    {
        public CitrixNetworkRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}

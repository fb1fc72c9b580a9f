/*
 * Gives CitrixGuest the stock RepositoryBase data access with no queries of its own; the
 * constructor only passes the context factory to the base.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL.Citrix;
using PrineMex.IDL.Toolkit;
using Domain = PrineMex.Domain;

namespace PrineMex.DL.Repositories.Citrix
{
    public class CitrixGuestRepository : RepositoryBase<Domain.Citrix.CitrixGuest>, ICitrixGuestRepository
    {
        public CitrixGuestRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}

/*
 * Exposes the generic RepositoryBase operations for CitrixVirtualInterfaceAddress entities through
 * ICitrixVirtualInterfaceAddressRepository, and declares nothing beyond a constructor.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Citrix;
using PrineMex.IDL;
using PrineMex.IDL.Citrix;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.Citrix
{
    public class CitrixVirtualInterfaceAddressRepository : RepositoryBase<CitrixVirtualInterfaceAddress>, ICitrixVirtualInterfaceAddressRepository
    {
        /// <summary>
        /// Only forwards the context factory to the base class.
        /// </summary>
        public CitrixVirtualInterfaceAddressRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}

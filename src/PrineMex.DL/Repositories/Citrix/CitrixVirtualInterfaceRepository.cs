/*
 * Exposes the generic RepositoryBase operations for CitrixVirtualInterface entities through
 * ICitrixVirtualInterfaceRepository, and adds no queries of its own.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Citrix;
using PrineMex.IDL;
using PrineMex.IDL.Citrix;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.Citrix
{
    public class CitrixVirtualInterfaceRepository : RepositoryBase<CitrixVirtualInterface>, ICitrixVirtualInterfaceRepository
    {
        /// <summary>
        /// Only forwards the context factory to the base class.
        /// </summary>
        public CitrixVirtualInterfaceRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}

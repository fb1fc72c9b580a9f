/*
 * Exposes the generic RepositoryBase operations for CitrixStorage entities through
 * ICitrixStorageRepository, and adds no queries of its own.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Citrix;
using PrineMex.IDL;
using PrineMex.IDL.Citrix;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.Citrix
{
    public class CitrixStorageRepository : RepositoryBase<CitrixStorage>, ICitrixStorageRepository
    {
        /// <summary>
        /// Only forwards the context factory to the base class.
        /// </summary>
        public CitrixStorageRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}

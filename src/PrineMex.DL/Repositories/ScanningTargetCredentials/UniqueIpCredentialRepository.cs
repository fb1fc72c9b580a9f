/*
 * Exposes UniqueIPCredential through IUniqueIpCredentialRepository, with all data access inherited
 * from RepositoryBase.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.IDL.ScanningTargetCredentials;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.ScanningTargetCredentials
{
    public class UniqueIpCredentialRepository : RepositoryBase<UniqueIPCredential>, IUniqueIpCredentialRepository
    {
        /// <summary>
        /// Only hands the context factory to the base class, which keeps it as DbContextFactory.
        /// </summary>
        public UniqueIpCredentialRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}

/*
 * Exposes Office365ScanningTargetCredential through IOffice365ScanningTargetCredentialRepository,
 * with all data access inherited from RepositoryBase, unchanged.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.ScanningTargetCredentials
{
    public class Office365ScanningTargetCredentialRepository : RepositoryBase<Office365ScanningTargetCredential>,
        IOffice365ScanningTargetCredentialRepository
    {
        /// <summary>
        /// Only hands the context factory to the base class, which keeps it as DbContextFactory.
        /// </summary>
        public Office365ScanningTargetCredentialRepository(IDbContextFactory dbContextFactory) : base(
            dbContextFactory)
        {
        }
    }
}

/*
 * Exposes ChromeOsScanningTargetCredential through IChromeOsScanningTargetCredentialRepository,
 * with all data access inherited from RepositoryBase.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.ScanningTargetCredentials
{
    public class ChromeOsScanningTargetCredentialRepository : RepositoryBase<ChromeOsScanningTargetCredential>,
        IChromeOsScanningTargetCredentialRepository
    {
        /// <summary>
        /// Only hands the context factory to the base class, which keeps it as DbContextFactory.
        /// </summary>
        public ChromeOsScanningTargetCredentialRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}

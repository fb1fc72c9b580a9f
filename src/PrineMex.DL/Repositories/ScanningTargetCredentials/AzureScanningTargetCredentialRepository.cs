/*
 * Exposes AzureScanningTargetCredential through IAzureScanningTargetCredentialRepository, with all
 * data access inherited from RepositoryBase.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.ScanningTargetCredentials
{
    public class AzureScanningTargetCredentialRepository : RepositoryBase<AzureScanningTargetCredential>,
        IAzureScanningTargetCredentialRepository
    {
        /// <summary>
        /// Only hands the context factory to the base class, which keeps it as DbContextFactory.
        /// </summary>
        public AzureScanningTargetCredentialRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}

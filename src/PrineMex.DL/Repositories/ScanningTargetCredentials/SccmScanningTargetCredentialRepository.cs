/*
 * Exposes SccmScanningTargetCredential through ISccmScanningTargetCredentialRepository, with all
 * data access inherited from RepositoryBase.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.ScanningTargetCredentials
{
    public class SccmScanningTargetCredentialRepository : RepositoryBase<SccmScanningTargetCredential>,
        ISccmScanningTargetCredentialRepository
    {
        /// <summary>
        /// Only hands the context factory to the base class, which keeps it as DbContextFactory.
        /// </summary>
        public SccmScanningTargetCredentialRepository(IDbContextFactory dbContextFactory) : base(
            dbContextFactory)
        {
        }
    }
}

/*
 * Exposes IntuneScanningTargetCredential through IIntuneScanningTargetCredentialRepository, with
 * all data access inherited from RepositoryBase.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.ScanningTargetCredentials
{
    public class IntuneScanningTargetCredentialRepository : RepositoryBase<IntuneScanningTargetCredential>,
        IIntuneScanningTargetCredentialRepository
    {
        /// <summary>
        /// Only hands the context factory to the base class, which keeps it as DbContextFactory.
        /// </summary>
        public IntuneScanningTargetCredentialRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}

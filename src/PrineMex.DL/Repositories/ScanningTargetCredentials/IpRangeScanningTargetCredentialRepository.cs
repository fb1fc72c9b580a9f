/*
 * Exposes IpRangeScanningTargetCredential through IIpRangeScanningTargetCredentialRepository, with
 * all data access inherited from RepositoryBase, unchanged.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.IDL.ScanningTargetCredentials;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.ScanningTargetCredentials
{
    public class IpRangeScanningTargetCredentialRepository : RepositoryBase<IpRangeScanningTargetCredential>,
        IIpRangeScanningTargetCredentialRepository
    {
        /// <summary>
        /// Only hands the context factory to the base class, which keeps it as DbContextFactory.
        /// </summary>
        public IpRangeScanningTargetCredentialRepository(IDbContextFactory dbContextFactory) : base(
            dbContextFactory)
        {
        }
    }
}

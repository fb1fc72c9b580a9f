using EntityFramework.Toolkit;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.ScanningTargets
{
    /// <summary>
    /// Repository of AwsScanningRegionCredential rows; implemented by AwsScanningRegionCredentialRepository in the data layer.
    /// </summary>
    public interface IAwsScanningRegionCredentialRepository : IRepositoryBase<AwsScanningRegionCredential>, ILsGenericRepository<AwsScanningRegionCredential>
    {
    }
}

using EntityFramework.Toolkit;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.ScanningTargets
{
    /// <summary>
    /// Repository of AzureScanningTargetCredential rows; implemented by AzureScanningTargetCredentialRepository in the data layer.
    /// </summary>
    public interface IAzureScanningTargetCredentialRepository : IRepositoryBase<AzureScanningTargetCredential>, ILsGenericRepository<AzureScanningTargetCredential>
    {
    }
}

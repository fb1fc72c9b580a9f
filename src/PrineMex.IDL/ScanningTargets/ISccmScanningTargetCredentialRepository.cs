using EntityFramework.Toolkit;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.ScanningTargets
{
    /// <summary>
    /// Repository of SccmScanningTargetCredential rows; implemented by SccmScanningTargetCredentialRepository in the data layer.
    /// </summary>
    public interface ISccmScanningTargetCredentialRepository : IRepositoryBase<SccmScanningTargetCredential>, ILsGenericRepository<SccmScanningTargetCredential>
    {
    }
}

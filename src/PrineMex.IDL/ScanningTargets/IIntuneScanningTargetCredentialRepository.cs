using EntityFramework.Toolkit;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.ScanningTargets
{
    /// <summary>
    /// Repository of IntuneScanningTargetCredential rows; implemented by IntuneScanningTargetCredentialRepository in the data layer.
    /// </summary>
    public interface IIntuneScanningTargetCredentialRepository : IRepositoryBase<IntuneScanningTargetCredential>, ILsGenericRepository<IntuneScanningTargetCredential>
    {
    }
}

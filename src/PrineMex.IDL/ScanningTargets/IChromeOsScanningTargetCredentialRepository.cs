using EntityFramework.Toolkit;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.ScanningTargets
{
    /// <summary>
    /// Repository of ChromeOsScanningTargetCredential rows; implemented by ChromeOsScanningTargetCredentialRepository in the data layer.
    /// </summary>
    public interface IChromeOsScanningTargetCredentialRepository : IRepositoryBase<ChromeOsScanningTargetCredential>, ILsGenericRepository<ChromeOsScanningTargetCredential>
    {
    }
}

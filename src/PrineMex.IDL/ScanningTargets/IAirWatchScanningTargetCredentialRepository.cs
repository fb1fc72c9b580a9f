using EntityFramework.Toolkit;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.ScanningTargets
{
    /// <summary>
    /// Repository of AirWatchScanningTargetCredential rows; implemented by AirWatchScanningTargetCredentialRepository in the data layer.
    /// </summary>
    public interface IAirWatchScanningTargetCredentialRepository : IRepositoryBase<AirWatchScanningTargetCredential>, ILsGenericRepository<AirWatchScanningTargetCredential>
    {
    }
}

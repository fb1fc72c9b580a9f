using EntityFramework.Toolkit;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.ScanningTargetCredentials
{
    /// <summary>
    /// Repository of IpRangeScanningTargetCredential rows; implemented by IpRangeScanningTargetCredentialRepository in the data layer.
    /// </summary>
    public interface IIpRangeScanningTargetCredentialRepository : IRepositoryBase<IpRangeScanningTargetCredential>, ILsGenericRepository<IpRangeScanningTargetCredential>
    {
    }
}

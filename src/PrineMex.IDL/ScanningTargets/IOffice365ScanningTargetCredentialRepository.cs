using EntityFramework.Toolkit;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.ScanningTargets
{
    /// <summary>
    /// Repository of Office365ScanningTargetCredential rows; implemented by Office365ScanningTargetCredentialRepository in the data layer.
    /// </summary>
    public interface IOffice365ScanningTargetCredentialRepository : IRepositoryBase<Office365ScanningTargetCredential>, ILsGenericRepository<Office365ScanningTargetCredential>
    {
    }
}

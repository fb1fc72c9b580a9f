using EntityFramework.Toolkit;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.ScanningTargetCredentials
{
    /// <summary>
    /// Repository of UniqueWindowsCredential rows; implemented by UniqueWindowsCredentialRepository in the data layer.
    /// </summary>
    public interface IUniqueWindowsCredentialRepository : IRepositoryBase<UniqueWindowsCredential>, ILsGenericRepository<UniqueWindowsCredential>
    {
    }
}

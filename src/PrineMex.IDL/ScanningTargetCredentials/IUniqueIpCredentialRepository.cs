using EntityFramework.Toolkit;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.ScanningTargetCredentials
{
    /// <summary>
    /// Repository of UniqueIPCredential rows; implemented by UniqueIpCredentialRepository in the data layer.
    /// </summary>
    public interface IUniqueIpCredentialRepository : IRepositoryBase<UniqueIPCredential>, ILsGenericRepository<UniqueIPCredential>
    {
    }
}

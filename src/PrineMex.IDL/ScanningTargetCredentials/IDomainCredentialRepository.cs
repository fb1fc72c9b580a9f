using EntityFramework.Toolkit;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.ScanningTargetCredentials
{
    /// <summary>
    /// Repository of DomainCredential rows; implemented by DomainCredentialRepository in the data layer.
    /// </summary>
    public interface IDomainCredentialRepository : IRepositoryBase<DomainCredential>, ILsGenericRepository<DomainCredential>
    {
    }
}

/*
 * Declares data access for SystemCredential entities. It reads credentials by one or several
 * integer types, lists or checks existing names, and updates the global credential of a given
 * CredentialType.
 */
using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Toolkit;
using JetBrains.Annotations;
using PrineMex.Utilities.Credentials;

namespace PrineMex.IDL
{
  public interface ISystemCredentialRepository : IRepositoryBase<SystemCredential>, ILsGenericRepository<SystemCredential>, ILsRepository
  {
    IList<SystemCredential> GetByCredentialType(int credentialType, [NotNull] IDbContext context);

    IList<SystemCredential> GetByCredentialTypes(int[] credentialTypes, [NotNull] IDbContext context);
    IList<string> GetExistingCredentialNames(IDbContext context);
    bool DoesCurrentCredentialNameExistInDb(SystemCredential credential, [NotNull] IDbContext context);

    /// <summary>
    /// keyHash is nullable, and intuneAppId and azureAppId default to null, so callers that do not
    /// use them can omit both.
    /// </summary>
    void UpdateGlobalCredential([NotNull] IDbContext context, CredentialType credentialType, string username, string password,
      int? keyHash, string intuneAppId = null, string azureAppId = null);
  }
}

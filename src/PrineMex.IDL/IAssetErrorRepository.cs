/*
 * Declares data access for AssetError records. It reads errors by asset id, optionally filtered by
 * AssetErrorType, removes selected error kinds for an asset, and counts errors per scan server.
 */
using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Toolkit;
using JetBrains.Annotations;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;

namespace PrineMex.IDL
{
  public interface IAssetErrorRepository : IRepositoryBase<AssetError>, ILsGenericRepository<AssetError>, ILsRepository
  {
    IList<AssetError> GetErrorsByAssetId(int assetId, [NotNull] IDbContext context);

    IList<AssetError> GetErrorsByAssetIdAndErrorType(int assetId, AssetErrorType type, [NotNull] IDbContext context);

    void RemoveCredentialAndConnectionAndVmwareErrors(int assetId, [NotNull] IDbContext context);
    /// <summary>
    /// This is the only member here that also takes an IDB alongside the context, and it returns a
    /// count rather than entities.
    /// </summary>
    int GetTotalErrorsByServerName(string serverName, IDB database, [NotNull] IDbContext context);
  }
}

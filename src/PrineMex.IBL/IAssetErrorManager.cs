/*
 * Reads an asset's errors of one type, removes and saves a given list of errors, or adds a single
 * error, each through the caller's context.
 */
using EntityFramework.Toolkit;
using PrineMex.Utilities.BaseClasses;
using System.Collections.Generic;

namespace PrineMex.IBL {
    public interface IAssetErrorManager {
        IList<AssetError> GetErrorsByAssetIdAndErrorType(int assetId, AssetErrorType type, IDbContext context);
        void RemoveAndSaveMultiple(IList<AssetError> oldErrors, IDbContext context);
        void Add(AssetError assetError, IDbContext context);
    }
}

/*
 * Forwards asset error operations to the repository with the caller's context. These are adding
 * one error, finding an asset's errors of a given error type, and removing a set of errors in one
 * call.
 */
using System;
using System.Collections.Generic;
using PrineMex.IBL;
using PrineMex.IDL;
using PrineMex.Utilities.BaseClasses;
using EntityFramework.Toolkit;

namespace PrineMex.BL
{
    public class AssetErrorManager : IAssetErrorManager
    {
        private readonly IAssetErrorRepository _assetErrorRepository;

        public AssetErrorManager(IAssetErrorRepository assetErrorRepository)
        {
            _assetErrorRepository = assetErrorRepository ?? throw new ArgumentNullException(nameof(assetErrorRepository));
        }

        public void Add(AssetError assetError, IDbContext context)
        {
            _assetErrorRepository.Add(assetError, context);
        }

        /// <summary>
        /// The returned IList is the type RemoveAndSaveMultiple takes, so a caller can fetch an
        /// asset's errors of one type and hand them straight back for removal.
        /// </summary>
        public IList<AssetError> GetErrorsByAssetIdAndErrorType(int assetId, AssetErrorType type, IDbContext context)
        {
            return _assetErrorRepository.GetErrorsByAssetIdAndErrorType(assetId,type,context);
        }

        public void RemoveAndSaveMultiple(IList<AssetError> oldErrors, IDbContext context)
        {
            _assetErrorRepository.RemoveAndSaveMultiple(oldErrors,context);
        }
    }
}

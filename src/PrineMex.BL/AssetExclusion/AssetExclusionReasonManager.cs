/*
 * Reads every asset exclusion reason, opening its own database context rather than taking one from
 * the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.DL;
using PrineMex.Domain.AssetExclusion;
using PrineMex.IBL.AssetExclusion;
using PrineMex.IDL.AssetExclusion;

namespace PrineMex.BL.AssetExclusion
{
    public class AssetExclusionReasonManager : IAssetExclusionReasonManager
    {
        private readonly IAssetExclusionReasonRepository _repository;

        public AssetExclusionReasonManager(IAssetExclusionReasonRepository assetExclusionReasonRepository)
        {
            _repository = assetExclusionReasonRepository ?? throw new ArgumentNullException(nameof(assetExclusionReasonRepository));
        }

        public List<AssetExclusionReason> GetAll()
        {
            using (var dbContext = new DatabaseContext())
            {
                // ToList runs inside the using block, so the reasons are enumerated while the
                // context is still open and the caller gets an in-memory list.
                return _repository.GetAll(dbContext).ToList();
            }
        }
    }
}

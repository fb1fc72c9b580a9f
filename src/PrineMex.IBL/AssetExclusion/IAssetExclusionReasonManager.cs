/*
 * Returns every asset exclusion reason as a list, with no filter or database context.
 */
using PrineMex.Domain.AssetExclusion;
using System.Collections.Generic;

namespace PrineMex.IBL.AssetExclusion {
    public interface IAssetExclusionReasonManager {
        List<AssetExclusionReason> GetAll();
    }
}

/*
 * Answers whether a given asset type is excluded from IP scanning.
 */
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.IBL
{
    public interface IIpScan
    {
        bool AssetTypeIsExcluded(AssetTypes assetType);
    }
}
